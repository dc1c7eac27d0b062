namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PbRoleRankInfo")]
  public partial class PbRoleRankInfo : global::ProtoBuf.IExtensible {
    /// <summary>
    /// Reading appends to history_items and rank_unclaimed_season_list and merges into any
    /// season_stat or all_stat objects already set, so reuse of an instance needs clearing first.
    /// </summary>
    public PbRoleRankInfo() {}
    
    private int _level = default(int);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int level {
      get { return _level; }
      set { _level = value; }
    }
    private int _star = default(int);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"star", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int star {
      get { return _star; }
      set { _star = value; }
    }
    private float _score = default(float);
    /// <summary>
    /// FixedSize float: always 4 bytes when written, whatever the value. 0.0f equals the default
    /// and is omitted.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"score", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(float))]
    public float score {
      get { return _score; }
      set { _score = value; }
    }
    private bool _is_grand_master = default(bool);
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"is_grand_master", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool is_grand_master {
      get { return _is_grand_master; }
      set { _is_grand_master = value; }
    }
    private bool _has_already_received_week_rewards = default(bool);
    /// <summary>
    /// Default false is omitted; only true costs bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"has_already_received_week_rewards", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool has_already_received_week_rewards {
      get { return _has_already_received_week_rewards; }
      set { _has_already_received_week_rewards = value; }
    }
    private readonly global::System.Collections.Generic.List<PbRankHistoryItem> _history_items = new global::System.Collections.Generic.List<PbRankHistoryItem>();
    [global::ProtoBuf.ProtoMember(6, Name=@"history_items", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PbRankHistoryItem> history_items {
      get { return _history_items; }
    }
    
    private uint _history_next_index = default(uint);
    /// <summary>
    /// A separate uint field, not derived from history_items.Count. Nothing in this class keeps the
    /// two in step.
    /// </summary>
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"history_next_index", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint history_next_index {
      get { return _history_next_index; }
      set { _history_next_index = value; }
    }
    private readonly global::System.Collections.Generic.List<PbRankRewardSeasonInfo> _rank_unclaimed_season_list = new global::System.Collections.Generic.List<PbRankRewardSeasonInfo>();
    [global::ProtoBuf.ProtoMember(8, Name=@"rank_unclaimed_season_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PbRankRewardSeasonInfo> rank_unclaimed_season_list {
      get { return _rank_unclaimed_season_list; }
    }
    
    private PbGameStat _season_stat = null;
    /// <summary>
    /// Null by default and not written when null. An absent field 9 leaves it null, so null-check
    /// after reading.
    /// </summary>
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"season_stat", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public PbGameStat season_stat {
      get { return _season_stat; }
      set { _season_stat = value; }
    }
    private PbGameStat _all_stat = null;
    /// <summary>
    /// Same type as season_stat under field 10; the two are independent objects.
    /// </summary>
    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"all_stat", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public PbGameStat all_stat {
      get { return _all_stat; }
      set { _all_stat = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
