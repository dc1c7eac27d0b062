namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"AccountCreateTouristAccountReq")]
  public partial class AccountCreateTouristAccountReq : global::ProtoBuf.IExtensible {
    public AccountCreateTouristAccountReq() {}
    
    private string _device_id = "";
    /// <summary>
    /// An empty device_id equals DefaultValue and is not written, so unset and explicitly empty
    /// read back the same.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"device_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string device_id {
      get { return _device_id; }
      set { _device_id = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
