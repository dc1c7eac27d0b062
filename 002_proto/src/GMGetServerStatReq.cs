namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GMGetServerStatReq")]
  public partial class GMGetServerStatReq : global::ProtoBuf.IExtensible {
    public GMGetServerStatReq() {}
    
    /// <summary>
    /// Extension slot; unmatched wire fields are buffered here instead of being discarded on
    /// deserialize.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
