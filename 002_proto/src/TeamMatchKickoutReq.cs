namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"TeamMatchKickoutReq")]
  public partial class TeamMatchKickoutReq : global::ProtoBuf.IExtensible {
    public TeamMatchKickoutReq() {}
    
    private ulong _kickout_uid = default(ulong);
    /// <summary>
    /// kickout_uid is the only field. A value of 0 is the default and is not written, so the
    /// message then encodes with no fields at all.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"kickout_uid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(ulong))]
    public ulong kickout_uid {
      get { return _kickout_uid; }
      set { _kickout_uid = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
