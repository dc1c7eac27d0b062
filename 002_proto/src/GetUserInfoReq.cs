namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GetUserInfoReq")]
  public partial class GetUserInfoReq : global::ProtoBuf.IExtensible {
    /// <summary>
    /// This message is empty. It encodes to zero bytes on the wire apart from retained unknown
    /// fields.
    /// </summary>
    public GetUserInfoReq() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
