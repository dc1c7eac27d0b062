namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"InfoRoleIconInfoMGetReq")]
  public partial class InfoRoleIconInfoMGetReq : global::ProtoBuf.IExtensible {
    public InfoRoleIconInfoMGetReq() {}
    
    /// <summary>
    /// The ulong entries are not packed, so each is written with its own tag. An empty list sends
    /// nothing, and deserializing into a reused instance appends.
    /// </summary>
    private readonly global::System.Collections.Generic.List<ulong> _uid_list = new global::System.Collections.Generic.List<ulong>();
    [global::ProtoBuf.ProtoMember(1, Name=@"uid_list", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<ulong> uid_list {
      get { return _uid_list; }
    }
    
    /// <summary>
    /// false is not written, so the receiver sees the same as an omitted field.
    /// </summary>
    private bool _is_account_friend = default(bool);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"is_account_friend", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool is_account_friend {
      get { return _is_account_friend; }
      set { _is_account_friend = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
