namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GMDeleteFlowMode2ConfReq")]
  public partial class GMDeleteFlowMode2ConfReq : global::ProtoBuf.IExtensible {
    /// <summary>
    /// No declared fields, so it encodes empty; any received fields are kept in the extension
    /// object.
    /// </summary>
    public GMDeleteFlowMode2ConfReq() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
