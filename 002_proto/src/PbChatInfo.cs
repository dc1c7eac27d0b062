namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PbChatInfo")]
  public partial class PbChatInfo : global::ProtoBuf.IExtensible {
    public PbChatInfo() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
