namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PbRoleMallQuotaItem")]
  public partial class PbRoleMallQuotaItem : global::ProtoBuf.IExtensible {
    public PbRoleMallQuotaItem() {}
    
    private int _id = default(int);
    /// <summary>
    /// id, bought_count and reset_count are signed varints; each 0 is left off the wire, so an
    /// untouched quota item encodes to zero bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int id {
      get { return _id; }
      set { _id = value; }
    }
    private int _bought_count = default(int);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"bought_count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int bought_count {
      get { return _bought_count; }
      set { _bought_count = value; }
    }
    private int _reset_count = default(int);
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"reset_count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int reset_count {
      get { return _reset_count; }
      set { _reset_count = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
