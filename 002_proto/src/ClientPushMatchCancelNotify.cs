namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ClientPushMatchCancelNotify")]
  public partial class ClientPushMatchCancelNotify : global::ProtoBuf.IExtensible {
    public ClientPushMatchCancelNotify() {}
    
    /// <summary>
    /// Zero is the default and is not written, so a zero uid cannot be told apart from a missing
    /// one.
    /// </summary>
    private ulong _canceller_uid = default(ulong);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"canceller_uid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(ulong))]
    public ulong canceller_uid {
      get { return _canceller_uid; }
      set { _canceller_uid = value; }
    }
    /// <summary>
    /// An empty name is skipped on write and read back as empty.
    /// </summary>
    private string _name = "";
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string name {
      get { return _name; }
      set { _name = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
