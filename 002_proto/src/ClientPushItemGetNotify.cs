namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ClientPushItemGetNotify")]
  public partial class ClientPushItemGetNotify : global::ProtoBuf.IExtensible {
    public ClientPushItemGetNotify() {}
    
    /// <summary>
    /// Null when field 1 is missing; check it before use.
    /// </summary>
    private PbItem _item = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"item", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public PbItem item {
      get { return _item; }
      set { _item = value; }
    }
    /// <summary>
    /// An empty name is not written, so empty and absent decode alike.
    /// </summary>
    private string _player_name = "";
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"player_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string player_name {
      get { return _player_name; }
      set { _player_name = value; }
    }
    /// <summary>
    /// Keeps undeclared fields so that a decode followed by a re-encode does not drop them.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
