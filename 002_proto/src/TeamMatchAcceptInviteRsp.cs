namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"TeamMatchAcceptInviteRsp")]
  public partial class TeamMatchAcceptInviteRsp : global::ProtoBuf.IExtensible {
    public TeamMatchAcceptInviteRsp() {}
    
    private Ret _ret = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"ret", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public Ret ret {
      get { return _ret; }
      set { _ret = value; }
    }
    private bool _is_reject = default(bool);
    /// <summary>
    /// False is the default, so it is not written.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"is_reject", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool is_reject {
      get { return _is_reject; }
      set { _is_reject = value; }
    }
    private readonly global::System.Collections.Generic.List<ulong> _team_member_list = new global::System.Collections.Generic.List<ulong>();
    /// <summary>
    /// A repeated field without packing, so each uid is written as its own field 3 entry. The list
    /// has no setter and decoded entries are added to this same instance, so entries already
    /// present are kept.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, Name=@"team_member_list", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<ulong> team_member_list {
      get { return _team_member_list; }
    }
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
