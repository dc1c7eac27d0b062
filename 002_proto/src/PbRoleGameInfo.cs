namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PbRoleGameInfo")]
  public partial class PbRoleGameInfo : global::ProtoBuf.IExtensible {
    public PbRoleGameInfo() {}
    
    private PbGameCurGame _cur_game = null;
    /// <summary>
    /// cur_game is null when no such field arrives, so callers check it before reading.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"cur_game", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public PbGameCurGame cur_game {
      get { return _cur_game; }
      set { _cur_game = value; }
    }
    private int _normal_game_elo = default(int);
    /// <summary>
    /// A negative elo is allowed by the signed type and encodes as 10 bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"normal_game_elo", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int normal_game_elo {
      get { return _normal_game_elo; }
      set { _normal_game_elo = value; }
    }
    private readonly global::System.Collections.Generic.List<PbGameRecord> _game_record_list = new global::System.Collections.Generic.List<PbGameRecord>();
    [global::ProtoBuf.ProtoMember(3, Name=@"game_record_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PbGameRecord> game_record_list {
      get { return _game_record_list; }
    }
    
    private uint _game_punish_type = default(uint);
    /// <summary>
    /// game_punish_type and game_punish_till_time default to 0 and are then omitted; a reader sees
    /// 0 for both when neither is sent.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"game_punish_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint game_punish_type {
      get { return _game_punish_type; }
      set { _game_punish_type = value; }
    }
    private uint _game_punish_till_time = default(uint);
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"game_punish_till_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint game_punish_till_time {
      get { return _game_punish_till_time; }
      set { _game_punish_till_time = value; }
    }
    private int _exp_rewarded_this_week = default(int);
    /// <summary>
    /// These counters are signed ints; values 0 to 127 take one byte after the key.
    /// </summary>
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"exp_rewarded_this_week", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int exp_rewarded_this_week {
      get { return _exp_rewarded_this_week; }
      set { _exp_rewarded_this_week = value; }
    }
    private int _silver_key_rewarded_today = default(int);
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"silver_key_rewarded_today", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int silver_key_rewarded_today {
      get { return _silver_key_rewarded_today; }
      set { _silver_key_rewarded_today = value; }
    }
    private PbGameStat _stat = null;
    /// <summary>
    /// stat and normal_game_stat share PbGameStat and are told apart only by tags 8 and 9.
    /// </summary>
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"stat", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public PbGameStat stat {
      get { return _stat; }
      set { _stat = value; }
    }
    private PbGameStat _normal_game_stat = null;
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"normal_game_stat", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public PbGameStat normal_game_stat {
      get { return _normal_game_stat; }
      set { _normal_game_stat = value; }
    }
    private int _daily_first_win_time = default(int);
    /// <summary>
    /// Unlike the uint fields above, this one is stored as an int; 0 is omitted on write.
    /// </summary>
    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"daily_first_win_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int daily_first_win_time {
      get { return _daily_first_win_time; }
      set { _daily_first_win_time = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
