namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ClientPushUpdateOperationActivityConf")]
  public partial class ClientPushUpdateOperationActivityConf : global::ProtoBuf.IExtensible {
    /// <summary>
    /// Declares no members, so it writes nothing; received fields it does not know are kept in the
    /// extension object.
    /// </summary>
    public ClientPushUpdateOperationActivityConf() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
