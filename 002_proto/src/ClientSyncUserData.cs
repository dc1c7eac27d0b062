namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ClientSyncUserData")]
  public partial class ClientSyncUserData : global::ProtoBuf.IExtensible {
    public ClientSyncUserData() {}
    
    /// <summary>
    /// Null unless field 1 arrives, and a null value is not written, so readers must null-check
    /// before use.
    /// </summary>
    private PbRoleInfo _role_info = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"role_info", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public PbRoleInfo role_info {
      get { return _role_info; }
      set { _role_info = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
