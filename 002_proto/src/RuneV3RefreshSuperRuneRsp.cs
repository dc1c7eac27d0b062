namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RuneV3RefreshSuperRuneRsp")]
  public partial class RuneV3RefreshSuperRuneRsp : global::ProtoBuf.IExtensible {
    public RuneV3RefreshSuperRuneRsp() {}
    
    /// <summary>
    /// Null if the reply lacks tag 1.
    /// </summary>
    private Ret _ret = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"ret", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public Ret ret {
      get { return _ret; }
      set { _ret = value; }
    }
    /// <summary>
    /// A rune_id of 0 is not sent, and it reads the same as a reply that has no rune_id at all.
    /// </summary>
    private uint _rune_id = default(uint);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"rune_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint rune_id {
      get { return _rune_id; }
      set { _rune_id = value; }
    }
    /// <summary>
    /// Retains fields from newer peers.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
