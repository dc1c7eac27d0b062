namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GMReplaceMysteryBoxGroupConfReq")]
  public partial class GMReplaceMysteryBoxGroupConfReq : global::ProtoBuf.IExtensible {
    public GMReplaceMysteryBoxGroupConfReq() {}
    
    /// <summary>
    /// Lazily created by protobuf-net; holds fields this contract does not declare so none are
    /// lost.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
