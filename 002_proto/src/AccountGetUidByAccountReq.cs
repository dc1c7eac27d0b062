namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"AccountGetUidByAccountReq")]
  public partial class AccountGetUidByAccountReq : global::ProtoBuf.IExtensible {
    public AccountGetUidByAccountReq() {}
    
    private AuthAccount _auth_account = null;
    /// <summary>
    /// Tag 1. A request sent without auth_account arrives with the property null rather than an
    /// empty object.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"auth_account", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public AuthAccount auth_account {
      get { return _auth_account; }
      set { _auth_account = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
