namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GMGetServerStatRsp")]
  public partial class GMGetServerStatRsp : global::ProtoBuf.IExtensible {
    public GMGetServerStatRsp() {}
    
    /// <summary>
    /// Only allocated when createIfMissing is true; otherwise this stays null and costs nothing.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
