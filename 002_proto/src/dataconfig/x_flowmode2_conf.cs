/*
 * Describes one protobuf-net config row made of three integer settings and a repeated list of
 * integer modes. Each scalar starts at zero, and the zero DefaultValue makes protobuf-net skip
 * zero values when writing.
 */
namespace dataconfig
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"x_flowmode2_conf")]
    public class x_flowmode2_conf : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension extensionObject;
        public x_flowmode2_conf() { }

        private int _id = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int id
        {
            get { return _id; }
            set { _id = value; }
        }
        private int _interval = default(int);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"interval", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int interval
        {
            get { return _interval; }
            set { _interval = value; }
        }
        private int _start_time = default(int);
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"start_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int start_time
        {
            get { return _start_time; }
            set { _start_time = value; }
        }
        /// <summary>
        /// The list has a read-only reference, so the decoder appends into it. IsPacked is not set,
        /// so each element is written with its own tag-4 key: three modes cost three keys.
        /// </summary>
        private readonly global::System.Collections.Generic.List<int> _mode_list = new global::System.Collections.Generic.List<int>();
        [global::ProtoBuf.ProtoMember(4, Name = @"mode_list", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<int> mode_list
        {
            get { return _mode_list; }
        }

        /// <summary>
        /// Lets protobuf-net keep fields whose tags it does not recognise. The holder is created
        /// only when createIfMissing is true.
        /// </summary>
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
