namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ReadMailRsp")]
  public partial class ReadMailRsp : global::ProtoBuf.IExtensible {
    public ReadMailRsp() {}
    
    /// <summary>
    /// Null unless the reply carries tag 1.
    /// </summary>
    private Ret _ret = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"ret", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public Ret ret {
      get { return _ret; }
      set { _ret = value; }
    }
    /// <summary>
    /// This is tag 2 here but tag 1 in ReadMailReq, because tags are numbered per message. Ids
    /// under 128 fit in one varint byte.
    /// </summary>
    private uint _mail_id = default(uint);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"mail_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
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
