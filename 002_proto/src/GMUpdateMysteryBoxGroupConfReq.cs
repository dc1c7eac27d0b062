namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GMUpdateMysteryBoxGroupConfReq")]
  public partial class GMUpdateMysteryBoxGroupConfReq : global::ProtoBuf.IExtensible {
    public GMUpdateMysteryBoxGroupConfReq() {}
    
    /// <summary>
    /// Unrecognized fields from the wire are retained here instead of being discarded.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
