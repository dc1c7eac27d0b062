/*
 * Describes one protobuf-net config row of eight integer columns tagged 1 through 8, with no lists
 * or nested messages. Each property is a bare get/set over a private field initialised to zero.
 * The zero DefaultValue tells protobuf-net to leave zero-valued fields off the wire, so an
 * all-zero row serializes to nothing except any extension data. The class checks no ranges and no
 * relation between its columns, such as start_time against end_time.
 */
namespace dataconfig
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"x_flowmode_conf")]
    public class x_flowmode_conf : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension extensionObject;
        public x_flowmode_conf() { }

        private int _id = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int id
        {
            get { return _id; }
            set { _id = value; }
        }
        private int _slot = default(int);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"slot", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int slot
        {
            get { return _slot; }
            set { _slot = value; }
        }
        private int _mode = default(int);
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"mode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int mode
        {
            get { return _mode; }
            set { _mode = value; }
        }
        /// <summary>
        /// A plain int with no range check. Negative values are encoded as two's-complement varints
        /// and take ten bytes each on the wire, while 0 is not written at all.
        /// </summary>
        private int _open = default(int);
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"open", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int open
        {
            get { return _open; }
            set { _open = value; }
        }
        private int _level = default(int);
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int level
        {
            get { return _level; }
            set { _level = value; }
        }
        private int _week = default(int);
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"week", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int week
        {
            get { return _week; }
            set { _week = value; }
        }
        /// <summary>
        /// Stored as an int, unlike the ulong _dt columns in other config rows, so values above
        /// int.MaxValue (2147483647) cannot be held here.
        /// </summary>
        private int _start_time = default(int);
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"start_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int start_time
        {
            get { return _start_time; }
            set { _start_time = value; }
        }
        /// <summary>
        /// The setter accepts any value, including one smaller than start_time.
        /// </summary>
        private int _end_time = default(int);
        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name = @"end_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int end_time
        {
            get { return _end_time; }
            set { _end_time = value; }
        }

        /// <summary>
        /// Any tag other than 1 to 8 is parked in extensionObject, so a decode-then-encode round
        /// trip keeps it.
        /// </summary>
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
