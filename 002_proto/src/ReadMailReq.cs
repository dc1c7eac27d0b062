namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ReadMailReq")]
  public partial class ReadMailReq : global::ProtoBuf.IExtensible {
    public ReadMailReq() {}
    
    /// <summary>
    /// Zero equals the DefaultValue and is not written, so the receiver cannot tell an id of 0 from
    /// an omitted one.
    /// </summary>
    private uint _mail_id = default(uint);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"mail_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint mail_id {
      get { return _mail_id; }
      set { _mail_id = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
