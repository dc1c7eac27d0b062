/*
 * Describes one protobuf-net config row of six integer columns tagged 1 through 6, keyed by id and
 * carrying times, a price with its price_type, if_double and a group_id. All are bare get/set ints
 * starting at zero, and zero values are not written, so an empty row decodes back to all zeros.
 */
namespace dataconfig
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"x_mysteryboxprice_conf")]
    public class x_mysteryboxprice_conf : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension extensionObject;
        public x_mysteryboxprice_conf() { }

        private int _id = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int id
        {
            get { return _id; }
            set { _id = value; }
        }
        private int _times = default(int);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"times", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int times
        {
            get { return _times; }
            set { _times = value; }
        }
        /// <summary>
        /// A signed int with no range check; a negative price would encode as a ten-byte
        /// two's-complement varint.
        /// </summary>
        private int _price = default(int);
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"price", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int price
        {
            get { return _price; }
            set { _price = value; }
        }
        private int _price_type = default(int);
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"price_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int price_type
        {
            get { return _price_type; }
            set { _price_type = value; }
        }
        /// <summary>
        /// if_double is an int, not a bool, so values other than 0 and 1 are stored and round-trip
        /// unchanged.
        /// </summary>
        private int _if_double = default(int);
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"if_double", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int if_double
        {
            get { return _if_double; }
            set { _if_double = value; }
        }
        /// <summary>
        /// group_id has the same name as a column in x_mysteryboxgroup_conf, where it sits under
        /// tag 4 rather than 6. Nothing here enforces that a matching group row exists.
        /// </summary>
        private int _group_id = default(int);
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"group_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int group_id
        {
            get { return _group_id; }
            set { _group_id = value; }
        }

        /// <summary>
        /// Keeps unknown fields for round trips; the holder is built only on demand.
        /// </summary>
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
