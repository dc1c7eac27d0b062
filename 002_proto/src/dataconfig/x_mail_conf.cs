/*
 * Describes one protobuf-net config row for a mail entry, made of integer codes, an unsigned
 * begin/end pair and two repeated integer lists for attached items. title and content are ints
 * rather than strings, so the row carries only numbers. Scalars start at zero and zero values are
 * skipped when writing. The two lists are created with the object and are only ever filled in
 * place, since they have no setters.
 */
namespace dataconfig
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"x_mail_conf")]
    public class x_mail_conf : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension extensionObject;
        public x_mail_conf() { }

        private int _id = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int id
        {
            get { return _id; }
            set { _id = value; }
        }
        private int _type = default(int);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int type
        {
            get { return _type; }
            set { _type = value; }
        }
        private int _title = default(int);
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"title", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int title
        {
            get { return _title; }
            set { _title = value; }
        }
        private int _content = default(int);
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"content", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int content
        {
            get { return _content; }
            set { _content = value; }
        }
        /// <summary>
        /// A ulong with TwosComplement is written as a plain unsigned varint. For example, a value
        /// of 300 takes two bytes (0xAC 0x02), and the full 64-bit range fits in at most ten bytes.
        /// </summary>
        private ulong _begin_time_dt = default(ulong);
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"begin_time_dt", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(ulong))]
        public ulong begin_time_dt
        {
            get { return _begin_time_dt; }
            set { _begin_time_dt = value; }
        }
        private ulong _end_time_dt = default(ulong);
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"end_time_dt", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(ulong))]
        public ulong end_time_dt
        {
            get { return _end_time_dt; }
            set { _end_time_dt = value; }
        }
        /// <summary>
        /// A signed int with no range check, skipped on the wire when it is 0.
        /// </summary>
        private int _zone = default(int);
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"zone", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int zone
        {
            get { return _zone; }
            set { _zone = value; }
        }
        /// <summary>
        /// attach_item_id and attach_item_cnt are separate repeated fields. Nothing in this class
        /// keeps their lengths equal or ties an id to the count at the same index.
        /// </summary>
        private readonly global::System.Collections.Generic.List<int> _attach_item_id = new global::System.Collections.Generic.List<int>();
        [global::ProtoBuf.ProtoMember(8, Name = @"attach_item_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<int> attach_item_id
        {
            get { return _attach_item_id; }
        }

        /// <summary>
        /// Without IsPacked, each count is written with its own tag-9 key. Decoding appends to
        /// whatever the list already holds, so reusing an instance for a second decode makes the
        /// list grow.
        /// </summary>
        private readonly global::System.Collections.Generic.List<int> _attach_item_cnt = new global::System.Collections.Generic.List<int>();
        [global::ProtoBuf.ProtoMember(9, Name = @"attach_item_cnt", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<int> attach_item_cnt
        {
            get { return _attach_item_cnt; }
        }

        /// <summary>
        /// Returns the lazily created holder for unrecognised fields. With createIfMissing false,
        /// it can return null when nothing unknown was read.
        /// </summary>
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
