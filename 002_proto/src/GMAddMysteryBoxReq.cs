namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GMAddMysteryBoxReq")]
  public partial class GMAddMysteryBoxReq : global::ProtoBuf.IExtensible {
    /// <summary>
    /// Has no members, so its encoding is empty; unknown fields go to the extension object.
    /// </summary>
    public GMAddMysteryBoxReq() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
