namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ClientPushUpdateFlowModeConf")]
  public partial class ClientPushUpdateFlowModeConf : global::ProtoBuf.IExtensible {
    /// <summary>
    /// Carries no fields, so it serializes to zero bytes; unknown input is held by the extension
    /// object.
    /// </summary>
    public ClientPushUpdateFlowModeConf() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
