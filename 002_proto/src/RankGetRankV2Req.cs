namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RankGetRankV2Req")]
  public partial class RankGetRankV2Req : global::ProtoBuf.IExtensible {
    /// <summary>
    /// No declared fields, so this message encodes to zero bytes, and unknown incoming fields are
    /// held in extensionObject.
    /// </summary>
    public RankGetRankV2Req() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
