namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GameGetFrame")]
  public partial class GameGetFrame : global::ProtoBuf.IExtensible {
    public GameGetFrame() {}
    
    /// <summary>
    /// Created only on demand; stores fields this contract lacks instead of discarding them.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
