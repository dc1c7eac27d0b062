namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ChatDelOfflineMsgReq")]
  public partial class ChatDelOfflineMsgReq : global::ProtoBuf.IExtensible {
    /// <summary>
    /// No fields, so it serializes to zero bytes and only the message type is sent.
    /// </summary>
    public ChatDelOfflineMsgReq() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
