namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ClientGetTipsUrlListRsp")]
  public partial class ClientGetTipsUrlListRsp : global::ProtoBuf.IExtensible {
    public ClientGetTipsUrlListRsp() {}
    
    /// <summary>
    /// ret stays null when tag 1 is absent, so check it before reading the result.
    /// </summary>
    private Ret _ret = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"ret", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public Ret ret {
      get { return _ret; }
      set { _ret = value; }
    }
    /// <summary>
    /// Deserializing appends to this readonly list, so reusing an instance accumulates entries from
    /// earlier payloads. An empty list sends nothing at all.
    /// </summary>
    private readonly global::System.Collections.Generic.List<TipsInfo> _tips_info_list = new global::System.Collections.Generic.List<TipsInfo>();
    [global::ProtoBuf.ProtoMember(2, Name=@"tips_info_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<TipsInfo> tips_info_list {
      get { return _tips_info_list; }
    }
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
