namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GameStatItem")]
  public partial class GameStatItem : global::ProtoBuf.IExtensible {
    public GameStatItem() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
