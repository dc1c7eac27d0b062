namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ChatGetOfflineMsgReq")]
  public partial class ChatGetOfflineMsgReq : global::ProtoBuf.IExtensible {
    /// <summary>
    /// No fields, so it serializes to zero bytes and only the message type is sent.
    /// </summary>
    public ChatGetOfflineMsgReq() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
