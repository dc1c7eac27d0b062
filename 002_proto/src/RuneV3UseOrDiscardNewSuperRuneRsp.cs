namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RuneV3UseOrDiscardNewSuperRuneRsp")]
  public partial class RuneV3UseOrDiscardNewSuperRuneRsp : global::ProtoBuf.IExtensible {
    public RuneV3UseOrDiscardNewSuperRuneRsp() {}
    
    /// <summary>
    /// Null when the peer sends no tag 1.
    /// </summary>
    private Ret _ret = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"ret", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public Ret ret {
      get { return _ret; }
      set { _ret = value; }
    }
    /// <summary>
    /// This is tag 2 here but tag 4 in the request. False is omitted and reads back as false.
    /// </summary>
    private bool _use_or_discard_new = default(bool);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"use_or_discard_new", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool use_or_discard_new {
      get { return _use_or_discard_new; }
      set { _use_or_discard_new = value; }
    }
    /// <summary>
    /// Unknown tags are kept here.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
