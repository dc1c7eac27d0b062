namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GetSocialInfoReq")]
  public partial class GetSocialInfoReq : global::ProtoBuf.IExtensible {
    /// <summary>
    /// This message has no fields. Its encoded body is empty, and only the message type identifies
    /// it.
    /// </summary>
    public GetSocialInfoReq() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
