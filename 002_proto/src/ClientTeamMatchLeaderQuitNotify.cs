namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ClientTeamMatchLeaderQuitNotify")]
  public partial class ClientTeamMatchLeaderQuitNotify : global::ProtoBuf.IExtensible {
    /// <summary>
    /// Fieldless: it writes nothing, and unknown received fields sit in the extension object.
    /// </summary>
    public ClientTeamMatchLeaderQuitNotify() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
