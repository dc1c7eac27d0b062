namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"TeamMatchQuitReq")]
  public partial class TeamMatchQuitReq : global::ProtoBuf.IExtensible {
    /// <summary>
    /// Has no fields. Only retained unknown fields would add bytes when encoding.
    /// </summary>
    public TeamMatchQuitReq() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
