namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GMGetMysteryBoxConfRsp")]
  public partial class GMGetMysteryBoxConfRsp : global::ProtoBuf.IExtensible {
    public GMGetMysteryBoxConfRsp() {}
    
    /// <summary>
    /// Wire fields that match no ProtoMember are kept here and written back on serialize, not
    /// dropped.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
