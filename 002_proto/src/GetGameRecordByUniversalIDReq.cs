namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GetGameRecordByUniversalIDReq")]
  public partial class GetGameRecordByUniversalIDReq : global::ProtoBuf.IExtensible {
    public GetGameRecordByUniversalIDReq() {}
    
    /// <summary>
    /// This ulong is a varint, so small ids cost one or two bytes and the largest cost ten. 0 is
    /// never written and reads back as 0.
    /// </summary>
    private ulong _universal_id = default(ulong);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"universal_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(ulong))]
    public ulong universal_id {
      get { return _universal_id; }
      set { _universal_id = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
