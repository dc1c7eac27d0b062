namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GMGetMysteryBoxConfReq")]
  public partial class GMGetMysteryBoxConfReq : global::ProtoBuf.IExtensible {
    /// <summary>
    /// Carries no fields, so it serializes to zero bytes, with unknown input held by the extension
    /// object.
    /// </summary>
    public GMGetMysteryBoxConfReq() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
