/*
 * Holds the connection, identity and timing details of one current game as a protobuf-net message.
 * The fields cover an address and port, several game identifiers, and frame and AI takeover
 * settings. Each property reads and writes one private field and carries a ProtoMember tag that
 * fixes its place on the wire, so encoding is driven by tag numbers rather than by declaration
 * order. Scalars equal to their DefaultValue are left out when writing, and a field arriving with
 * a tag this class does not declare, such as 3, is kept in the extension object so a decoded
 * message re-encodes without losing it.
 */
namespace proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PbGameCurGame")]
  public partial class PbGameCurGame : global::ProtoBuf.IExtensible
  {
    public PbGameCurGame() {}

    /// <summary>
    /// Storage for unknown fields, which stays null until protobuf-net asks for it with
    /// createIfMissing true; GetExtensionObject at the bottom is the only code here that touches
    /// it.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// Each initializer matches the DefaultValue on its property; if they differed, a value equal
    /// to the attribute would be skipped on write and then decode as the initializer instead.
    /// </summary>
    private string _ip = @"";
    private uint _port = default(uint);

    private uint _sid = default(uint);
    private uint _game_id = default(uint);
    private ulong _game_universal_id = default(ulong);
    private uint _secret_num = default(uint);
    private uint _begin_time = default(uint);
    
    private uint _gamesvr_bus_id = default(uint);
    private long _match_group_create_time = default(long);
    private int _frame_ms = default(int);
    private int _ai_takeover_time = default(int);
    private int _ai_takeover_count_down = default(int);

    private int _ai_takeover_notify_long = default(int);
    /// <summary>
    /// Tag 1 as a length-delimited string gives the key byte (1 &lt;&lt; 3) | 2 = 10. Tags 1 to 15
    /// keep their key in one byte, while tag 17 below needs two because 17 &lt;&lt; 3 = 136 exceeds
    /// 127. Changing any tag number breaks decoding by peers that still use the old one.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"ip", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string ip
    {
      get { return _ip; }
      set { _ip = value; }
    }
    /// <summary>
    /// TwosComplement writes plain varints, so a uint such as 300 takes two bytes, and 0 is not
    /// written at all because it equals the default.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"port", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint port
    {
      get { return _port; }
      set { _port = value; }
    }

    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"sid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint sid
    {
      get { return _sid; }
      set { _sid = value; }
    }

    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"game_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint game_id
    {
      get { return _game_id; }
      set { _game_id = value; }
    }

    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"game_universal_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(ulong))]
    public ulong game_universal_id
    {
      get { return _game_universal_id; }
      set { _game_universal_id = value; }
    }

    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"secret_num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint secret_num
    {
      get { return _secret_num; }
      set { _secret_num = value; }
    }

    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"begin_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint begin_time
    {
      get { return _begin_time; }
      set { _begin_time = value; }
    }

    [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"gamesvr_bus_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint gamesvr_bus_id
    {
      get { return _gamesvr_bus_id; }
      set { _gamesvr_bus_id = value; }
    }

    /// <summary>
    /// This field is signed, so with TwosComplement a negative value is sign-extended to 64 bits
    /// and costs the full ten varint bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(17, IsRequired = false, Name=@"match_group_create_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long match_group_create_time
    {
      get { return _match_group_create_time; }
      set { _match_group_create_time = value; }
    }

    /// <summary>
    /// For frame_ms and the three ai_takeover fields below, a value of 0 and an absent field look
    /// the same to the receiver, because both decode to the default.
    /// </summary>
    [global::ProtoBuf.ProtoMember(20, IsRequired = false, Name=@"frame_ms", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int frame_ms
    {
      get { return _frame_ms; }
      set { _frame_ms = value; }
    }

    [global::ProtoBuf.ProtoMember(21, IsRequired = false, Name=@"ai_takeover_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int ai_takeover_time
    {
      get { return _ai_takeover_time; }
      set { _ai_takeover_time = value; }
    }

    [global::ProtoBuf.ProtoMember(22, IsRequired = false, Name=@"ai_takeover_count_down", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int ai_takeover_count_down
    {
      get { return _ai_takeover_count_down; }
      set { _ai_takeover_count_down = value; }
    }

    [global::ProtoBuf.ProtoMember(23, IsRequired = false, Name=@"ai_takeover_notify_long", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int ai_takeover_notify_long
    {
      get { return _ai_takeover_notify_long; }
      set { _ai_takeover_notify_long = value; }
    }
    /// <summary>
    /// protobuf-net calls this explicit interface member. The shared Extensible helper allocates
    /// extensionObject through the ref only when createIfMissing is true, and otherwise returns
    /// whatever is stored, which may be null.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
