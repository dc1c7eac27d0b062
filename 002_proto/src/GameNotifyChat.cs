namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GameNotifyChat")]
  public partial class GameNotifyChat : global::ProtoBuf.IExtensible {
    public GameNotifyChat() {}
    
    /// <summary>
    /// sender_id and hero_id are signed ints sent as plain varints, so any negative value costs 10
    /// bytes on the wire.
    /// </summary>
    private int _sender_id = default(int);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"sender_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int sender_id {
      get { return _sender_id; }
      set { _sender_id = value; }
    }
    private int _hero_id = default(int);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"hero_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int hero_id {
      get { return _hero_id; }
      set { _hero_id = value; }
    }
    /// <summary>
    /// The chat fields mirror GameChat but sit at numbers 3 to 8 instead of 1 to 6, so the two
    /// messages are not wire-compatible.
    /// </summary>
    private uint _chat_type = default(uint);
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"chat_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint chat_type {
      get { return _chat_type; }
      set { _chat_type = value; }
    }
    private uint _msg_id = default(uint);
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"msg_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint msg_id {
      get { return _msg_id; }
      set { _msg_id = value; }
    }
    private string _msg = "";
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"msg", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string msg {
      get { return _msg; }
      set { _msg = value; }
    }
    /// <summary>
    /// A false is_all and a 0.0 position are skipped on write and read back as defaults.
    /// </summary>
    private bool _is_all = default(bool);
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"is_all", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool is_all {
      get { return _is_all; }
      set { _is_all = value; }
    }
    /// <summary>
    /// Uses a fixed 4-byte float encoding; changing DataFormat here changes the wire type and
    /// breaks existing readers.
    /// </summary>
    private float _pos_x = default(float);
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"pos_x", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(float))]
    public float pos_x {
      get { return _pos_x; }
      set { _pos_x = value; }
    }
    private float _pos_y = default(float);
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"pos_y", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(float))]
    public float pos_y {
      get { return _pos_y; }
      set { _pos_y = value; }
    }
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
