namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"DirGetAccountUidReq")]
  public partial class DirGetAccountUidReq : global::ProtoBuf.IExtensible {
    /// <summary>
    /// No fields, so it encodes to zero bytes; unknown received fields are kept in the extension
    /// object.
    /// </summary>
    public DirGetAccountUidReq() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
