namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ClientPushUpdateMallConf")]
  public partial class ClientPushUpdateMallConf : global::ProtoBuf.IExtensible {
    /// <summary>
    /// Empty contract: nothing is written, and undeclared received fields are held in the extension
    /// object.
    /// </summary>
    public ClientPushUpdateMallConf() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
