namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GMReplaceMysteryBoxPriceConfReq")]
  public partial class GMReplaceMysteryBoxPriceConfReq : global::ProtoBuf.IExtensible {
    public GMReplaceMysteryBoxPriceConfReq() {}
    
    /// <summary>
    /// Unknown fields survive a read-then-write cycle because protobuf-net keeps them in this
    /// object.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
