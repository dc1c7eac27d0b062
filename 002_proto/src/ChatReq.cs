namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ChatReq")]
  public partial class ChatReq : global::ProtoBuf.IExtensible {
    public ChatReq() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
