namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GMAddItemCountRsp")]
  public partial class GMAddItemCountRsp : global::ProtoBuf.IExtensible {
    /// <summary>
    /// Fieldless: it writes nothing, and unknown received fields sit in the extension object.
    /// </summary>
    public GMAddItemCountRsp() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
