namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ClientPushUpdateOperationActivityExConf")]
  public partial class ClientPushUpdateOperationActivityExConf : global::ProtoBuf.IExtensible {
    /// <summary>
    /// Has no fields of its own, so it encodes empty; unknown received fields end up in the
    /// extension object.
    /// </summary>
    public ClientPushUpdateOperationActivityExConf() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
