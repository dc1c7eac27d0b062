namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GameNotifyClientReportStatus")]
  public partial class GameNotifyClientReportStatus : global::ProtoBuf.IExtensible {
    public GameNotifyClientReportStatus() {}
    
    /// <summary>
    /// Stores fields from the wire that this contract does not declare, so re-sending keeps them.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
