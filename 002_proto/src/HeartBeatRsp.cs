namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"HeartBeatRsp")]
  public partial class HeartBeatRsp : global::ProtoBuf.IExtensible {
    public HeartBeatRsp() {}
    
    /// <summary>
    /// This field has the same tag and type as HeartBeatReq.time_ms. 0 is not written.
    /// </summary>
    private long _time_ms = default(long);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"time_ms", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long time_ms {
      get { return _time_ms; }
      set { _time_ms = value; }
    }
    /// <summary>
    /// This field is 32-bit unsigned, unlike the 64-bit time_ms, so values above uint.MaxValue
    /// cannot be stored here.
    /// </summary>
    private uint _time_now = default(uint);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"time_now", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint time_now {
      get { return _time_now; }
      set { _time_now = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
