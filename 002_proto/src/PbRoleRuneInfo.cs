namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PbRoleRuneInfo")]
  public partial class PbRoleRuneInfo : global::ProtoBuf.IExtensible {
    public PbRoleRuneInfo() {}
    
    /// <summary>
    /// Appended to on read; call Clear first to replace instead of merge.
    /// </summary>
    private readonly global::System.Collections.Generic.List<PbRoleRune> _rune_list = new global::System.Collections.Generic.List<PbRoleRune>();
    [global::ProtoBuf.ProtoMember(1, Name=@"rune_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PbRoleRune> rune_list {
      get { return _rune_list; }
    }
    
    private ulong _slot_opened_flags = default(ulong);
    /// <summary>
    /// 64-bit unsigned varint. A value with the top bit set, e.g. 1UL &lt;&lt; 63, takes 10 bytes,
    /// while 0 is omitted.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"slot_opened_flags", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(ulong))]
    public ulong slot_opened_flags {
      get { return _slot_opened_flags; }
      set { _slot_opened_flags = value; }
    }
    private PbRoleRuneV3Info _rune_v3_info = null;
    /// <summary>
    /// Null unless field 3 is present in the input, so check before use.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"rune_v3_info", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public PbRoleRuneV3Info rune_v3_info {
      get { return _rune_v3_info; }
      set { _rune_v3_info = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
