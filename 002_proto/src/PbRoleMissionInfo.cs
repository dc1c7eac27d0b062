namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PbRoleMissionInfo")]
  public partial class PbRoleMissionInfo : global::ProtoBuf.IExtensible {
    public PbRoleMissionInfo() {}
    
    /// <summary>
    /// Read-only list: deserialization appends to it, so reading into a non-empty instance merges
    /// instead of replacing. It is not packed, so each entry is its own length-delimited field 1.
    /// </summary>
    private readonly global::System.Collections.Generic.List<PbRoleMission> _achievement_list = new global::System.Collections.Generic.List<PbRoleMission>();
    [global::ProtoBuf.ProtoMember(1, Name=@"achievement_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PbRoleMission> achievement_list {
      get { return _achievement_list; }
    }
    
    private int _achievement_red_point = default(int);
    /// <summary>
    /// TwosComplement varint: small positive values take one byte, a negative such as -1 takes 10.
    /// Zero is the default and is not written.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"achievement_red_point", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int achievement_red_point {
      get { return _achievement_red_point; }
      set { _achievement_red_point = value; }
    }
    private int _daily_mission_red_point = default(int);
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"daily_mission_red_point", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int daily_mission_red_point {
      get { return _daily_mission_red_point; }
      set { _daily_mission_red_point = value; }
    }
    private int _activity = default(int);
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"activity", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int activity {
      get { return _activity; }
      set { _activity = value; }
    }
    private readonly global::System.Collections.Generic.List<uint> _redeemed_activity_reward = new global::System.Collections.Generic.List<uint>();
    /// <summary>
    /// Repeated uint without packing, one tag per element. Order and duplicates are kept as
    /// received, and an empty list writes nothing.
    /// </summary>
    [global::ProtoBuf.ProtoMember(5, Name=@"redeemed_activity_reward", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<uint> redeemed_activity_reward {
      get { return _redeemed_activity_reward; }
    }
    
    
    [global::ProtoBuf.ProtoContract(Name=@"EZenlefenAchieveState")]
    public enum EZenlefenAchieveState {
    }
    
    [global::ProtoBuf.ProtoContract(Name=@"EZenlefenAchieveType")]
    public enum EZenlefenAchieveType {
    }
    /// <summary>
    /// Holds fields this contract does not declare so they survive a read followed by a write.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
