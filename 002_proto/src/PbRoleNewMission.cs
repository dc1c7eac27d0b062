namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PbRoleNewMission")]
  public partial class PbRoleNewMission : global::ProtoBuf.IExtensible {
    /// <summary>
    /// Unlike PbRoleMission, every field is a signed int. Negatives are allowed but cost 10 bytes
    /// each as TwosComplement varints.
    /// </summary>
    public PbRoleNewMission() {}
    
    private int _slot_id = default(int);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"slot_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int slot_id {
      get { return _slot_id; }
      set { _slot_id = value; }
    }
    private int _conf_id = default(int);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"conf_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int conf_id {
      get { return _conf_id; }
      set { _conf_id = value; }
    }
    private int _state = default(int);
    /// <summary>
    /// Plain int with default 0. A zero state is never written, so receivers see 0 for both "zero"
    /// and "missing".
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int state {
      get { return _state; }
      set { _state = value; }
    }
    private int _progress = default(int);
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"progress", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int progress {
      get { return _progress; }
      set { _progress = value; }
    }
    private int _refresh_cnt = default(int);
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"refresh_cnt", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int refresh_cnt {
      get { return _refresh_cnt; }
      set { _refresh_cnt = value; }
    }
    
    [global::ProtoBuf.ProtoContract(Name=@"State")]
    public enum State {
    }
    /// <summary>
    /// Keeps undeclared fields so they round-trip unchanged.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
