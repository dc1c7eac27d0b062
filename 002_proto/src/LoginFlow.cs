namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"LoginFlow")]
  public partial class LoginFlow : global::ProtoBuf.IExtensible {
    public LoginFlow() {}
    
    /// <summary>
    /// This contract declares no members, so any fields received are kept only in this extension
    /// store.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
