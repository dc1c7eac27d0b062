namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ClientPushGameOnTournamentInfo")]
  public partial class ClientPushGameOnTournamentInfo : global::ProtoBuf.IExtensible {
    /// <summary>
    /// This class has no fields and sends an empty body, so only the message's arrival matters.
    /// </summary>
    public ClientPushGameOnTournamentInfo() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
