/*
 * Describes one protobuf-net config row with an id, an unsigned start/end pair, a group_id and
 * integer settings for a special price, its price type, a trigger count and a discount. Every
 * member is a scalar that starts at zero and is skipped on the wire when zero, so the message has
 * no repeated or nested parts. The row shares the group_id column name with
 * x_mysteryboxprice_conf, but no code here joins the two.
 */
namespace dataconfig
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"x_mysteryboxgroup_conf")]
    public class x_mysteryboxgroup_conf : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension extensionObject;
        public x_mysteryboxgroup_conf() { }

        private int _id = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int id
        {
            get { return _id; }
            set { _id = value; }
        }
        /// <summary>
        /// start_time_dt and end_time_dt are ulong, so they cannot hold negative values and are
        /// written as unsigned varints. The class does not require start to come before end.
        /// </summary>
        private ulong _start_time_dt = default(ulong);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"start_time_dt", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(ulong))]
        public ulong start_time_dt
        {
            get { return _start_time_dt; }
            set { _start_time_dt = value; }
        }
        private ulong _end_time_dt = default(ulong);
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"end_time_dt", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(ulong))]
        public ulong end_time_dt
        {
            get { return _end_time_dt; }
            set { _end_time_dt = value; }
        }
        private int _group_id = default(int);
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"group_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int group_id
        {
            get { return _group_id; }
            set { _group_id = value; }
        }
        /// <summary>
        /// special_item_price and special_item_price_type are separate ints that the class neither
        /// pairs nor validates. A negative price would encode as a ten-byte varint.
        /// </summary>
        private int _special_item_price = default(int);
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"special_item_price", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int special_item_price
        {
            get { return _special_item_price; }
            set { _special_item_price = value; }
        }
        private int _special_item_price_type = default(int);
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"special_item_price_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int special_item_price_type
        {
            get { return _special_item_price_type; }
            set { _special_item_price_type = value; }
        }
        /// <summary>
        /// A count stored as a signed int with no lower bound. On the wire, 0 cannot be told apart
        /// from an unset value, since both produce no field.
        /// </summary>
        private int _times_before_special_trigger = default(int);
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"times_before_special_trigger", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int times_before_special_trigger
        {
            get { return _times_before_special_trigger; }
            set { _times_before_special_trigger = value; }
        }
        /// <summary>
        /// This class does not set the scale of discount; it round-trips whatever int it is given.
        /// </summary>
        private int _discount = default(int);
        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name = @"discount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int discount
        {
            get { return _discount; }
            set { _discount = value; }
        }

        /// <summary>
        /// Unrecognised tags, anything except 1 to 8, are stored in the lazily created extension
        /// object and written back on the next serialize.
        /// </summary>
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
