namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"TeamMatchResetReq")]
  public partial class TeamMatchResetReq : global::ProtoBuf.IExtensible {
    /// <summary>
    /// Declares no fields. An encoded instance is empty unless unknown fields were kept.
    /// </summary>
    public TeamMatchResetReq() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
