namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GMDeleteFlowModeConfReq")]
  public partial class GMDeleteFlowModeConfReq : global::ProtoBuf.IExtensible {
    /// <summary>
    /// Carries no fields, so it serializes to zero bytes, with unknown input held by the extension
    /// object.
    /// </summary>
    public GMDeleteFlowModeConfReq() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
