namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GameGetInitInfoRsp")]
  public partial class GameGetInitInfoRsp : global::ProtoBuf.IExtensible {
    public GameGetInitInfoRsp() {}
    
    /// <summary>
    /// Null when the sender omitted ret; check it before dereferencing.
    /// </summary>
    private Ret _ret = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"ret", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public Ret ret {
      get { return _ret; }
      set { _ret = value; }
    }
    private uint _game_mode = default(uint);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"game_mode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint game_mode {
      get { return _game_mode; }
      set { _game_mode = value; }
    }
    private uint _game_status = default(uint);
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"game_status", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint game_status {
      get { return _game_status; }
      set { _game_status = value; }
    }
    /// <summary>
    /// A ulong varint; values of 2^63 or more take the full 10 bytes, and 0 is not sent at all.
    /// </summary>
    private ulong _game_universal_id = default(ulong);
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"game_universal_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(ulong))]
    public ulong game_universal_id {
      get { return _game_universal_id; }
      set { _game_universal_id = value; }
    }
    private uint _enter_status_time = default(uint);
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"enter_status_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint enter_status_time {
      get { return _enter_status_time; }
      set { _enter_status_time = value; }
    }
    private bool _is_reward_punish_star = default(bool);
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"is_reward_punish_star", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool is_reward_punish_star {
      get { return _is_reward_punish_star; }
      set { _is_reward_punish_star = value; }
    }
    /// <summary>
    /// kcp_mtu and kcp_rto are signed but use TwosComplement, not ZigZag, so a negative value
    /// becomes a 10-byte varint; 0 is not sent and cannot be told from unset.
    /// </summary>
    private int _kcp_mtu = default(int);
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"kcp_mtu", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int kcp_mtu {
      get { return _kcp_mtu; }
      set { _kcp_mtu = value; }
    }
    private int _kcp_rto = default(int);
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"kcp_rto", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int kcp_rto {
      get { return _kcp_rto; }
      set { _kcp_rto = value; }
    }
    private bool _use_reliable_udp = default(bool);
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"use_reliable_udp", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool use_reliable_udp {
      get { return _use_reliable_udp; }
      set { _use_reliable_udp = value; }
    }
    /// <summary>
    /// Readonly with no setter, so protobuf-net appends each incoming element to this list; merging
    /// into a reused instance keeps the old roles.
    /// </summary>
    private readonly global::System.Collections.Generic.List<GameRecordRole> _role_list = new global::System.Collections.Generic.List<GameRecordRole>();
    /// <summary>
    /// Not packed; each role is its own length-delimited record, and an empty list writes nothing.
    /// </summary>
    [global::ProtoBuf.ProtoMember(10, Name=@"role_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<GameRecordRole> role_list {
      get { return _role_list; }
    }
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
