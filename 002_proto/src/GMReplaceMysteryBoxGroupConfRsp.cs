namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GMReplaceMysteryBoxGroupConfRsp")]
  public partial class GMReplaceMysteryBoxGroupConfRsp : global::ProtoBuf.IExtensible {
    public GMReplaceMysteryBoxGroupConfRsp() {}
    
    /// <summary>
    /// Extension storage for undeclared wire fields; null until something requests it with
    /// createIfMissing.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
