namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PbRoleRunePage")]
  public partial class PbRoleRunePage : global::ProtoBuf.IExtensible {
    /// <summary>
    /// Declares no fields; anything received is held only in extensionObject and written back
    /// unchanged.
    /// </summary>
    public PbRoleRunePage() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
