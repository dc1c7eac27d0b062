namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GMUpdateMysteryBoxConfReq")]
  public partial class GMUpdateMysteryBoxConfReq : global::ProtoBuf.IExtensible {
    public GMUpdateMysteryBoxConfReq() {}
    
    /// <summary>
    /// Fields a peer sends beyond this contract are stored here and round-trip unchanged.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
