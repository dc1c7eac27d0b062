namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ChatGetOfflineMsgRsp")]
  public partial class ChatGetOfflineMsgRsp : global::ProtoBuf.IExtensible {
    public ChatGetOfflineMsgRsp() {}
    
    private Ret _ret = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"ret", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public Ret ret {
      get { return _ret; }
      set { _ret = value; }
    }
    private PbChatInfo _chat_info = null;
    /// <summary>
    /// chat_info is null when absent. It is independent of ret, so either may be missing.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"chat_info", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public PbChatInfo chat_info {
      get { return _chat_info; }
      set { _chat_info = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
