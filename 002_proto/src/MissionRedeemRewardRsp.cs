namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MissionRedeemRewardRsp")]
  public partial class MissionRedeemRewardRsp : global::ProtoBuf.IExtensible {
    public MissionRedeemRewardRsp() {}
    
    private Ret _ret = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"ret", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public Ret ret {
      get { return _ret; }
      set { _ret = value; }
    }
    /// <summary>
    /// Tag 2 here but tag 1 in the request, because ret takes tag 1.
    /// </summary>
    private uint _mission_conf_id = default(uint);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"mission_conf_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint mission_conf_id {
      get { return _mission_conf_id; }
      set { _mission_conf_id = value; }
    }
    /// <summary>
    /// There is no setter, so deserializing appends to this list. Reusing one instance accumulates
    /// items, and an empty list writes nothing.
    /// </summary>
    private readonly global::System.Collections.Generic.List<PbItem> _real_productions = new global::System.Collections.Generic.List<PbItem>();
    [global::ProtoBuf.ProtoMember(3, Name=@"real_productions", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PbItem> real_productions {
      get { return _real_productions; }
    }
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
