namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RuneV3UseOrDiscardNewSuperRuneReq")]
  public partial class RuneV3UseOrDiscardNewSuperRuneReq : global::ProtoBuf.IExtensible {
    /// <summary>
    /// Every field is optional, so a default instance serializes to zero bytes.
    /// </summary>
    public RuneV3UseOrDiscardNewSuperRuneReq() {}
    
    /// <summary>
    /// Tags 1 to 3 use the same names and numbers as RuneV3RefreshSuperRuneReq.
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
    private uint _rune_color = default(uint);
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"rune_color", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint rune_color {
      get { return _rune_color; }
      set { _rune_color = value; }
    }
    /// <summary>
    /// Only true is written. False is the default, so a reader cannot tell an explicit false from
    /// an omitted flag.
    /// </summary>
    private bool _use_or_discard_new = default(bool);
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"use_or_discard_new", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool use_or_discard_new {
      get { return _use_or_discard_new; }
      set { _use_or_discard_new = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
