namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"TournamentInfo")]
  public partial class TournamentInfo : global::ProtoBuf.IExtensible {
    /// <summary>
    /// Declares no fields. Encoding writes nothing beyond any retained unknown fields.
    /// </summary>
    public TournamentInfo() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
