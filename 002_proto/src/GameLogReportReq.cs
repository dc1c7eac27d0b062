namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GameLogReportReq")]
  public partial class GameLogReportReq : global::ProtoBuf.IExtensible {
    public GameLogReportReq() {}
    
    /// <summary>
    /// Unknown fields received here are preserved and re-emitted rather than silently lost.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
