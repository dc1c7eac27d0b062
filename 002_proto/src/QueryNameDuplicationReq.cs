namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"QueryNameDuplicationReq")]
  public partial class QueryNameDuplicationReq : global::ProtoBuf.IExtensible {
    public QueryNameDuplicationReq() {}
    
    /// <summary>
    /// Each name is UTF-8 encoded as its own length-delimited field 1. An empty list sends nothing.
    /// </summary>
    private readonly global::System.Collections.Generic.List<string> _names = new global::System.Collections.Generic.List<string>();
    [global::ProtoBuf.ProtoMember(1, Name=@"names", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<string> names {
      get { return _names; }
    }
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
