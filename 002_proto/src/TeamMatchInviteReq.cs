namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"TeamMatchInviteReq")]
  public partial class TeamMatchInviteReq : global::ProtoBuf.IExtensible {
    public TeamMatchInviteReq() {}
    
    private ulong _friend_uid = default(ulong);
    /// <summary>
    /// A friend_uid of 0 equals the default, so it is omitted on the wire and reads back as 0.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"friend_uid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(ulong))]
    public ulong friend_uid {
      get { return _friend_uid; }
      set { _friend_uid = value; }
    }
    private uint _game_mode = default(uint);
    /// <summary>
    /// game_mode and team_max_cnt follow the same rule, so 0 is never written. Both are unsigned
    /// varints, so a value such as 4 takes one byte.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"game_mode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint game_mode {
      get { return _game_mode; }
      set { _game_mode = value; }
    }
    private uint _team_max_cnt = default(uint);
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"team_max_cnt", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint team_max_cnt {
      get { return _team_max_cnt; }
      set { _team_max_cnt = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
