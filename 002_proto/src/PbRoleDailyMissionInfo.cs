namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PbRoleDailyMissionInfo")]
  public partial class PbRoleDailyMissionInfo : global::ProtoBuf.IExtensible {
    public PbRoleDailyMissionInfo() {}
    
    /// <summary>
    /// Each mission is a length-prefixed tag-1 entry; an empty list writes nothing and decodes to
    /// an empty list, not null.
    /// </summary>
    private readonly global::System.Collections.Generic.List<PbRoleNewMission> _mission_list = new global::System.Collections.Generic.List<PbRoleNewMission>();
    [global::ProtoBuf.ProtoMember(1, Name=@"mission_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PbRoleNewMission> mission_list {
      get { return _mission_list; }
    }
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
