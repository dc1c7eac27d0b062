namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SetInvisibleBySearchReq")]
  public partial class SetInvisibleBySearchReq : global::ProtoBuf.IExtensible {
    public SetInvisibleBySearchReq() {}
    
    /// <summary>
    /// False is the default and is omitted, so clearing forbid_search sends an empty message.
    /// </summary>
    private bool _forbid_search = default(bool);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"forbid_search", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool forbid_search {
      get { return _forbid_search; }
      set { _forbid_search = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
