namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ConfirmFriendReq")]
  public partial class ConfirmFriendReq : global::ProtoBuf.IExtensible {
    public ConfirmFriendReq() {}
    
    /// <summary>
    /// A zero uid equals the default, is not written, and reads back the same as an absent one.
    /// </summary>
    private ulong _friend_uid = default(ulong);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"friend_uid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(ulong))]
    public ulong friend_uid {
      get { return _friend_uid; }
      set { _friend_uid = value; }
    }
    /// <summary>
    /// An empty from_name is omitted, and an absent one decodes to empty.
    /// </summary>
    private string _from_name = "";
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"from_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string from_name {
      get { return _from_name; }
      set { _from_name = value; }
    }
    /// <summary>
    /// Only a true value reaches the wire, so false and a missing field decode the same.
    /// </summary>
    private bool _is_reject = default(bool);
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"is_reject", DataFormat = global::ProtoBuf.DataFormat.Default)]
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
