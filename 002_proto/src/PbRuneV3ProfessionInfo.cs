namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PbRuneV3ProfessionInfo")]
  public partial class PbRuneV3ProfessionInfo : global::ProtoBuf.IExtensible {
    /// <summary>
    /// Each PbRuneV3ColorInfo in color_list is written as its own length-delimited field 2, in list
    /// order.
    /// </summary>
    public PbRuneV3ProfessionInfo() {}
    
    private uint _stage = default(uint);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"stage", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint stage {
      get { return _stage; }
      set { _stage = value; }
    }
    private readonly global::System.Collections.Generic.List<PbRuneV3ColorInfo> _color_list = new global::System.Collections.Generic.List<PbRuneV3ColorInfo>();
    /// <summary>
    /// Read appends to the existing list; clear it before reusing an instance.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, Name=@"color_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PbRuneV3ColorInfo> color_list {
      get { return _color_list; }
    }
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
