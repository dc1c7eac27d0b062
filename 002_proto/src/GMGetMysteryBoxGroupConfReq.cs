namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GMGetMysteryBoxGroupConfReq")]
  public partial class GMGetMysteryBoxGroupConfReq : global::ProtoBuf.IExtensible {
    public GMGetMysteryBoxGroupConfReq() {}
    
    /// <summary>
    /// Created lazily; unknown fields read from the wire land here, so re-sending the message
    /// preserves them.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
