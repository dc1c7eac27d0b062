namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"TeamMatchAcceptInviteReq")]
  public partial class TeamMatchAcceptInviteReq : global::ProtoBuf.IExtensible {
    public TeamMatchAcceptInviteReq() {}
    
    private ulong _from_uid = default(ulong);
    /// <summary>
    /// A from_uid of 0 equals the declared default, so it is never written, and on decode a zero
    /// cannot be told apart from an absent field.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"from_uid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(ulong))]
    public ulong from_uid {
      get { return _from_uid; }
      set { _from_uid = value; }
    }
    private ulong _match_group_leader_uid = default(ulong);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"match_group_leader_uid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(ulong))]
    public ulong match_group_leader_uid {
      get { return _match_group_leader_uid; }
      set { _match_group_leader_uid = value; }
    }
    private bool _is_reject = default(bool);
    /// <summary>
    /// is_reject false is skipped when serializing, so the receiver sees the same value whether
    /// false was sent or the field was left out.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"is_reject", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool is_reject {
      get { return _is_reject; }
      set { _is_reject = value; }
    }
    private string _reject_msg = "";
    /// <summary>
    /// An empty reject_msg matches the default and is not written either.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"reject_msg", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string reject_msg {
      get { return _reject_msg; }
      set { _reject_msg = value; }
    }
    private bool _is_self_msg = default(bool);
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"is_self_msg", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool is_self_msg {
      get { return _is_self_msg; }
      set { _is_self_msg = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
