namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GMReplaceMysteryBoxPriceConfRsp")]
  public partial class GMReplaceMysteryBoxPriceConfRsp : global::ProtoBuf.IExtensible {
    public GMReplaceMysteryBoxPriceConfRsp() {}
    
    /// <summary>
    /// Any field number not declared on this contract is preserved here rather than silently
    /// dropped.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
