namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ClientGameFindMatchNotify")]
  public partial class ClientGameFindMatchNotify : global::ProtoBuf.IExtensible {
    /// <summary>
    /// Every field is optional on the wire, and a field still equal to its DefaultValue is not
    /// written. A reader therefore sees 0, "" or false both when the sender set that value and when
    /// it left the field out. Peers match fields by the tag numbers, not the property names, so the
    /// tags must not change.
    /// </summary>
    public ClientGameFindMatchNotify() {}
    
    /// <summary>
    /// A message-typed field that is null is not written, and a payload without tag 1 leaves it
    /// null, so handlers must check for null before reading it.
    /// </summary>
    private Ret _ret = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"ret", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public Ret ret {
      get { return _ret; }
      set { _ret = value; }
    }
    private uint _game_id = default(uint);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"game_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint game_id {
      get { return _game_id; }
      set { _game_id = value; }
    }
    private uint _game_mode = default(uint);
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"game_mode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint game_mode {
      get { return _game_mode; }
      set { _game_mode = value; }
    }
    private ulong _game_universal_id = default(ulong);
    /// <summary>
    /// A ulong is sent as a plain varint, so large values take up to 10 bytes on the wire.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"game_universal_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(ulong))]
    public ulong game_universal_id {
      get { return _game_universal_id; }
      set { _game_universal_id = value; }
    }
    private string _ip = "";
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"ip", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string ip {
      get { return _ip; }
      set { _ip = value; }
    }
    private uint _port = default(uint);
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"port", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint port {
      get { return _port; }
      set { _port = value; }
    }
    private uint _secret_num = default(uint);
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"secret_num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint secret_num {
      get { return _secret_num; }
      set { _secret_num = value; }
    }
    private uint _begin_time = default(uint);
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"begin_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint begin_time {
      get { return _begin_time; }
      set { _begin_time = value; }
    }
    private int _frame_ms = default(int);
    /// <summary>
    /// This and the other int fields use plain varints without ZigZag. A negative value is
    /// sign-extended to 64 bits and always costs 10 bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"frame_ms", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int frame_ms {
      get { return _frame_ms; }
      set { _frame_ms = value; }
    }
    private int _ai_takeover_time = default(int);
    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"ai_takeover_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int ai_takeover_time {
      get { return _ai_takeover_time; }
      set { _ai_takeover_time = value; }
    }
    private int _ai_takeover_count_down = default(int);
    [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"ai_takeover_count_down", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int ai_takeover_count_down {
      get { return _ai_takeover_count_down; }
      set { _ai_takeover_count_down = value; }
    }
    private int _ai_takeover_notify_long = default(int);
    [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"ai_takeover_notify_long", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int ai_takeover_notify_long {
      get { return _ai_takeover_notify_long; }
      set { _ai_takeover_notify_long = value; }
    }
    private int _kcp_mtu = default(int);
    [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name=@"kcp_mtu", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int kcp_mtu {
      get { return _kcp_mtu; }
      set { _kcp_mtu = value; }
    }
    private int _kcp_rto = default(int);
    [global::ProtoBuf.ProtoMember(14, IsRequired = false, Name=@"kcp_rto", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int kcp_rto {
      get { return _kcp_rto; }
      set { _kcp_rto = value; }
    }
    private bool _use_reliable_udp = default(bool);
    /// <summary>
    /// The bool is written only when it is true, so false and an absent field read back the same.
    /// </summary>
    [global::ProtoBuf.ProtoMember(15, IsRequired = false, Name=@"use_reliable_udp", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool use_reliable_udp {
      get { return _use_reliable_udp; }
      set { _use_reliable_udp = value; }
    }
    private uint _is_reward_punish_star = default(uint);
    [global::ProtoBuf.ProtoMember(16, IsRequired = false, Name=@"is_reward_punish_star", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint is_reward_punish_star {
      get { return _is_reward_punish_star; }
      set { _is_reward_punish_star = value; }
    }
    private string _matching_zone = "";
    [global::ProtoBuf.ProtoMember(17, IsRequired = false, Name=@"matching_zone", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string matching_zone {
      get { return _matching_zone; }
      set { _matching_zone = value; }
    }
    private string _client_vmconfig = "";
    [global::ProtoBuf.ProtoMember(18, IsRequired = false, Name=@"client_vmconfig", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string client_vmconfig {
      get { return _client_vmconfig; }
      set { _client_vmconfig = value; }
    }
    /// <summary>
    /// The list is readonly with no setter, so deserializing appends to it. Merging a second
    /// payload into the same instance concatenates the entries instead of replacing them. An empty
    /// list writes nothing.
    /// </summary>
    private readonly global::System.Collections.Generic.List<PbFullGameRole> _full_game_role_list = new global::System.Collections.Generic.List<PbFullGameRole>();
    [global::ProtoBuf.ProtoMember(19, Name=@"full_game_role_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PbFullGameRole> full_game_role_list {
      get { return _full_game_role_list; }
    }
    
    /// <summary>
    /// This holds fields whose tags this class does not declare, so they survive a read-then-write
    /// round trip. It is created lazily, only when createIfMissing is true.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
