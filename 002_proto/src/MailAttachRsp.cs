namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MailAttachRsp")]
  public partial class MailAttachRsp : global::ProtoBuf.IExtensible {
    public MailAttachRsp() {}
    
    /// <summary>
    /// Stays null when tag 1 is missing from the reply.
    /// </summary>
    private Ret _ret = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"ret", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public Ret ret {
      get { return _ret; }
      set { _ret = value; }
    }
    /// <summary>
    /// Tag 2 here but tag 1 in the request. Deserializing appends to the existing list rather than
    /// replacing it.
    /// </summary>
    private readonly global::System.Collections.Generic.List<uint> _mail_list = new global::System.Collections.Generic.List<uint>();
    [global::ProtoBuf.ProtoMember(2, Name=@"mail_list", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<uint> mail_list {
      get { return _mail_list; }
    }
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
