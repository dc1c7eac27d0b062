namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ShieldUserReq")]
  public partial class ShieldUserReq : global::ProtoBuf.IExtensible {
    /// <summary>
    /// No fields, so a fresh instance serializes to an empty message.
    /// </summary>
    public ShieldUserReq() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
