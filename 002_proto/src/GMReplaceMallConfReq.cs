namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GMReplaceMallConfReq")]
  public partial class GMReplaceMallConfReq : global::ProtoBuf.IExtensible {
    public GMReplaceMallConfReq() {}
    
    /// <summary>
    /// Fields sent by a peer that this contract lacks are retained here and round-trip unchanged.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
