namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PbSuperRuneV3Page")]
  public partial class PbSuperRuneV3Page : global::ProtoBuf.IExtensible {
    public PbSuperRuneV3Page() {}
    
    private readonly global::System.Collections.Generic.List<uint> _rune_color_list = new global::System.Collections.Generic.List<uint>();
    /// <summary>
    /// Two unpacked repeated uint fields. Element order is preserved on each, but nothing here
    /// enforces equal lengths between rune_color_list and replace_rune_color_list.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, Name=@"rune_color_list", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<uint> rune_color_list {
      get { return _rune_color_list; }
    }
    
    private readonly global::System.Collections.Generic.List<uint> _replace_rune_color_list = new global::System.Collections.Generic.List<uint>();
    [global::ProtoBuf.ProtoMember(2, Name=@"replace_rune_color_list", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<uint> replace_rune_color_list {
      get { return _replace_rune_color_list; }
    }
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
