namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PbChallenge")]
  public partial class PbChallenge : global::ProtoBuf.IExtensible {
    public PbChallenge() {}
    
    /// <summary>
    /// Signed int. A negative state costs ten bytes on the wire, and zero is not written.
    /// </summary>
    private int _get_rewards_state = default(int);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"get_rewards_state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int get_rewards_state {
      get { return _get_rewards_state; }
      set { _get_rewards_state = value; }
    }
    /// <summary>
    /// There is no setter, so deserializing appends to this list. Reading into a reused instance
    /// accumulates missions.
    /// </summary>
    private readonly global::System.Collections.Generic.List<PbRoleMission> _mission_list = new global::System.Collections.Generic.List<PbRoleMission>();
    [global::ProtoBuf.ProtoMember(2, Name=@"mission_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PbRoleMission> mission_list {
      get { return _mission_list; }
    }
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
