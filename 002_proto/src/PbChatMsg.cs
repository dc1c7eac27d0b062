namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PbChatMsg")]
  public partial class PbChatMsg : global::ProtoBuf.IExtensible {
    public PbChatMsg() {}
    
    private uint _chat_type = default(uint);
    /// <summary>
    /// Zero is the declared default, so a chat_type of 0 is never written and reads back the same
    /// as an absent field.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"chat_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint chat_type {
      get { return _chat_type; }
      set { _chat_type = value; }
    }
    private string _msg = "";
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"msg", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string msg {
      get { return _msg; }
      set { _msg = value; }
    }
    /// <summary>
    /// Stays null when the sender field is absent, so readers must check it before use.
    /// </summary>
    private PbRoleIconInfo _sender = null;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"sender", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public PbRoleIconInfo sender {
      get { return _sender; }
      set { _sender = value; }
    }
    private readonly global::System.Collections.Generic.List<ulong> _dist_uid_list = new global::System.Collections.Generic.List<ulong>();
    /// <summary>
    /// Not packed: each uid is written with its own tag-4 key plus varint, so three uids cost three
    /// keys.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, Name=@"dist_uid_list", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<ulong> dist_uid_list {
      get { return _dist_uid_list; }
    }
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
