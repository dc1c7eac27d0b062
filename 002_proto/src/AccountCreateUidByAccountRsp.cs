namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"AccountCreateUidByAccountRsp")]
  public partial class AccountCreateUidByAccountRsp : global::ProtoBuf.IExtensible {
    public AccountCreateUidByAccountRsp() {}
    
    private Ret _ret = null;
    /// <summary>
    /// A null ret means the field was absent on the wire.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"ret", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public Ret ret {
      get { return _ret; }
      set { _ret = value; }
    }
    private string _account = "";
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"account", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string account {
      get { return _account; }
      set { _account = value; }
    }
    private uint _account_type = default(uint);
    /// <summary>
    /// Tag 3 is a varint. account_type 0 equals the default and is skipped when writing.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"account_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint account_type {
      get { return _account_type; }
      set { _account_type = value; }
    }
    private ulong _uid = default(ulong);
    /// <summary>
    /// uid is tag 4 here but tag 3 in AccountCreateTouristAccountRsp, so the two layouts are not
    /// interchangeable.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"uid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(ulong))]
    public ulong uid {
      get { return _uid; }
      set { _uid = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
