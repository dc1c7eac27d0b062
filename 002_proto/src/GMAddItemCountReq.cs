namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GMAddItemCountReq")]
  public partial class GMAddItemCountReq : global::ProtoBuf.IExtensible {
    /// <summary>
    /// No fields, so it encodes to zero bytes; unknown received fields stay in the extension
    /// object.
    /// </summary>
    public GMAddItemCountReq() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
