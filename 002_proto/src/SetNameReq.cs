namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SetNameReq")]
  public partial class SetNameReq : global::ProtoBuf.IExtensible {
    /// <summary>
    /// All four fields are optional, so any subset of them may arrive.
    /// </summary>
    public SetNameReq() {}
    
    /// <summary>
    /// An empty name is not written, so the receiver sees "" whether it was sent empty or left out.
    /// </summary>
    private string _name = "";
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string name {
      get { return _name; }
      set { _name = value; }
    }
    /// <summary>
    /// gender and channel are signed varints: 0 is omitted, and a negative value takes ten bytes.
    /// </summary>
    private int _gender = default(int);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"gender", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int gender {
      get { return _gender; }
      set { _gender = value; }
    }
    private int _channel = default(int);
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"channel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int channel {
      get { return _channel; }
      set { _channel = value; }
    }
    /// <summary>
    /// Only true reaches the wire.
    /// </summary>
    private bool _use_coupon = default(bool);
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"use_coupon", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool use_coupon {
      get { return _use_coupon; }
      set { _use_coupon = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
