namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PbRoleBattleCard")]
  public partial class PbRoleBattleCard : global::ProtoBuf.IExtensible {
    public PbRoleBattleCard() {}
    
    private int _season_id = default(int);
    /// <summary>
    /// season_id is an int here but a uint in PbRankRewardSeasonInfo; both are plain varints, so
    /// values 0 to 2^31-1 read the same either way.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"season_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int season_id {
      get { return _season_id; }
      set { _season_id = value; }
    }
    private int _level = default(int);
    /// <summary>
    /// level and exp are signed varints; a negative value takes 10 bytes on the wire.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int level {
      get { return _level; }
      set { _level = value; }
    }
    private int _exp = default(int);
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"exp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int exp {
      get { return _exp; }
      set { _exp = value; }
    }
    private bool _has_specially_card = default(bool);
    /// <summary>
    /// The three flags default to false and are written only when true.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"has_specially_card", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool has_specially_card {
      get { return _has_specially_card; }
      set { _has_specially_card = value; }
    }
    private bool _can_discount_purchase = default(bool);
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"can_discount_purchase", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool can_discount_purchase {
      get { return _can_discount_purchase; }
      set { _can_discount_purchase = value; }
    }
    private bool _is_purchased_discount = default(bool);
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"is_purchased_discount", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool is_purchased_discount {
      get { return _is_purchased_discount; }
      set { _is_purchased_discount = value; }
    }
    private readonly global::System.Collections.Generic.List<int> _plain_rewards_state = new global::System.Collections.Generic.List<int>();
    /// <summary>
    /// Reward states are unpacked repeated ints, so each entry costs a key byte plus its varint; 30
    /// entries of 0 take 60 bytes, because list elements are written even when 0.
    /// </summary>
    [global::ProtoBuf.ProtoMember(7, Name=@"plain_rewards_state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> plain_rewards_state {
      get { return _plain_rewards_state; }
    }
    
    private readonly global::System.Collections.Generic.List<int> _specially_rewards_state = new global::System.Collections.Generic.List<int>();
    /// <summary>
    /// Order is kept exactly as written, and decoding into a used instance appends after the
    /// existing entries.
    /// </summary>
    [global::ProtoBuf.ProtoMember(8, Name=@"specially_rewards_state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> specially_rewards_state {
      get { return _specially_rewards_state; }
    }
    
    private readonly global::System.Collections.Generic.List<PbChallenge> _challenge_list = new global::System.Collections.Generic.List<PbChallenge>();
    [global::ProtoBuf.ProtoMember(9, Name=@"challenge_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PbChallenge> challenge_list {
      get { return _challenge_list; }
    }
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
