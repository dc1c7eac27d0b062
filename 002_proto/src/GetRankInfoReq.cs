namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GetRankInfoReq")]
  public partial class GetRankInfoReq : global::ProtoBuf.IExtensible {
    public GetRankInfoReq() {}
    
    /// <summary>
    /// 0 is the default and is not written, so a range starting at 0 looks the same as an unset
    /// one. Negative values cost ten bytes each as plain varints.
    /// </summary>
    private int _begin_rank = default(int);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"begin_rank", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int begin_rank {
      get { return _begin_rank; }
      set { _begin_rank = value; }
    }
    private int _end_rank = default(int);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"end_rank", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int end_rank {
      get { return _end_rank; }
      set { _end_rank = value; }
    }
    /// <summary>
    /// false is omitted from the encoding, so absent and false are indistinguishable.
    /// </summary>
    private bool _need_self_rank = default(bool);
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"need_self_rank", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool need_self_rank {
      get { return _need_self_rank; }
      set { _need_self_rank = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
