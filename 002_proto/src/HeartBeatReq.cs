namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"HeartBeatReq")]
  public partial class HeartBeatReq : global::ProtoBuf.IExtensible {
    public HeartBeatReq() {}
    
    /// <summary>
    /// This signed 64-bit value is a plain varint, so a negative value costs ten bytes. 0 is
    /// omitted entirely.
    /// </summary>
    private long _time_ms = default(long);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"time_ms", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long time_ms {
      get { return _time_ms; }
      set { _time_ms = value; }
    }
    /// <summary>
    /// 0 is the default and is never written.
    /// </summary>
    private uint _cur_action = default(uint);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"cur_action", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint cur_action {
      get { return _cur_action; }
      set { _cur_action = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
