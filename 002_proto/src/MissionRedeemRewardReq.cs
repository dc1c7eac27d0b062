namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MissionRedeemRewardReq")]
  public partial class MissionRedeemRewardReq : global::ProtoBuf.IExtensible {
    public MissionRedeemRewardReq() {}
    
    /// <summary>
    /// Zero is not written, so a request for id zero goes out as an empty message.
    /// </summary>
    private uint _mission_conf_id = default(uint);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"mission_conf_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint mission_conf_id {
      get { return _mission_conf_id; }
      set { _mission_conf_id = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
