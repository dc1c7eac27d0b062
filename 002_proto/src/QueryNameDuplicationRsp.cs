namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"QueryNameDuplicationRsp")]
  public partial class QueryNameDuplicationRsp : global::ProtoBuf.IExtensible {
    public QueryNameDuplicationRsp() {}
    
    /// <summary>
    /// Null when field 1 is absent, so dereference only after a null check.
    /// </summary>
    private Ret _ret = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"ret", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public Ret ret {
      get { return _ret; }
      set { _ret = value; }
    }
    /// <summary>
    /// valid_names and submit_names are independent lists, each appended to on read. Nothing here
    /// ties either to the request's names in count or order.
    /// </summary>
    private readonly global::System.Collections.Generic.List<string> _valid_names = new global::System.Collections.Generic.List<string>();
    [global::ProtoBuf.ProtoMember(2, Name=@"valid_names", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<string> valid_names {
      get { return _valid_names; }
    }
    
    private readonly global::System.Collections.Generic.List<string> _submit_names = new global::System.Collections.Generic.List<string>();
    [global::ProtoBuf.ProtoMember(3, Name=@"submit_names", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<string> submit_names {
      get { return _submit_names; }
    }
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
