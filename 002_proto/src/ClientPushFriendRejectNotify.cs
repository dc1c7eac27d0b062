namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ClientPushFriendRejectNotify")]
  public partial class ClientPushFriendRejectNotify : global::ProtoBuf.IExtensible {
    public ClientPushFriendRejectNotify() {}
    
    /// <summary>
    /// An empty from_name is omitted on write, so an empty name and a missing field read back the
    /// same. The string is sent length-prefixed as UTF-8.
    /// </summary>
    private string _from_name = "";
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"from_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string from_name {
      get { return _from_name; }
      set { _from_name = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
