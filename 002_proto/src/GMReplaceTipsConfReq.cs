namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GMReplaceTipsConfReq")]
  public partial class GMReplaceTipsConfReq : global::ProtoBuf.IExtensible {
    public GMReplaceTipsConfReq() {}
    
    /// <summary>
    /// Buffers unrecognized wire fields so re-serializing this request does not strip them.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
