namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RuneV3RefreshSuperRuneReq")]
  public partial class RuneV3RefreshSuperRuneReq : global::ProtoBuf.IExtensible {
    public RuneV3RefreshSuperRuneReq() {}
    
    /// <summary>
    /// Each of hero_id, page and rune_color is skipped when 0, so page 0 and an omitted page look
    /// the same to the receiver.
    /// </summary>
    private uint _hero_id = default(uint);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"hero_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint hero_id {
      get { return _hero_id; }
      set { _hero_id = value; }
    }
    private uint _page = default(uint);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"page", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint page {
      get { return _page; }
      set { _page = value; }
    }
    /// <summary>
    /// Uses the same name and tag 3 as in RuneV3UseOrDiscardNewSuperRuneReq, whose first three
    /// fields repeat these.
    /// </summary>
    private uint _rune_color = default(uint);
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"rune_color", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint rune_color {
      get { return _rune_color; }
      set { _rune_color = value; }
    }
    /// <summary>
    /// Keeps undeclared tags for re-serialization.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
