namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PbRuneV3HeroInfo")]
  public partial class PbRuneV3HeroInfo : global::ProtoBuf.IExtensible {
    /// <summary>
    /// Entry in PbRoleRuneV3Info.hero_list. A zero hero_id or page_in_use is not written.
    /// </summary>
    public PbRuneV3HeroInfo() {}
    
    private uint _hero_id = default(uint);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"hero_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint hero_id {
      get { return _hero_id; }
      set { _hero_id = value; }
    }
    private uint _page_in_use = default(uint);
    /// <summary>
    /// Independent of super_rune_page_list; nothing in this class ties the value to that list's
    /// Count.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"page_in_use", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint page_in_use {
      get { return _page_in_use; }
      set { _page_in_use = value; }
    }
    private readonly global::System.Collections.Generic.List<PbSuperRuneV3Page> _super_rune_page_list = new global::System.Collections.Generic.List<PbSuperRuneV3Page>();
    [global::ProtoBuf.ProtoMember(3, Name=@"super_rune_page_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PbSuperRuneV3Page> super_rune_page_list {
      get { return _super_rune_page_list; }
    }
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
