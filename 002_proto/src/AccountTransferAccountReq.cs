namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"AccountTransferAccountReq")]
  public partial class AccountTransferAccountReq : global::ProtoBuf.IExtensible {
    public AccountTransferAccountReq() {}
    
    private AuthAccount _src_auth_account = null;
    /// <summary>
    /// src and dst are told apart only by tags 1 and 2. Swapping the numbers would reverse the
    /// direction for the other side.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"src_auth_account", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public AuthAccount src_auth_account {
      get { return _src_auth_account; }
      set { _src_auth_account = value; }
    }
    private AuthAccount _dst_auth_account = null;
    /// <summary>
    /// Neither field is required, so either may arrive null.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"dst_auth_account", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public AuthAccount dst_auth_account {
      get { return _dst_auth_account; }
      set { _dst_auth_account = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
