namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RuneV3LevelUpReq")]
  public partial class RuneV3LevelUpReq : global::ProtoBuf.IExtensible {
    public RuneV3LevelUpReq() {}
    
    /// <summary>
    /// Zero is skipped on write for each of the three fields.
    /// </summary>
    private uint _profession = default(uint);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"profession", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint profession {
      get { return _profession; }
      set { _profession = value; }
    }
    /// <summary>
    /// This is tag 2 here but tag 3 in RuneV3LevelUpRsp, so pair fields across the two messages by
    /// name, not number.
    /// </summary>
    private uint _rune_color = default(uint);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"rune_color", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint rune_color {
      get { return _rune_color; }
      set { _rune_color = value; }
    }
    /// <summary>
    /// Signed, so a negative added_level is sent as a sign-extended ten-byte varint. A value of 3
    /// takes one byte, and 0 is omitted.
    /// </summary>
    private int _added_level = default(int);
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"added_level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int added_level {
      get { return _added_level; }
      set { _added_level = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
