namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"AddFriendReq")]
  public partial class AddFriendReq : global::ProtoBuf.IExtensible {
    public AddFriendReq() {}
    
    private ulong _friend_uid = default(ulong);
    /// <summary>
    /// friend_uid 0 equals the default and is not written, so an empty request decodes with
    /// friend_uid 0.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"friend_uid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(ulong))]
    public ulong friend_uid {
      get { return _friend_uid; }
      set { _friend_uid = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
