namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"AccountAuthRsp")]
  public partial class AccountAuthRsp : global::ProtoBuf.IExtensible {
    public AccountAuthRsp() {}
    
    private Ret _ret = null;
    /// <summary>
    /// ret is null by default and omitted when null, so a receiver must check it before reading.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"ret", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public Ret ret {
      get { return _ret; }
      set { _ret = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
