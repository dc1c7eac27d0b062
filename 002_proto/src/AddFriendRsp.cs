namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"AddFriendRsp")]
  public partial class AddFriendRsp : global::ProtoBuf.IExtensible {
    public AddFriendRsp() {}
    
    private Ret _ret = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"ret", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public Ret ret {
      get { return _ret; }
      set { _ret = value; }
    }
    private ulong _friend_uid = default(ulong);
    /// <summary>
    /// friend_uid sits at tag 2 here but at tag 1 in AddFriendReq.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"friend_uid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(ulong))]
    public ulong friend_uid {
      get { return _friend_uid; }
      set { _friend_uid = value; }
    }
    private bool _is_del_friend = default(bool);
    /// <summary>
    /// false is the default and is never written. Only true appears on the wire.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"is_del_friend", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool is_del_friend {
      get { return _is_del_friend; }
      set { _is_del_friend = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
