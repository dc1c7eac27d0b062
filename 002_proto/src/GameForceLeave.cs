namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GameForceLeave")]
  public partial class GameForceLeave : global::ProtoBuf.IExtensible {
    public GameForceLeave() {}
    
    /// <summary>
    /// Keeps any undeclared wire fields so they survive being read and serialized again.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
