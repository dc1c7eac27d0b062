namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"LogoutReq")]
  public partial class LogoutReq : global::ProtoBuf.IExtensible {
    public LogoutReq() {}
    
    /// <summary>
    /// This contract declares no members, so any received fields live only in this store.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
