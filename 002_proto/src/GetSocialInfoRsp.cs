namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GetSocialInfoRsp")]
  public partial class GetSocialInfoRsp : global::ProtoBuf.IExtensible {
    public GetSocialInfoRsp() {}
    
    private Ret _ret = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"ret", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public Ret ret {
      get { return _ret; }
      set { _ret = value; }
    }
    /// <summary>
    /// This nested message is null when omitted, regardless of whether account_friends has entries.
    /// </summary>
    private PbRoleSocialInfo _social_info = null;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"social_info", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public PbRoleSocialInfo social_info {
      get { return _social_info; }
      set { _social_info = value; }
    }
    /// <summary>
    /// This repeated field at tag 3 has no setter, and incoming items are appended to the list.
    /// Reusing an instance keeps earlier entries unless the list is cleared.
    /// </summary>
    private readonly global::System.Collections.Generic.List<AccountFriendInfo> _account_friends = new global::System.Collections.Generic.List<AccountFriendInfo>();
    [global::ProtoBuf.ProtoMember(3, Name=@"account_friends", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<AccountFriendInfo> account_friends {
      get { return _account_friends; }
    }
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
