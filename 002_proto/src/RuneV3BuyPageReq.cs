namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RuneV3BuyPageReq")]
  public partial class RuneV3BuyPageReq : global::ProtoBuf.IExtensible {
    public RuneV3BuyPageReq() {}
    
    /// <summary>
    /// hero_id 0 matches the DefaultValue and is dropped on write, so the receiver reads 0 either
    /// way.
    /// </summary>
    private uint _hero_id = default(uint);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"hero_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint hero_id {
      get { return _hero_id; }
      set { _hero_id = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
