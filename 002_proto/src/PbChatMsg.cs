namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PbChatMsg")]
  public partial class PbChatMsg : global::ProtoBuf.IExtensible {
    public PbChatMsg() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
