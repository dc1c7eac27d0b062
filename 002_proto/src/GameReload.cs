namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GameReload")]
  public partial class GameReload : global::ProtoBuf.IExtensible {
    public GameReload() {}
    
    /// <summary>
    /// Holds fields this class does not declare, so they survive a read-then-write round trip. It
    /// is created only when asked with createIfMissing.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
