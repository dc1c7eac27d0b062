namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GetRankInfoRsp")]
  public partial class GetRankInfoRsp : global::ProtoBuf.IExtensible {
    public GetRankInfoRsp() {}
    
    private Ret _ret = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"ret", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public Ret ret {
      get { return _ret; }
      set { _ret = value; }
    }
    /// <summary>
    /// This list has no setter, so protobuf-net adds to it in place. An empty list means no entries
    /// arrived.
    /// </summary>
    private readonly global::System.Collections.Generic.List<PbRoleIconInfo> _role_list = new global::System.Collections.Generic.List<PbRoleIconInfo>();
    [global::ProtoBuf.ProtoMember(2, Name=@"role_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PbRoleIconInfo> role_list {
      get { return _role_list; }
    }
    
    /// <summary>
    /// 0 is not written, so a self_rank of 0 and an absent self_rank decode identically. Negative
    /// values take ten bytes.
    /// </summary>
    private int _self_rank = default(int);
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"self_rank", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int self_rank {
      get { return _self_rank; }
      set { _self_rank = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
