namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GMUpdateMysteryBoxConfRsp")]
  public partial class GMUpdateMysteryBoxConfRsp : global::ProtoBuf.IExtensible {
    public GMUpdateMysteryBoxConfRsp() {}
    
    /// <summary>
    /// Created only on demand; keeps unknown fields so they are not lost when re-sent.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
