namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GameSelectSkin")]
  public partial class GameSelectSkin : global::ProtoBuf.IExtensible {
    public GameSelectSkin() {}
    
    /// <summary>
    /// A skin_id of 0 matches the default and is never sent, so a receiver cannot tell 0 from an
    /// unset field.
    /// </summary>
    private uint _skin_id = default(uint);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"skin_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint skin_id {
      get { return _skin_id; }
      set { _skin_id = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
