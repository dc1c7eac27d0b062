namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GMGetMysteryBoxGroupConfRsp")]
  public partial class GMGetMysteryBoxGroupConfRsp : global::ProtoBuf.IExtensible {
    public GMGetMysteryBoxGroupConfRsp() {}
    
    /// <summary>
    /// Holds unrecognized wire fields and stays null until protobuf-net asks with createIfMissing
    /// set to true.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
