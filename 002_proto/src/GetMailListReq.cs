namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GetMailListReq")]
  public partial class GetMailListReq : global::ProtoBuf.IExtensible {
    /// <summary>
    /// This request has zero fields, so its encoded body is empty.
    /// </summary>
    public GetMailListReq() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
