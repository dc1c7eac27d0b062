namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GamePrepare")]
  public partial class GamePrepare : global::ProtoBuf.IExtensible {
    public GamePrepare() {}
    
    /// <summary>
    /// Unmatched wire fields are kept here and written back out on serialize.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
