namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GameDropCurGameReq")]
  public partial class GameDropCurGameReq : global::ProtoBuf.IExtensible {
    public GameDropCurGameReq() {}
    
    /// <summary>
    /// Unmatched wire fields are stored here and written back, so nothing a peer adds is dropped.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
