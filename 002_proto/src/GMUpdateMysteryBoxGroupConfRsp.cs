namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GMUpdateMysteryBoxGroupConfRsp")]
  public partial class GMUpdateMysteryBoxGroupConfRsp : global::ProtoBuf.IExtensible {
    public GMUpdateMysteryBoxGroupConfRsp() {}
    
    /// <summary>
    /// Extension slot for undeclared wire fields; protobuf-net writes them back out on serialize.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
