namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PbDropGroupItem")]
  public partial class PbDropGroupItem : global::ProtoBuf.IExtensible {
    public PbDropGroupItem() {}
    
    /// <summary>
    /// With no declared members, every incoming field lands here and is written back out.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
