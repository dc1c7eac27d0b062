namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GetUidByUserNameReq")]
  public partial class GetUidByUserNameReq : global::ProtoBuf.IExtensible {
    /// <summary>
    /// This message declares no fields here, so it serializes to an empty body.
    /// </summary>
    public GetUidByUserNameReq() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
