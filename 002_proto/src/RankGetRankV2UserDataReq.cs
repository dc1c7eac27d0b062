namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RankGetRankV2UserDataReq")]
  public partial class RankGetRankV2UserDataReq : global::ProtoBuf.IExtensible {
    /// <summary>
    /// Empty on the wire. Fields sent by a peer still survive a round trip through extensionObject.
    /// </summary>
    public RankGetRankV2UserDataReq() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
