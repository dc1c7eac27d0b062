namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ClientKickOffNotify")]
  public partial class ClientKickOffNotify : global::ProtoBuf.IExtensible {
    public ClientKickOffNotify() {}
    
    private ulong _uid = default(ulong);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"uid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(ulong))]
    public ulong uid {
      get { return _uid; }
      set { _uid = value; }
    }
    /// <summary>
    /// kick_off_type is a bare uint with no enum in this file limiting it. A value of 0 is omitted
    /// on write, so a reader also sees 0 when nothing was sent.
    /// </summary>
    private uint _kick_off_type = default(uint);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"kick_off_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint kick_off_type {
      get { return _kick_off_type; }
      set { _kick_off_type = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
