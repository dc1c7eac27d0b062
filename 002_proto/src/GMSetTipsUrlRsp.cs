namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GMSetTipsUrlRsp")]
  public partial class GMSetTipsUrlRsp : global::ProtoBuf.IExtensible {
    public GMSetTipsUrlRsp() {}
    
    /// <summary>
    /// Wire fields with no matching member are held here and emitted again on serialize.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
