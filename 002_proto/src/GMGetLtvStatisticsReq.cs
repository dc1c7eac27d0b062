namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GMGetLtvStatisticsReq")]
  public partial class GMGetLtvStatisticsReq : global::ProtoBuf.IExtensible {
    /// <summary>
    /// Has no members, so its encoding is empty; unknown received fields go to the extension
    /// object.
    /// </summary>
    public GMGetLtvStatisticsReq() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
