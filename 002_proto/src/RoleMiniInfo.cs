namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RoleMiniInfo")]
  public partial class RoleMiniInfo : global::ProtoBuf.IExtensible {
    /// <summary>
    /// Declares no fields, so anything a peer sends is carried only through extensionObject.
    /// </summary>
    public RoleMiniInfo() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
