namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GameMatchReq")]
  public partial class GameMatchReq : global::ProtoBuf.IExtensible {
    public GameMatchReq() {}
    
    /// <summary>
    /// Lazily created extension slot; undeclared wire fields are buffered here across a round trip.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
