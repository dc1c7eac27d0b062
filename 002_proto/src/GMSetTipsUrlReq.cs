namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GMSetTipsUrlReq")]
  public partial class GMSetTipsUrlReq : global::ProtoBuf.IExtensible {
    public GMSetTipsUrlReq() {}
    
    /// <summary>
    /// Stays null unless protobuf-net needs it; undeclared wire fields are kept here when it does.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
