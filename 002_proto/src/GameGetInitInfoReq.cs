namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GameGetInitInfoReq")]
  public partial class GameGetInitInfoReq : global::ProtoBuf.IExtensible {
    public GameGetInitInfoReq() {}
    
    /// <summary>
    /// Sent as a plain varint; a value of 0 is omitted and reads back as 0, the same as never set.
    /// </summary>
    private uint _secret_num = default(uint);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"secret_num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint secret_num {
      get { return _secret_num; }
      set { _secret_num = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
