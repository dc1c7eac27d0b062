namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GameCancelPrepare")]
  public partial class GameCancelPrepare : global::ProtoBuf.IExtensible {
    public GameCancelPrepare() {}
    
    /// <summary>
    /// Holds fields with unknown numbers so forwarding this message keeps everything the sender
    /// included.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
