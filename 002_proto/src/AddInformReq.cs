namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"AddInformReq")]
  public partial class AddInformReq : global::ProtoBuf.IExtensible {
    /// <summary>
    /// No fields, so it serializes to zero bytes and only the message type is sent.
    /// </summary>
    public AddInformReq() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
