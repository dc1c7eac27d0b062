namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ConfirmFriendRsp")]
  public partial class ConfirmFriendRsp : global::ProtoBuf.IExtensible {
    public ConfirmFriendRsp() {}
    
    /// <summary>
    /// Null when the response omits field 1; check for null before inspecting the result.
    /// </summary>
    private Ret _ret = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"ret", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public Ret ret {
      get { return _ret; }
      set { _ret = value; }
    }
    /// <summary>
    /// False is omitted on write, so a missing field reads as false.
    /// </summary>
    private bool _is_reject = default(bool);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"is_reject", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool is_reject {
      get { return _is_reject; }
      set { _is_reject = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
