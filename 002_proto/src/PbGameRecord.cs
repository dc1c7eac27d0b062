/*
 * Describes one game record as a protobuf-net message. It holds server and game identifiers, mode
 * and type, begin and end times, the result, rating values before and after, the hero and card
 * used with kill, assist and death counts, talents, and per-category ranks. Tags fall in three
 * groups, 1–12, 20–26 and 100–104, and each scalar property simply forwards to its private field.
 * Scalars equal to their default are skipped when writing. talent_list is the one repeated field
 * and is filled in place on read, and tags this class does not declare are kept in the extension
 * object.
 */
namespace proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PbGameRecord")]
  public partial class PbGameRecord : global::ProtoBuf.IExtensible
  {
    public PbGameRecord() {}

    private global::ProtoBuf.IExtension extensionObject;
    private uint _gamesvr_bus_id = default(uint);
    private uint _game_id = default(uint);
    private uint _game_mode = default(uint);
    private uint _game_type = default(uint);
    /// <summary>
    /// begin_time and end_time are uint, unlike the long match_group_create_time in PbGameCurGame,
    /// so they cannot hold negative values.
    /// </summary>
    private uint _begin_time = default(uint);
    private uint _end_time = default(uint);
    /// <summary>
    /// result, the two elo fields and rankv2_added_score are signed ints written with
    /// TwosComplement. A negative value costs ten bytes on the wire, while elo_before 1500 and
    /// elo_after 1480 each take two bytes.
    /// </summary>
    private int _result = default(int);
    private int _elo_before = default(int);
    private int _elo_after = default(int);
    private bool _is_mvp = default(bool);
    private ulong _game_universal_id = default(ulong);
    private int _rankv2_added_score = default(int);

    private uint _hero_id = default(uint);
    private uint _card_id = default(uint);
    private int _kill = default(int);
    private int _assist = default(int);
    private int _death = default(int);
    private uint _talent_level = default(uint);
  /// <summary>
  /// The list is created once and is readonly, so talent_list never returns null. protobuf-net
  /// fills it by adding to this instance, so decoding into a reused object appends to any talents
  /// already present rather than replacing them.
  /// </summary>
  private readonly global::System.Collections.Generic.List<uint> _talent_list = new global::System.Collections.Generic.List<uint>();

    private int _rank_kill_and_assist = default(int);
    private int _rank_death = default(int);
    private int _rank_damage = default(int);
    private int _rank_damaged = default(int);
    private int _rank_heal = default(int);

    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"gamesvr_bus_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint gamesvr_bus_id
    {
      get { return _gamesvr_bus_id; }
      set { _gamesvr_bus_id = value; }
    }

    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"game_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint game_id
    {
      get { return _game_id; }
      set { _game_id = value; }
    }

    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"game_mode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint game_mode
    {
      get { return _game_mode; }
      set { _game_mode = value; }
    }

    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"game_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint game_type
    {
      get { return _game_type; }
      set { _game_type = value; }
    }

    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"begin_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint begin_time
    {
      get { return _begin_time; }
      set { _begin_time = value; }
    }

    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"end_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint end_time
    {
      get { return _end_time; }
      set { _end_time = value; }
    }

    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int result
    {
      get { return _result; }
      set { _result = value; }
    }

    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"elo_before", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int elo_before
    {
      get { return _elo_before; }
      set { _elo_before = value; }
    }

    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"elo_after", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int elo_after
    {
      get { return _elo_after; }
      set { _elo_after = value; }
    }

    /// <summary>
    /// With DataFormat.Default a bool is a varint 0 or 1. false matches the default and is not
    /// written, so only true appears on the wire.
    /// </summary>
    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"is_mvp", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool is_mvp
    {
      get { return _is_mvp; }
      set { _is_mvp = value; }
    }

    /// <summary>
    /// This field shares its name and type with tag 6 of PbGameCurGame but sits at tag 11 here, so
    /// the two messages cannot be decoded as each other.
    /// </summary>
    [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"game_universal_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(ulong))]
    public ulong game_universal_id
    {
      get { return _game_universal_id; }
      set { _game_universal_id = value; }
    }

    [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"rankv2_added_score", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int rankv2_added_score
    {
      get { return _rankv2_added_score; }
      set { _rankv2_added_score = value; }
    }

    [global::ProtoBuf.ProtoMember(20, IsRequired = false, Name=@"hero_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint hero_id
    {
      get { return _hero_id; }
      set { _hero_id = value; }
    }

    [global::ProtoBuf.ProtoMember(21, IsRequired = false, Name=@"card_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint card_id
    {
      get { return _card_id; }
      set { _card_id = value; }
    }

    [global::ProtoBuf.ProtoMember(22, IsRequired = false, Name=@"kill", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int kill
    {
      get { return _kill; }
      set { _kill = value; }
    }

    [global::ProtoBuf.ProtoMember(23, IsRequired = false, Name=@"assist", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int assist
    {
      get { return _assist; }
      set { _assist = value; }
    }

    [global::ProtoBuf.ProtoMember(24, IsRequired = false, Name=@"death", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int death
    {
      get { return _death; }
      set { _death = value; }
    }

    [global::ProtoBuf.ProtoMember(25, IsRequired = false, Name=@"talent_level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint talent_level
    {
      get { return _talent_level; }
      set { _talent_level = value; }
    }

    /// <summary>
    /// No IsPacked is set, so each talent is written as its own tag-26 varint entry, with key (26
    /// &lt;&lt; 3) | 0 = 208, encoded as 0xD0 0x01. Three talents give three key-value pairs. An
    /// empty list writes nothing, and a decode with no tag-26 entries leaves the list empty.
    /// </summary>
    [global::ProtoBuf.ProtoMember(26, Name=@"talent_list", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<uint> talent_list
    {
      get { return _talent_list; }
    }

    /// <summary>
    /// The rank fields at tags 100–104 each need a two-byte key. A rank of 0 is omitted and reads
    /// back as 0, so a zero rank and a missing rank look the same.
    /// </summary>
    [global::ProtoBuf.ProtoMember(100, IsRequired = false, Name=@"rank_kill_and_assist", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int rank_kill_and_assist
    {
      get { return _rank_kill_and_assist; }
      set { _rank_kill_and_assist = value; }
    }

    [global::ProtoBuf.ProtoMember(101, IsRequired = false, Name=@"rank_death", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int rank_death
    {
      get { return _rank_death; }
      set { _rank_death = value; }
    }

    [global::ProtoBuf.ProtoMember(102, IsRequired = false, Name=@"rank_damage", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int rank_damage
    {
      get { return _rank_damage; }
      set { _rank_damage = value; }
    }

    [global::ProtoBuf.ProtoMember(103, IsRequired = false, Name=@"rank_damaged", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int rank_damaged
    {
      get { return _rank_damaged; }
      set { _rank_damaged = value; }
    }

    [global::ProtoBuf.ProtoMember(104, IsRequired = false, Name=@"rank_heal", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int rank_heal
    {
      get { return _rank_heal; }
      set { _rank_heal = value; }
    }

    /// <summary>
    /// protobuf-net calls this extension hook. The extension store is created only when
    /// createIfMissing is true.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

  }
}
