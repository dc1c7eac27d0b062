namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GMReplaceMysteryBoxConfRsp")]
  public partial class GMReplaceMysteryBoxConfRsp : global::ProtoBuf.IExtensible {
    public GMReplaceMysteryBoxConfRsp() {}
    
    /// <summary>
    /// Unmatched fields are parked here on read and written out again on the next serialize.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
