namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"DailyMissionRedeemRewardReq")]
  public partial class DailyMissionRedeemRewardReq : global::ProtoBuf.IExtensible {
    public DailyMissionRedeemRewardReq() {}
    
    private int _conf_id = default(int);
    /// <summary>
    /// Signed TwosComplement sign-extends negatives to 64 bits, so -1 takes 10 bytes on the wire
    /// while 1 takes one; zero is not written.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"conf_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int conf_id {
      get { return _conf_id; }
      set { _conf_id = value; }
    }
    private int _slot_id = default(int);
    /// <summary>
    /// Uses the same encoding as conf_id; slot 0 is the default and is omitted.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"slot_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int slot_id {
      get { return _slot_id; }
      set { _slot_id = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
