namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MailAttachReq")]
  public partial class MailAttachReq : global::ProtoBuf.IExtensible {
    public MailAttachReq() {}
    
    /// <summary>
    /// There is no setter, so deserializing appends to this list. Each id is sent under its own tag
    /// 1, and duplicates are kept.
    /// </summary>
    private readonly global::System.Collections.Generic.List<uint> _mail_list = new global::System.Collections.Generic.List<uint>();
    [global::ProtoBuf.ProtoMember(1, Name=@"mail_list", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<uint> mail_list {
      get { return _mail_list; }
    }
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
