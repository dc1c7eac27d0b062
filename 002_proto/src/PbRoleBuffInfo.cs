namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PbRoleBuffInfo")]
  public partial class PbRoleBuffInfo : global::ProtoBuf.IExtensible {
    public PbRoleBuffInfo() {}
    
    /// <summary>
    /// This instance is fixed and never null; merging fresh state into a used instance keeps the
    /// old buffs in front of the new ones.
    /// </summary>
    private readonly global::System.Collections.Generic.List<PbBuff> _buff_list = new global::System.Collections.Generic.List<PbBuff>();
    [global::ProtoBuf.ProtoMember(1, Name=@"buff_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PbBuff> buff_list {
      get { return _buff_list; }
    }
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
