namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"InfoRoleIconInfoMGetRsp")]
  public partial class InfoRoleIconInfoMGetRsp : global::ProtoBuf.IExtensible {
    public InfoRoleIconInfoMGetRsp() {}
    
    private Ret _ret = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"ret", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public Ret ret {
      get { return _ret; }
      set { _ret = value; }
    }
    /// <summary>
    /// This list is appended to in place on deserialization. It has no setter, so clear it rather
    /// than replace it to reuse the object.
    /// </summary>
    private readonly global::System.Collections.Generic.List<PbRoleIconInfo> _role_list = new global::System.Collections.Generic.List<PbRoleIconInfo>();
    [global::ProtoBuf.ProtoMember(2, Name=@"role_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PbRoleIconInfo> role_list {
      get { return _role_list; }
    }
    
    /// <summary>
    /// This field is tag 3 here but tag 2 in the request. The two messages number it independently.
    /// </summary>
    private bool _is_account_friend = default(bool);
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"is_account_friend", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool is_account_friend {
      get { return _is_account_friend; }
      set { _is_account_friend = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
