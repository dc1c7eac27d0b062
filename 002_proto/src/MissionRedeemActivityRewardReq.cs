namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MissionRedeemActivityRewardReq")]
  public partial class MissionRedeemActivityRewardReq : global::ProtoBuf.IExtensible {
    public MissionRedeemActivityRewardReq() {}
    
    /// <summary>
    /// Declares no members, so the request body is empty apart from any undeclared fields.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
