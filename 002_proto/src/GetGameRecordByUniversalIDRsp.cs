namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GetGameRecordByUniversalIDRsp")]
  public partial class GetGameRecordByUniversalIDRsp : global::ProtoBuf.IExtensible {
    public GetGameRecordByUniversalIDRsp() {}
    
    /// <summary>
    /// ret stays null when not sent.
    /// </summary>
    private Ret _ret = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"ret", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public Ret ret {
      get { return _ret; }
      set { _ret = value; }
    }
    /// <summary>
    /// This nested message stays null when not sent. Check it as well as ret before reading record
    /// data.
    /// </summary>
    private RecordGameData _game_data = null;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"game_data", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public RecordGameData game_data {
      get { return _game_data; }
      set { _game_data = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
