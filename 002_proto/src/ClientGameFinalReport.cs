namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ClientGameFinalReport")]
  public partial class ClientGameFinalReport : global::ProtoBuf.IExtensible {
    public ClientGameFinalReport() {}
    
    private uint _game_id = default(uint);
    /// <summary>
    /// Tags 1 to 25 are this message's wire identity. Add new fields under new numbers rather than
    /// reusing or shifting any.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"game_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint game_id {
      get { return _game_id; }
      set { _game_id = value; }
    }
    private uint _game_mode = default(uint);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"game_mode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint game_mode {
      get { return _game_mode; }
      set { _game_mode = value; }
    }
    private uint _game_duration = default(uint);
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"game_duration", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint game_duration {
      get { return _game_duration; }
      set { _game_duration = value; }
    }
    private ConsistentData _game_end_consistent_data = null;
    /// <summary>
    /// Nested message, null when the sender omitted it.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"game_end_consistent_data", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public ConsistentData game_end_consistent_data {
      get { return _game_end_consistent_data; }
      set { _game_end_consistent_data = value; }
    }
    private uint _exp_reward_final = default(uint);
    /// <summary>
    /// final and limit are separate fields, and this type checks no relation between them.
    /// </summary>
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"exp_reward_final", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint exp_reward_final {
      get { return _exp_reward_final; }
      set { _exp_reward_final = value; }
    }
    private uint _exp_reward_limit = default(uint);
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"exp_reward_limit", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint exp_reward_limit {
      get { return _exp_reward_limit; }
      set { _exp_reward_limit = value; }
    }
    /// <summary>
    /// Repeated RewardItem with only a getter, so decoding appends items in wire order and keeps
    /// duplicates. An empty list writes nothing.
    /// </summary>
    private readonly global::System.Collections.Generic.List<ClientGameFinalReport.RewardItem> _exp_reward_list = new global::System.Collections.Generic.List<ClientGameFinalReport.RewardItem>();
    [global::ProtoBuf.ProtoMember(7, Name=@"exp_reward_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<ClientGameFinalReport.RewardItem> exp_reward_list {
      get { return _exp_reward_list; }
    }
    
    private uint _gold_reward_limit = default(uint);
    /// <summary>
    /// gold has a limit and a list but no final field, unlike exp and silver_key.
    /// </summary>
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"gold_reward_limit", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint gold_reward_limit {
      get { return _gold_reward_limit; }
      set { _gold_reward_limit = value; }
    }
    private readonly global::System.Collections.Generic.List<ClientGameFinalReport.RewardItem> _gold_reward_list = new global::System.Collections.Generic.List<ClientGameFinalReport.RewardItem>();
    [global::ProtoBuf.ProtoMember(9, Name=@"gold_reward_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<ClientGameFinalReport.RewardItem> gold_reward_list {
      get { return _gold_reward_list; }
    }
    
    private uint _silver_key_reward_final = default(uint);
    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"silver_key_reward_final", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint silver_key_reward_final {
      get { return _silver_key_reward_final; }
      set { _silver_key_reward_final = value; }
    }
    private uint _silver_key_reward_limit = default(uint);
    [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"silver_key_reward_limit", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint silver_key_reward_limit {
      get { return _silver_key_reward_limit; }
      set { _silver_key_reward_limit = value; }
    }
    private readonly global::System.Collections.Generic.List<ClientGameFinalReport.RewardItem> _silver_key_reward_list = new global::System.Collections.Generic.List<ClientGameFinalReport.RewardItem>();
    [global::ProtoBuf.ProtoMember(12, Name=@"silver_key_reward_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<ClientGameFinalReport.RewardItem> silver_key_reward_list {
      get { return _silver_key_reward_list; }
    }
    
    private uint _battle_exp_reward_final = default(uint);
    /// <summary>
    /// battle_exp has a final and a list but no limit field.
    /// </summary>
    [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name=@"battle_exp_reward_final", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint battle_exp_reward_final {
      get { return _battle_exp_reward_final; }
      set { _battle_exp_reward_final = value; }
    }
    private readonly global::System.Collections.Generic.List<ClientGameFinalReport.RewardItem> _battle_exp_reward_list = new global::System.Collections.Generic.List<ClientGameFinalReport.RewardItem>();
    [global::ProtoBuf.ProtoMember(14, Name=@"battle_exp_reward_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<ClientGameFinalReport.RewardItem> battle_exp_reward_list {
      get { return _battle_exp_reward_list; }
    }
    
    private int _reward_rune_chip = default(int);
    /// <summary>
    /// Signed int with TwosComplement and no zigzag, so a negative value such as -1 is written as a
    /// ten-byte varint.
    /// </summary>
    [global::ProtoBuf.ProtoMember(15, IsRequired = false, Name=@"reward_rune_chip", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int reward_rune_chip {
      get { return _reward_rune_chip; }
      set { _reward_rune_chip = value; }
    }
    private int _rank_old_level = default(int);
    /// <summary>
    /// 0 is the default and is not written, so level 0 and absent read the same.
    /// </summary>
    [global::ProtoBuf.ProtoMember(16, IsRequired = false, Name=@"rank_old_level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int rank_old_level {
      get { return _rank_old_level; }
      set { _rank_old_level = value; }
    }
    private int _rank_old_star = default(int);
    [global::ProtoBuf.ProtoMember(17, IsRequired = false, Name=@"rank_old_star", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int rank_old_star {
      get { return _rank_old_star; }
      set { _rank_old_star = value; }
    }
    private readonly global::System.Collections.Generic.List<ClientGameFinalReport.RankScoreChangItem> _rank_score_change_items = new global::System.Collections.Generic.List<ClientGameFinalReport.RankScoreChangItem>();
    /// <summary>
    /// Each item pairs an int reason with a float value. Decoding appends in wire order.
    /// </summary>
    [global::ProtoBuf.ProtoMember(18, Name=@"rank_score_change_items", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<ClientGameFinalReport.RankScoreChangItem> rank_score_change_items {
      get { return _rank_score_change_items; }
    }
    
    private int _avg_kill_and_assist = default(int);
    /// <summary>
    /// The avg_ fields are ints, so a fractional average cannot be stored and must be scaled or
    /// rounded before assignment. Negative values cost ten bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(19, IsRequired = false, Name=@"avg_kill_and_assist", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int avg_kill_and_assist {
      get { return _avg_kill_and_assist; }
      set { _avg_kill_and_assist = value; }
    }
    private int _avg_death = default(int);
    [global::ProtoBuf.ProtoMember(20, IsRequired = false, Name=@"avg_death", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int avg_death {
      get { return _avg_death; }
      set { _avg_death = value; }
    }
    private int _avg_damage = default(int);
    [global::ProtoBuf.ProtoMember(21, IsRequired = false, Name=@"avg_damage", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int avg_damage {
      get { return _avg_damage; }
      set { _avg_damage = value; }
    }
    private int _avg_damaged = default(int);
    [global::ProtoBuf.ProtoMember(22, IsRequired = false, Name=@"avg_damaged", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int avg_damaged {
      get { return _avg_damaged; }
      set { _avg_damaged = value; }
    }
    private int _avg_cure = default(int);
    [global::ProtoBuf.ProtoMember(23, IsRequired = false, Name=@"avg_cure", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int avg_cure {
      get { return _avg_cure; }
      set { _avg_cure = value; }
    }
    private int _avg_objective_time = default(int);
    [global::ProtoBuf.ProtoMember(24, IsRequired = false, Name=@"avg_objective_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int avg_objective_time {
      get { return _avg_objective_time; }
      set { _avg_objective_time = value; }
    }
    private int _avg_professional_data = default(int);
    [global::ProtoBuf.ProtoMember(25, IsRequired = false, Name=@"avg_professional_data", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int avg_professional_data {
      get { return _avg_professional_data; }
      set { _avg_professional_data = value; }
    }
    
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RewardItem")]
    public partial class RewardItem : global::ProtoBuf.IExtensible {
      /// <summary>
      /// Nested message. Its tags 1 and 2 are scoped to RewardItem and do not clash with the outer
      /// tags.
      /// </summary>
      public RewardItem() {}
      
      private uint _reason = default(uint);
      /// <summary>
      /// reason is uint here but int in RankScoreChangItem.
      /// </summary>
      [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"reason", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      [global::System.ComponentModel.DefaultValue(default(uint))]
      public uint reason {
        get { return _reason; }
        set { _reason = value; }
      }
      private int _value = default(int);
      /// <summary>
      /// value is a signed int, so an entry may carry a negative amount, which costs ten bytes on
      /// the wire.
      /// </summary>
      [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"value", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      [global::System.ComponentModel.DefaultValue(default(int))]
      public int value {
        get { return _value; }
        set { _value = value; }
      }
      /// <summary>
      /// Unknown tags from a newer sender are kept here and written back on re-serialization.
      /// </summary>
      private global::ProtoBuf.IExtension extensionObject;
      global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RankScoreChangItem")]
    public partial class RankScoreChangItem : global::ProtoBuf.IExtensible {
      public RankScoreChangItem() {}
      
      private int _reason = default(int);
      /// <summary>
      /// reason is a plain int, not typed as RankItemReason, so any value decodes without an enum
      /// check.
      /// </summary>
      [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"reason", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      [global::System.ComponentModel.DefaultValue(default(int))]
      public int reason {
        get { return _reason; }
        set { _reason = value; }
      }
      private float _value = default(float);
      /// <summary>
      /// FixedSize writes the float as 4 little-endian bytes. 0.0 equals the default and is
      /// omitted.
      /// </summary>
      [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"value", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
      [global::System.ComponentModel.DefaultValue(default(float))]
      public float value {
        get { return _value; }
        set { _value = value; }
      }
      private global::ProtoBuf.IExtension extensionObject;
      global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    /// <summary>
    /// Values start at 1 with no 0 member, so a default int of 0 matches no name here.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"RankItemReason")]
    public enum RankItemReason {
      [global::ProtoBuf.ProtoEnum(Name=@"MOST_KILL", Value=1)]
      MOST_KILL = 1,
      [global::ProtoBuf.ProtoEnum(Name=@"CONTINUE_KILL", Value=2)]
      CONTINUE_KILL = 2,
      [global::ProtoBuf.ProtoEnum(Name=@"MVP_WIN", Value=3)]
      MVP_WIN = 3,
      [global::ProtoBuf.ProtoEnum(Name=@"TOWER_OFFER", Value=4)]
      TOWER_OFFER = 4,
      [global::ProtoBuf.ProtoEnum(Name=@"ALL_KILLED", Value=5)]
      ALL_KILLED = 5,
    }
    /// <summary>
    /// Unknown tags from a newer sender are kept here and written back on re-serialization.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
