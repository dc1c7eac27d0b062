namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ClientPushUpdateMysteryBoxConf")]
  public partial class ClientPushUpdateMysteryBoxConf : global::ProtoBuf.IExtensible {
    /// <summary>
    /// No fields, so it encodes to zero bytes; unknown received fields stay in the extension
    /// object.
    /// </summary>
    public ClientPushUpdateMysteryBoxConf() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
