namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GameStatItem")]
  public partial class GameStatItem : global::ProtoBuf.IExtensible {
    public GameStatItem() {}
    
    /// <summary>
    /// The initializer and DefaultValue must stay equal. GAME_TYPE is never written, and a reader
    /// gets GAME_TYPE back only because the field starts at it.
    /// </summary>
    private RoundStatItemId _id = RoundStatItemId.GAME_TYPE;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(RoundStatItemId.GAME_TYPE)]
    public RoundStatItemId id {
      get { return _id; }
      set { _id = value; }
    }
    /// <summary>
    /// This is a plain varint, so a negative value such as -1 takes ten bytes on the wire.
    /// Non-negative values stay compact, and 0 is omitted.
    /// </summary>
    private int _value = default(int);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"value", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int value {
      get { return _value; }
      set { _value = value; }
    }
    private uint _param = default(uint);
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"param", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint param {
      get { return _param; }
      set { _param = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
