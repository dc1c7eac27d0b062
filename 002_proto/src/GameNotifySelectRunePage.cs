namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GameNotifySelectRunePage")]
  public partial class GameNotifySelectRunePage : global::ProtoBuf.IExtensible {
    public GameNotifySelectRunePage() {}
    
    /// <summary>
    /// Null until requested with createIfMissing; holds undeclared wire fields when it is.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
