namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GetUserMiniInfoByUidReq")]
  public partial class GetUserMiniInfoByUidReq : global::ProtoBuf.IExtensible {
    /// <summary>
    /// This message declares no fields here, so its encoded body is empty and every instance is the
    /// same on the wire.
    /// </summary>
    public GetUserMiniInfoByUidReq() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
