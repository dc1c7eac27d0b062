namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PbRankRewardSeasonInfo")]
  public partial class PbRankRewardSeasonInfo : global::ProtoBuf.IExtensible {
    public PbRankRewardSeasonInfo() {}
    
    /// <summary>
    /// Both members are unsigned and default to 0, which is omitted on write, so a season_id of 0
    /// reads back the same as a missing one.
    /// </summary>
    private uint _season_id = default(uint);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"season_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint season_id {
      get { return _season_id; }
      set { _season_id = value; }
    }
    private uint _reward_level = default(uint);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"reward_level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint reward_level {
      get { return _reward_level; }
      set { _reward_level = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
