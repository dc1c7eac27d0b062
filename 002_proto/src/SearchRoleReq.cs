namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SearchRoleReq")]
  public partial class SearchRoleReq : global::ProtoBuf.IExtensible {
    public SearchRoleReq() {}
    
    /// <summary>
    /// An empty search_string equals the default and is not written, so the server then receives no
    /// tag 1.
    /// </summary>
    private string _search_string = "";
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"search_string", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string search_string {
      get { return _search_string; }
      set { _search_string = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
