namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GMGetLtvStatisticsRsp")]
  public partial class GMGetLtvStatisticsRsp : global::ProtoBuf.IExtensible {
    /// <summary>
    /// No declared fields, so it encodes empty; any received fields are kept in the extension
    /// object.
    /// </summary>
    public GMGetLtvStatisticsRsp() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
