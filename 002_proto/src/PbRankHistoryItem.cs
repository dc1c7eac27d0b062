namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PbRankHistoryItem")]
  public partial class PbRankHistoryItem : global::ProtoBuf.IExtensible {
    /// <summary>
    /// Tags jump from 3 to 100 and 200; numbers 1 to 15 fit a one-byte key, and these higher ones
    /// need two.
    /// </summary>
    public PbRankHistoryItem() {}
    
    private int _season = default(int);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"season", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int season {
      get { return _season; }
      set { _season = value; }
    }
    private int _rank_level = default(int);
    /// <summary>
    /// rank_level and rank_max_level are signed, so any negative value costs 10 bytes each.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"rank_level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int rank_level {
      get { return _rank_level; }
      set { _rank_level = value; }
    }
    private int _rank_max_level = default(int);
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"rank_max_level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int rank_max_level {
      get { return _rank_max_level; }
      set { _rank_max_level = value; }
    }
    private int _played_rounds = default(int);
    /// <summary>
    /// The key for tag 100 as a varint is (100 &lt;&lt; 3) | 0 = 800, which encodes in two bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(100, IsRequired = false, Name=@"played_rounds", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int played_rounds {
      get { return _played_rounds; }
      set { _played_rounds = value; }
    }
    private int _won_rounds = default(int);
    [global::ProtoBuf.ProtoMember(101, IsRequired = false, Name=@"won_rounds", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int won_rounds {
      get { return _won_rounds; }
      set { _won_rounds = value; }
    }
    private int _top_win_streak = default(int);
    [global::ProtoBuf.ProtoMember(102, IsRequired = false, Name=@"top_win_streak", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int top_win_streak {
      get { return _top_win_streak; }
      set { _top_win_streak = value; }
    }
    private readonly global::System.Collections.Generic.List<PbGameHeroStat> _heros = new global::System.Collections.Generic.List<PbGameHeroStat>();
    /// <summary>
    /// The key for tag 200 is (200 &lt;&lt; 3) | 2 = 1602, which takes two bytes, and it is
    /// repeated for every hero entry because the list is unpacked.
    /// </summary>
    [global::ProtoBuf.ProtoMember(200, Name=@"heros", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PbGameHeroStat> heros {
      get { return _heros; }
    }
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
