namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GameSelectRunePage")]
  public partial class GameSelectRunePage : global::ProtoBuf.IExtensible {
    /// <summary>
    /// This message carries no fields. An empty payload is the whole message, so only its type
    /// carries meaning.
    /// </summary>
    public GameSelectRunePage() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
