namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PbRoleSettingInfo")]
  public partial class PbRoleSettingInfo : global::ProtoBuf.IExtensible {
    public PbRoleSettingInfo() {}
    
    /// <summary>
    /// Settings as PbSetting id/value pairs. Repeated ids are kept as sent, so any lookup has to
    /// choose which entry wins.
    /// </summary>
    private readonly global::System.Collections.Generic.List<PbSetting> _setting_list = new global::System.Collections.Generic.List<PbSetting>();
    [global::ProtoBuf.ProtoMember(1, Name=@"setting_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PbSetting> setting_list {
      get { return _setting_list; }
    }
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
