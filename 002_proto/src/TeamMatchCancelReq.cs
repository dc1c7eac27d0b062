namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"TeamMatchCancelReq")]
  public partial class TeamMatchCancelReq : global::ProtoBuf.IExtensible {
    /// <summary>
    /// Declares no fields. The encoded message is empty unless unknown fields were retained.
    /// </summary>
    public TeamMatchCancelReq() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
