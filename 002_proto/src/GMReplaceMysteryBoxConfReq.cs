namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GMReplaceMysteryBoxConfReq")]
  public partial class GMReplaceMysteryBoxConfReq : global::ProtoBuf.IExtensible {
    public GMReplaceMysteryBoxConfReq() {}
    
    /// <summary>
    /// Stores any wire fields without a matching member, so forwarding this request keeps them
    /// intact.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
