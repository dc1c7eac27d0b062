namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ClientInviteMatchNofify")]
  public partial class ClientInviteMatchNofify : global::ProtoBuf.IExtensible {
    /// <summary>
    /// The class and contract name are spelled ClientInviteMatchNofify, and peers resolve the
    /// message by that exact spelling.
    /// </summary>
    public ClientInviteMatchNofify() {}
    
    /// <summary>
    /// A uid of 0 is not transmitted, so it cannot be told apart from an absent sender. ulong
    /// varints use up to 10 bytes.
    /// </summary>
    private ulong _from_uid = default(ulong);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"from_uid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(ulong))]
    public ulong from_uid {
      get { return _from_uid; }
      set { _from_uid = value; }
    }
    private uint _game_mode = default(uint);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"game_mode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint game_mode {
      get { return _game_mode; }
      set { _game_mode = value; }
    }
    private ulong _match_group_leader_uid = default(ulong);
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"match_group_leader_uid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(ulong))]
    public ulong match_group_leader_uid {
      get { return _match_group_leader_uid; }
      set { _match_group_leader_uid = value; }
    }
    /// <summary>
    /// team_max_cnt is omitted when 0, so a reader must treat 0 as possibly unset.
    /// </summary>
    private uint _team_max_cnt = default(uint);
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"team_max_cnt", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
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
