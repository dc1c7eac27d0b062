namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GameCancelPrepareNotify")]
  public partial class GameCancelPrepareNotify : global::ProtoBuf.IExtensible {
    public GameCancelPrepareNotify() {}
    
    /// <summary>
    /// Lazily allocated; undeclared fields received on the wire are preserved here for
    /// re-serialization.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
