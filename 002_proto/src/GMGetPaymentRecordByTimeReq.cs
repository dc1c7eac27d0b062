namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GMGetPaymentRecordByTimeReq")]
  public partial class GMGetPaymentRecordByTimeReq : global::ProtoBuf.IExtensible {
    public GMGetPaymentRecordByTimeReq() {}
    
    /// <summary>
    /// Unknown fields from a peer are stored here and re-emitted when this message is serialized
    /// again.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
