namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GameEndReport")]
  public partial class GameEndReport : global::ProtoBuf.IExtensible {
    public GameEndReport() {}
    
    /// <summary>
    /// Both members are nested messages that default to null and are omitted on write while null.
    /// </summary>
    private ConsistentData _consistent_data = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"consistent_data", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public ConsistentData consistent_data {
      get { return _consistent_data; }
      set { _consistent_data = value; }
    }
    /// <summary>
    /// Field numbers 1 and 2 are the wire contract; renaming a property is harmless because Name is
    /// fixed, but renumbering is not.
    /// </summary>
    private GameStatInfoList _game_stat_info_list = null;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"game_stat_info_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public GameStatInfoList game_stat_info_list {
      get { return _game_stat_info_list; }
      set { _game_stat_info_list = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
