namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PbRuneV3ColorInfo")]
  public partial class PbRuneV3ColorInfo : global::ProtoBuf.IExtensible {
    /// <summary>
    /// level is unsigned, token signed, so only token can carry a negative, at 10 bytes as a
    /// varint. Zero in either field is omitted.
    /// </summary>
    public PbRuneV3ColorInfo() {}
    
    private uint _level = default(uint);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint level {
      get { return _level; }
      set { _level = value; }
    }
    private int _token = default(int);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"token", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int token {
      get { return _token; }
      set { _token = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
