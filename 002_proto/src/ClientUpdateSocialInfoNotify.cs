namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ClientUpdateSocialInfoNotify")]
  public partial class ClientUpdateSocialInfoNotify : global::ProtoBuf.IExtensible {
    public ClientUpdateSocialInfoNotify() {}
    
    /// <summary>
    /// Null when field 1 is not sent, and skipped on write when null, so check it before reading
    /// its contents.
    /// </summary>
    private PbRoleIconInfo _new_friend_inv = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"new_friend_inv", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public PbRoleIconInfo new_friend_inv {
      get { return _new_friend_inv; }
      set { _new_friend_inv = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
