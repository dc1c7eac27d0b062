/*
 * Carries per-hero play counts and win streaks as a protobuf-net message, which PbGameStat nests
 * in its hero_stat list. Each property wraps one private field under a fixed tag. Values left at
 * zero are omitted on write and come back as zero on read.
 */
namespace proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PbGameHeroStat")]
  public partial class PbGameHeroStat : global::ProtoBuf.IExtensible
  {
    public PbGameHeroStat() {}

    private global::ProtoBuf.IExtension extensionObject;
    private uint _id = default(uint);
    private int _played_rounds = default(int);
    private int _won_rounds = default(int);
    private int _last_game_result = default(int);
    private int _win_streak = default(int);
    private int _top_win_streak = default(int);

    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint id
    {
      get { return _id; }
      set { _id = value; }
    }

    /// <summary>
    /// The tags jump from 1 to 100 and 200, and every tag from 100 to 202 needs a two-byte key. For
    /// example, tag 100 gives (100 &lt;&lt; 3) | 0 = 800, written as 0xA0 0x06.
    /// </summary>
    [global::ProtoBuf.ProtoMember(100, IsRequired = false, Name=@"played_rounds", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int played_rounds
    {
      get { return _played_rounds; }
      set { _played_rounds = value; }
    }

    [global::ProtoBuf.ProtoMember(101, IsRequired = false, Name=@"won_rounds", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int won_rounds
    {
      get { return _won_rounds; }
      set { _won_rounds = value; }
    }

    /// <summary>
    /// This is a signed int with TwosComplement encoding, so a negative result is written as ten
    /// bytes, while 0 is omitted.
    /// </summary>
    [global::ProtoBuf.ProtoMember(200, IsRequired = false, Name=@"last_game_result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int last_game_result
    {
      get { return _last_game_result; }
      set { _last_game_result = value; }
    }

    [global::ProtoBuf.ProtoMember(201, IsRequired = false, Name=@"win_streak", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int win_streak
    {
      get { return _win_streak; }
      set { _win_streak = value; }
    }

    [global::ProtoBuf.ProtoMember(202, IsRequired = false, Name=@"top_win_streak", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int top_win_streak
    {
      get { return _top_win_streak; }
      set { _top_win_streak = value; }
    }

    /// <summary>
    /// Uses the same extension hook as the other messages, so unknown tags read into one hero entry
    /// survive a re-encode of the enclosing PbGameStat.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
