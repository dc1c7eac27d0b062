namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PbRoleRuneV3Info")]
  public partial class PbRoleRuneV3Info : global::ProtoBuf.IExtensible {
    /// <summary>
    /// Both lists are read-only references that deserialization appends to, so clear them before
    /// reusing an instance. Each element is its own length-delimited field.
    /// </summary>
    public PbRoleRuneV3Info() {}
    
    private readonly global::System.Collections.Generic.List<PbRuneV3HeroInfo> _hero_list = new global::System.Collections.Generic.List<PbRuneV3HeroInfo>();
    [global::ProtoBuf.ProtoMember(1, Name=@"hero_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PbRuneV3HeroInfo> hero_list {
      get { return _hero_list; }
    }
    
    private readonly global::System.Collections.Generic.List<PbRuneV3ProfessionInfo> _profession_list = new global::System.Collections.Generic.List<PbRuneV3ProfessionInfo>();
    [global::ProtoBuf.ProtoMember(2, Name=@"profession_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PbRuneV3ProfessionInfo> profession_list {
      get { return _profession_list; }
    }
    
    private uint _refresh_count = default(uint);
    /// <summary>
    /// refresh_count and accumulated_refresh_count are separate fields, and nothing here derives
    /// one from the other. At 4294967295 an unchecked increment wraps to 0.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"refresh_count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint refresh_count {
      get { return _refresh_count; }
      set { _refresh_count = value; }
    }
    private uint _accumulated_refresh_count = default(uint);
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"accumulated_refresh_count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint accumulated_refresh_count {
      get { return _accumulated_refresh_count; }
      set { _accumulated_refresh_count = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
