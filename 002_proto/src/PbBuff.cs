namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PbBuff")]
  public partial class PbBuff : global::ProtoBuf.IExtensible {
    public PbBuff() {}
    
    private uint _id = default(uint);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint id {
      get { return _id; }
      set { _id = value; }
    }
    /// <summary>
    /// Zero is skipped on write, so a zero expiry and an unset one read back the same.
    /// </summary>
    private uint _expire_time = default(uint);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"expire_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint expire_time {
      get { return _expire_time; }
      set { _expire_time = value; }
    }
    /// <summary>
    /// Signed int. A negative value is sign-extended to ten bytes, and zero is omitted on the wire.
    /// </summary>
    private int _expire_win_match = default(int);
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"expire_win_match", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int expire_win_match {
      get { return _expire_win_match; }
      set { _expire_win_match = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
