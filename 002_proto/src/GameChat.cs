namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GameChat")]
  public partial class GameChat : global::ProtoBuf.IExtensible {
    public GameChat() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
