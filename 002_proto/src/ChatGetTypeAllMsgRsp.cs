namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ChatGetTypeAllMsgRsp")]
  public partial class ChatGetTypeAllMsgRsp : global::ProtoBuf.IExtensible {
    public ChatGetTypeAllMsgRsp() {}
    
    private Ret _ret = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"ret", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public Ret ret {
      get { return _ret; }
      set { _ret = value; }
    }
    /// <summary>
    /// Repeated field with no setter, so decoding appends into this list. An empty list writes
    /// nothing and reads back empty, never null.
    /// </summary>
    private readonly global::System.Collections.Generic.List<PbChatMsg> _msg_list = new global::System.Collections.Generic.List<PbChatMsg>();
    [global::ProtoBuf.ProtoMember(2, Name=@"msg_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PbChatMsg> msg_list {
      get { return _msg_list; }
    }
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
