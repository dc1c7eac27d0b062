namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GamePrepareTimeout")]
  public partial class GamePrepareTimeout : global::ProtoBuf.IExtensible {
    /// <summary>
    /// This message has no fields, so it encodes to zero bytes beyond any retained unknown fields.
    /// Only its type carries meaning.
    /// </summary>
    public GamePrepareTimeout() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
