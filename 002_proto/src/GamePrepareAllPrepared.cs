namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GamePrepareAllPrepared")]
  public partial class GamePrepareAllPrepared : global::ProtoBuf.IExtensible {
    public GamePrepareAllPrepared() {}
    
    /// <summary>
    /// A 32-bit unsigned varint; 0 is omitted on write, so a receiver cannot tell a zero now_time
    /// from a missing one.
    /// </summary>
    private uint _now_time = default(uint);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"now_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint now_time {
      get { return _now_time; }
      set { _now_time = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
