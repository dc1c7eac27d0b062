namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PbDropLayerItem")]
  public partial class PbDropLayerItem : global::ProtoBuf.IExtensible {
    public PbDropLayerItem() {}
    
    /// <summary>
    /// No fields are declared, so all received data is kept only in this extension object.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
