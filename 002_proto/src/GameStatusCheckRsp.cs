namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GameStatusCheckRsp")]
  public partial class GameStatusCheckRsp : global::ProtoBuf.IExtensible {
    public GameStatusCheckRsp() {}
    
    /// <summary>
    /// If ret is absent on the wire, it stays null, so readers must check before use.
    /// </summary>
    private Ret _ret = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"ret", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public Ret ret {
      get { return _ret; }
      set { _ret = value; }
    }
    /// <summary>
    /// 0 is not written, so an absent field and a status of 0 read the same.
    /// </summary>
    private uint _game_status = default(uint);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"game_status", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint game_status {
      get { return _game_status; }
      set { _game_status = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
