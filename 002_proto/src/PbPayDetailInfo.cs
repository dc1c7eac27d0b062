namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PbPayDetailInfo")]
  public partial class PbPayDetailInfo : global::ProtoBuf.IExtensible {
    public PbPayDetailInfo() {}
    
    private uint _id = default(uint);
    /// <summary>
    /// Tag 1 is the only declared field; other fields received for this message survive a round
    /// trip through the extension object.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint id {
      get { return _id; }
      set { _id = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
