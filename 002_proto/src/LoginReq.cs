namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"LoginReq")]
  public partial class LoginReq : global::ProtoBuf.IExtensible {
    public LoginReq() {}
    
    /// <summary>
    /// Fields are identified on the wire by tag number, not name, so changing a tag breaks existing
    /// peers. A value equal to its DefaultValue is not written, so an empty string and an absent
    /// field read back the same.
    /// </summary>
    private string _account_id = "";
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"account_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string account_id {
      get { return _account_id; }
      set { _account_id = value; }
    }
    private uint _account_type = default(uint);
    /// <summary>
    /// Encoded as an unsigned varint. Zero is the default and is skipped on write, so a sent zero
    /// and an unset field cannot be told apart.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"account_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint account_type {
      get { return _account_type; }
      set { _account_type = value; }
    }
    /// <summary>
    /// Stays null when the message carries no tag 3, so readers must check it before use.
    /// </summary>
    private AuthAccount _auth_account = null;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"auth_account", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public AuthAccount auth_account {
      get { return _auth_account; }
      set { _auth_account = value; }
    }
    private string _app_version = "";
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"app_version", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string app_version {
      get { return _app_version; }
      set { _app_version = value; }
    }
    private string _res_version = "";
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"res_version", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string res_version {
      get { return _res_version; }
      set { _res_version = value; }
    }
    /// <summary>
    /// A negative int under TwosComplement is sign-extended to 64 bits, so it costs ten bytes on
    /// the wire.
    /// </summary>
    private int _channel = default(int);
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"channel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int channel {
      get { return _channel; }
      set { _channel = value; }
    }
    private uint _os = default(uint);
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"os", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint os {
      get { return _os; }
      set { _os = value; }
    }
    private string _device = "";
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"device", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string device {
      get { return _device; }
      set { _device = value; }
    }
    private string _ip = "";
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"ip", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string ip {
      get { return _ip; }
      set { _ip = value; }
    }
    private string _country = "";
    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"country", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string country {
      get { return _country; }
      set { _country = value; }
    }
    /// <summary>
    /// False equals the default and is never written, so only true reaches the peer.
    /// </summary>
    private bool _relogin = default(bool);
    [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"relogin", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool relogin {
      get { return _relogin; }
      set { _relogin = value; }
    }
    /// <summary>
    /// Holds fields not declared above, so they survive a read-then-write round trip.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
