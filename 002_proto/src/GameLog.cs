namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GameLog")]
  public partial class GameLog : global::ProtoBuf.IExtensible {
    public GameLog() {}
    
    /// <summary>
    /// Holds wire fields with no matching member until the message is serialized again.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
