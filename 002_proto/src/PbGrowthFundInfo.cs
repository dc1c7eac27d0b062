namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PbGrowthFundInfo")]
  public partial class PbGrowthFundInfo : global::ProtoBuf.IExtensible {
    public PbGrowthFundInfo() {}
    
    /// <summary>
    /// Holds every field of this message, since none is declared; a fresh instance serializes to
    /// zero bytes.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
