namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RecordConsistentData")]
  public partial class RecordConsistentData : global::ProtoBuf.IExtensible {
    public RecordConsistentData() {}
    
    /// <summary>
    /// An empty name equals the default and is skipped on write, so a reader sees "" for both an
    /// empty and an omitted name.
    /// </summary>
    private string _name = "";
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string name {
      get { return _name; }
      set { _name = value; }
    }
    /// <summary>
    /// False is the default and is not written, so only true appears on the wire.
    /// </summary>
    private bool _reject_friend = default(bool);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"reject_friend", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool reject_friend {
      get { return _reject_friend; }
      set { _reject_friend = value; }
    }
    /// <summary>
    /// Null leaves tag 3 out entirely, and a reader then gets null rather than an empty object.
    /// </summary>
    private GameEndRoleData _game_end_role_data = null;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"game_end_role_data", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public GameEndRoleData game_end_role_data {
      get { return _game_end_role_data; }
      set { _game_end_role_data = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
