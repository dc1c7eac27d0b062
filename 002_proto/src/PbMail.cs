namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PbMail")]
  public partial class PbMail : global::ProtoBuf.IExtensible {
    /// <summary>
    /// Tags 1 to 11 identify each member on the wire; renumbering or reusing one breaks messages
    /// already exchanged.
    /// </summary>
    public PbMail() {}
    
    private uint _id = default(uint);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint id {
      get { return _id; }
      set { _id = value; }
    }
    private uint _mail_type = default(uint);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"mail_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint mail_type {
      get { return _mail_type; }
      set { _mail_type = value; }
    }
    private ulong _sender_uid = default(ulong);
    /// <summary>
    /// As a varint, a small uid takes few bytes, but a value at or above 2^63 takes the full 10.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"sender_uid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(ulong))]
    public ulong sender_uid {
      get { return _sender_uid; }
      set { _sender_uid = value; }
    }
    /// <summary>
    /// An empty title or content is not written; an absent field leaves the "" set by the
    /// initializer, so it reads back as "".
    /// </summary>
    private string _title = "";
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"title", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string title {
      get { return _title; }
      set { _title = value; }
    }
    private string _content = "";
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"content", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string content {
      get { return _content; }
      set { _content = value; }
    }
    private uint _title_id = default(uint);
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"title_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint title_id {
      get { return _title_id; }
      set { _title_id = value; }
    }
    private uint _content_id = default(uint);
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"content_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint content_id {
      get { return _content_id; }
      set { _content_id = value; }
    }
    private uint _send_time = default(uint);
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"send_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint send_time {
      get { return _send_time; }
      set { _send_time = value; }
    }
    private bool _is_read = default(bool);
    /// <summary>
    /// false is the default and is never sent, so an unread mail or unclaimed attachment shows up
    /// only as an absent field.
    /// </summary>
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"is_read", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool is_read {
      get { return _is_read; }
      set { _is_read = value; }
    }
    private bool _is_attach_get = default(bool);
    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"is_attach_get", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool is_attach_get {
      get { return _is_attach_get; }
      set { _is_attach_get = value; }
    }
    /// <summary>
    /// Merging a second message into the same instance adds its attachments after the ones already
    /// in the list.
    /// </summary>
    private readonly global::System.Collections.Generic.List<PbItem> _attach_list = new global::System.Collections.Generic.List<PbItem>();
    [global::ProtoBuf.ProtoMember(11, Name=@"attach_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PbItem> attach_list {
      get { return _attach_list; }
    }
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
