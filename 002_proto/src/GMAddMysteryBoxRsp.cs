namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GMAddMysteryBoxRsp")]
  public partial class GMAddMysteryBoxRsp : global::ProtoBuf.IExtensible {
    /// <summary>
    /// No fields, so it encodes to zero bytes; unknown received fields stay in the extension
    /// object.
    /// </summary>
    public GMAddMysteryBoxRsp() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
