namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PbRoleRune")]
  public partial class PbRoleRune : global::ProtoBuf.IExtensible {
    /// <summary>
    /// Element of PbRoleRuneInfo.rune_list. id is unsigned, count signed.
    /// </summary>
    public PbRoleRune() {}
    
    private uint _id = default(uint);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint id {
      get { return _id; }
      set { _id = value; }
    }
    private int _count = default(int);
    /// <summary>
    /// A negative count is representable: -1 encodes as 10 bytes, and 0 is omitted.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int count {
      get { return _count; }
      set { _count = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
