namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PbRoleMission")]
  public partial class PbRoleMission : global::ProtoBuf.IExtensible {
    /// <summary>
    /// Nested mission record whose three uint fields are written as varints. Field numbers the
    /// contract does not declare are kept in extensionObject and written back unchanged.
    /// </summary>
    public PbRoleMission() {}
    
    private uint _id = default(uint);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint id {
      get { return _id; }
      set { _id = value; }
    }
    private uint _state = default(uint);
    /// <summary>
    /// Holds the raw number, not the State enum, so cast before comparing. Since 0 is both the
    /// default and MissionStat_Running, a running mission writes no state field at all.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint state {
      get { return _state; }
      set { _state = value; }
    }
    private uint _progress = default(uint);
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"progress", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint progress {
      get { return _progress; }
      set { _progress = value; }
    }
    
    /// <summary>
    /// The numbers here must stay aligned with the values carried in state.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"State")]
    public enum State {
      [global::ProtoBuf.ProtoEnum(Name=@"MissionStat_Running", Value=0)]
      MissionStat_Running = 0,
      [global::ProtoBuf.ProtoEnum(Name=@"MissionStat_Accomplished", Value=1)]
      MissionStat_Accomplished = 1,
      [global::ProtoBuf.ProtoEnum(Name=@"MissionStat_RedeemedReward", Value=2)]
      MissionStat_RedeemedReward = 2,
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
