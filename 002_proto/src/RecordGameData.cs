namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RecordGameData")]
  public partial class RecordGameData : global::ProtoBuf.IExtensible {
    public RecordGameData() {}
    
    private uint _game_mode = default(uint);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"game_mode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint game_mode {
      get { return _game_mode; }
      set { _game_mode = value; }
    }
    /// <summary>
    /// Zero is not sent for either time field, so an unset end_time reads back as 0.
    /// </summary>
    private uint _begin_time = default(uint);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"begin_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint begin_time {
      get { return _begin_time; }
      set { _begin_time = value; }
    }
    private uint _end_time = default(uint);
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"end_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint end_time {
      get { return _end_time; }
      set { _end_time = value; }
    }
    /// <summary>
    /// A signed varint without ZigZag: a negative id such as -1 takes ten bytes, 5 takes one, and 0
    /// is omitted.
    /// </summary>
    private int _win_team_id = default(int);
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"win_team_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int win_team_id {
      get { return _win_team_id; }
      set { _win_team_id = value; }
    }
    /// <summary>
    /// Readonly and created here, so it is never null. Deserializing appends to it, so merging into
    /// a reused instance keeps earlier items.
    /// </summary>
    private readonly global::System.Collections.Generic.List<RecordConsistentData> _record_consistent_data = new global::System.Collections.Generic.List<RecordConsistentData>();
    /// <summary>
    /// Not packed, so each element is written as its own tag-5 entry. An empty list writes nothing.
    /// </summary>
    [global::ProtoBuf.ProtoMember(5, Name=@"record_consistent_data", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<RecordConsistentData> record_consistent_data {
      get { return _record_consistent_data; }
    }
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
