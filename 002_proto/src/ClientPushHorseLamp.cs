namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ClientPushHorseLamp")]
  public partial class ClientPushHorseLamp : global::ProtoBuf.IExtensible {
    /// <summary>
    /// Members equal to their DefaultValue are not written, so a zero type, an empty msg and a zero
    /// repeat_times all decode the same as absent ones.
    /// </summary>
    public ClientPushHorseLamp() {}
    
    private uint _type = default(uint);
    /// <summary>
    /// Unsigned TwosComplement is a plain varint, so values under 128 take one byte.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint type {
      get { return _type; }
      set { _type = value; }
    }
    private string _msg = "";
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"msg", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string msg {
      get { return _msg; }
      set { _msg = value; }
    }
    private uint _repeat_times = default(uint);
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"repeat_times", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint repeat_times {
      get { return _repeat_times; }
      set { _repeat_times = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
