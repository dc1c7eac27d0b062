/*
 * A protobuf-net message that reports the outcome of a game: game and round numbers, winning team,
 * a final marker, a player count, an end reason and a wait time. Every field is optional and is
 * omitted while it holds its default, so any field that reads 0 after decoding may simply not have
 * been sent. The tags run 1 to 6 and then 10.
 */
namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GameNotifyGameEnd")]
  public class GameNotifyGameEnd : global::ProtoBuf.IExtensible {
    private global::ProtoBuf.IExtension extensionObject;

    public GameNotifyGameEnd() {}
    
    private uint _game_id = default(uint);
    /// <summary>
    /// Tag 1 here is game_id, while in GameEnd tag 1 is round_id. The two messages are not
    /// wire-compatible even though their fields overlap.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"game_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint game_id {
      get { return _game_id; }
      set { _game_id = value; }
    }
    private uint _round_id = default(uint);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"round_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint round_id {
      get { return _round_id; }
      set { _round_id = value; }
    }
    private uint _win_team = default(uint);
    /// <summary>
    /// Tag 3 holds win_team here, whereas the same field sits at tag 2 in GameEnd.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"win_team", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint win_team {
      get { return _win_team; }
      set { _win_team = value; }
    }
    private int _is_final = default(int);
    /// <summary>
    /// is_final is an int, not a bool, so any int value can arrive. A 0 is not written and cannot
    /// be told apart from an absent field.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"is_final", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int is_final {
      get { return _is_final; }
      set { _is_final = value; }
    }
    private uint _real_player_num = default(uint);
    /// <summary>
    /// This uint varint uses one byte for counts up to 127.
    /// </summary>
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"real_player_num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint real_player_num {
      get { return _real_player_num; }
      set { _real_player_num = value; }
    }
    private uint _game_end_reason = default(uint);
    /// <summary>
    /// The reason is an unsigned number whose meanings are not defined in this message. A value of
    /// 0 is never written.
    /// </summary>
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"game_end_reason", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint game_end_reason {
      get { return _game_end_reason; }
      set { _game_end_reason = value; }
    }
    private uint _reward_panel_wati_time = default(uint);
    /// <summary>
    /// The tag jumps from 6 to 10. Any tags 7 to 9 that a sender writes are not mapped to
    /// properties here, so they end up in the extension object.
    /// </summary>
    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"reward_panel_wati_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint reward_panel_wati_time {
      get { return _reward_panel_wati_time; }
      set { _reward_panel_wati_time = value; }
    }
  
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
