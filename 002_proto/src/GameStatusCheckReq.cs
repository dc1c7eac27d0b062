namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GameStatusCheckReq")]
  public partial class GameStatusCheckReq : global::ProtoBuf.IExtensible {
    /// <summary>
    /// This request is empty. It serializes to zero bytes, so any call site can send a fresh
    /// instance.
    /// </summary>
    public GameStatusCheckReq() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
