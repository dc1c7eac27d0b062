namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ClientGetMallConfListRsp")]
  public partial class ClientGetMallConfListRsp : global::ProtoBuf.IExtensible {
    public ClientGetMallConfListRsp() {}
    
    /// <summary>
    /// A null ret and an absent ret look identical on the wire. Callers must null-check it before
    /// reading.
    /// </summary>
    private Ret _ret = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"ret", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public Ret ret {
      get { return _ret; }
      set { _ret = value; }
    }
    /// <summary>
    /// Entries are appended on read, so merging into a reused instance adds to the existing list.
    /// An empty list and a missing field both read back as empty.
    /// </summary>
    private readonly global::System.Collections.Generic.List<dataconfig.x_mall_conf> _mall_conf_list = new global::System.Collections.Generic.List<dataconfig.x_mall_conf>();
    [global::ProtoBuf.ProtoMember(2, Name=@"mall_conf_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<dataconfig.x_mall_conf> mall_conf_list {
      get { return _mall_conf_list; }
    }
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
