namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SetCurActionReq")]
  public partial class SetCurActionReq : global::ProtoBuf.IExtensible {
    /// <summary>
    /// No fields, so a fresh instance serializes to an empty message.
    /// </summary>
    public SetCurActionReq() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
