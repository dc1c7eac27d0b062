/*
 * Accumulates totals over many games as a protobuf-net message. It holds round counts, win and
 * lose streaks and their highs, play time, sums of kills, deaths, damage and healing, multi-kill
 * counts, and a list of PbGameHeroStat entries. Counters sit at tags 1–9, totals at 100–111 and
 * the nested per-hero list at 200. Each scalar property forwards to one private field and is
 * skipped on write when zero. hero_stat is a readonly list that decoding appends to, and
 * undeclared tags go to the extension object.
 */
namespace proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PbGameStat")]
  public partial class PbGameStat : global::ProtoBuf.IExtensible
  {
    public PbGameStat() {}

    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// The counters are independent fields: setting win_rounds does not change played_rounds or
    /// lose_rounds, so any code that updates one must update the related ones itself.
    /// </summary>
    private int _played_rounds = default(int);
    private int _win_rounds = default(int);
    private int _lose_rounds = default(int);
    private int _win_streak = default(int);
    private int _lose_streak = default(int);
    private int _top_win_streak = default(int);
    private int _top_lose_streak = default(int);
    private int _played_seconds = default(int);
    private int _last_game_result = default(int);
    private int _total_kill_and_assist = default(int);
    private int _total_assist = default(int);
    /// <summary>
    /// total_death and the damage, damaged and cure totals are long, while total_kill_and_assist
    /// and total_assist are int. A long total of 3,000,000 is a four-byte varint, and a value past
    /// int.MaxValue fits only in these four long fields.
    /// </summary>
    private long _total_death = default(long);
    private long _total_damage = default(long);
    private long _total_damaged = default(long);
    private long _total_cure = default(long);

    private int _top_conti_kill = default(int);
    private int _total_mvp = default(int);
    private int _total_legendary = default(int);

    private int _total_triple_kill = default(int);
    private int _total_quadra_kill = default(int);
    private int _total_penta_kill = default(int);
    /// <summary>
    /// The list is readonly and created once, so hero_stat never returns null. Decoding adds a new
    /// PbGameHeroStat for each tag-200 entry rather than merging entries that share an id, so two
    /// entries with the same id are kept as separate items.
    /// </summary>
    private readonly global::System.Collections.Generic.List<proto.PbGameHeroStat> _hero_stat = new global::System.Collections.Generic.List<proto.PbGameHeroStat>();
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"played_rounds", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int played_rounds
    {
      get { return _played_rounds; }
      set { _played_rounds = value; }
    }

    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"win_rounds", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int win_rounds
    {
      get { return _win_rounds; }
      set { _win_rounds = value; }
    }

    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"lose_rounds", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int lose_rounds
    {
      get { return _lose_rounds; }
      set { _lose_rounds = value; }
    }

    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"win_streak", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int win_streak
    {
      get { return _win_streak; }
      set { _win_streak = value; }
    }

    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"lose_streak", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int lose_streak
    {
      get { return _lose_streak; }
      set { _lose_streak = value; }
    }

    /// <summary>
    /// The top streaks are stored values, not computed from win_streak or lose_streak, so a current
    /// win_streak of 5 with top_win_streak 3 is accepted as it is.
    /// </summary>
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"top_win_streak", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int top_win_streak
    {
      get { return _top_win_streak; }
      set { _top_win_streak = value; }
    }

    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"top_lose_streak", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int top_lose_streak
    {
      get { return _top_lose_streak; }
      set { _top_lose_streak = value; }
    }

    /// <summary>
    /// As an int this holds at most 2,147,483,647 seconds, and any non-negative value takes at most
    /// five varint bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"played_seconds", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int played_seconds
    {
      get { return _played_seconds; }
      set { _played_seconds = value; }
    }

    /// <summary>
    /// This is signed and TwosComplement-encoded, so a negative value costs ten bytes, while zero
    /// is omitted and reads back as zero.
    /// </summary>
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"last_game_result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int last_game_result
    {
      get { return _last_game_result; }
      set { _last_game_result = value; }
    }

    [global::ProtoBuf.ProtoMember(100, IsRequired = false, Name=@"total_kill_and_assist", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int total_kill_and_assist
    {
      get { return _total_kill_and_assist; }
      set { _total_kill_and_assist = value; }
    }

    [global::ProtoBuf.ProtoMember(101, IsRequired = false, Name=@"total_assist", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int total_assist
    {
      get { return _total_assist; }
      set { _total_assist = value; }
    }

    [global::ProtoBuf.ProtoMember(102, IsRequired = false, Name=@"total_death", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long total_death
    {
      get { return _total_death; }
      set { _total_death = value; }
    }

    [global::ProtoBuf.ProtoMember(103, IsRequired = false, Name=@"total_damage", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long total_damage
    {
      get { return _total_damage; }
      set { _total_damage = value; }
    }

    [global::ProtoBuf.ProtoMember(104, IsRequired = false, Name=@"total_damaged", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long total_damaged
    {
      get { return _total_damaged; }
      set { _total_damaged = value; }
    }

    [global::ProtoBuf.ProtoMember(105, IsRequired = false, Name=@"total_cure", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long total_cure
    {
      get { return _total_cure; }
      set { _total_cure = value; }
    }

    /// <summary>
    /// Tags 106–111 hold one high mark and several counts. Each key is two bytes; for example, tag
    /// 111 gives (111 &lt;&lt; 3) | 0 = 888.
    /// </summary>
    [global::ProtoBuf.ProtoMember(106, IsRequired = false, Name=@"top_conti_kill", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int top_conti_kill
    {
      get { return _top_conti_kill; }
      set { _top_conti_kill = value; }
    }

    [global::ProtoBuf.ProtoMember(107, IsRequired = false, Name=@"total_mvp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int total_mvp
    {
      get { return _total_mvp; }
      set { _total_mvp = value; }
    }

    [global::ProtoBuf.ProtoMember(108, IsRequired = false, Name=@"total_legendary", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int total_legendary
    {
      get { return _total_legendary; }
      set { _total_legendary = value; }
    }

    [global::ProtoBuf.ProtoMember(109, IsRequired = false, Name=@"total_triple_kill", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int total_triple_kill
    {
      get { return _total_triple_kill; }
      set { _total_triple_kill = value; }
    }

    [global::ProtoBuf.ProtoMember(110, IsRequired = false, Name=@"total_quadra_kill", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int total_quadra_kill
    {
      get { return _total_quadra_kill; }
      set { _total_quadra_kill = value; }
    }

    [global::ProtoBuf.ProtoMember(111, IsRequired = false, Name=@"total_penta_kill", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int total_penta_kill
    {
      get { return _total_penta_kill; }
      set { _total_penta_kill = value; }
    }

    /// <summary>
    /// Each element is a length-delimited nested message under tag 200, with key (200 &lt;&lt; 3) |
    /// 2 = 1602, written once per hero. An element whose fields are all zero still writes its key
    /// and a zero length, so empty entries survive a round trip.
    /// </summary>
    [global::ProtoBuf.ProtoMember(200, Name=@"hero_stat", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<global::proto.PbGameHeroStat> hero_stat
    {
      get { return _hero_stat; }
    }

    /// <summary>
    /// Follows the same pattern as the other messages: with createIfMissing false it returns the
    /// current store, which may be null.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
