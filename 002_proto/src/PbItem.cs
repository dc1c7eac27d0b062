namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PbItem")]
  public partial class PbItem : global::ProtoBuf.IExtensible {
    public PbItem() {}
    
    private uint _id = default(uint);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint id {
      get { return _id; }
      set { _id = value; }
    }
    private int _count = default(int);
    /// <summary>
    /// A signed int is sent as a two's-complement varint, so a negative count such as -1 takes 10
    /// bytes rather than one.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int count {
      get { return _count; }
      set { _count = value; }
    }
    private uint _expire_time = default(uint);
    /// <summary>
    /// Left at 0, this field is skipped on write and reads back as 0, the same as never set.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"expire_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint expire_time {
      get { return _expire_time; }
      set { _expire_time = value; }
    }
    private uint _get_time = default(uint);
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"get_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint get_time {
      get { return _get_time; }
      set { _get_time = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
