namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PbRoleFreeHeroInfo")]
  public partial class PbRoleFreeHeroInfo : global::ProtoBuf.IExtensible {
    public PbRoleFreeHeroInfo() {}
    
    private readonly global::System.Collections.Generic.List<uint> _got_id_list = new global::System.Collections.Generic.List<uint>();
    /// <summary>
    /// A repeated, unpacked uint: each id up to 127 costs two bytes with its key, and duplicates
    /// are kept as sent.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, Name=@"got_id_list", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<uint> got_id_list {
      get { return _got_id_list; }
    }
    
    private uint _next_get_time = default(uint);
    /// <summary>
    /// Zero is the default and is never written.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"next_get_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint next_get_time {
      get { return _next_get_time; }
      set { _next_get_time = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
