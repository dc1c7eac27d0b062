namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SearchRoleRsp")]
  public partial class SearchRoleRsp : global::ProtoBuf.IExtensible {
    public SearchRoleRsp() {}
    
    /// <summary>
    /// Null when tag 1 is missing.
    /// </summary>
    private Ret _ret = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"ret", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public Ret ret {
      get { return _ret; }
      set { _ret = value; }
    }
    /// <summary>
    /// Never null. An empty list writes nothing, and a reply with no entries deserializes to an
    /// empty list.
    /// </summary>
    private readonly global::System.Collections.Generic.List<PbRoleIconInfo> _role_list = new global::System.Collections.Generic.List<PbRoleIconInfo>();
    [global::ProtoBuf.ProtoMember(2, Name=@"role_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PbRoleIconInfo> role_list {
      get { return _role_list; }
    }
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
