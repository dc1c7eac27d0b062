namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GetMailListRsp")]
  public partial class GetMailListRsp : global::ProtoBuf.IExtensible {
    public GetMailListRsp() {}
    
    private Ret _ret = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"ret", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public Ret ret {
      get { return _ret; }
      set { _ret = value; }
    }
    /// <summary>
    /// This read-only repeated field is merged by appending. A reused response object accumulates
    /// mails from earlier reads unless it is cleared.
    /// </summary>
    private readonly global::System.Collections.Generic.List<PbMail> _mail_list = new global::System.Collections.Generic.List<PbMail>();
    [global::ProtoBuf.ProtoMember(2, Name=@"mail_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PbMail> mail_list {
      get { return _mail_list; }
    }
    
    /// <summary>
    /// This type comes from the dataconfig namespace and is embedded as a nested message at tag 3.
    /// It is null when not sent.
    /// </summary>
    private dataconfig.x_text_conf_array _text_conf = null;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"text_conf", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public dataconfig.x_text_conf_array text_conf {
      get { return _text_conf; }
      set { _text_conf = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
