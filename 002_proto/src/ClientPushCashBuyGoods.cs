namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ClientPushCashBuyGoods")]
  public partial class ClientPushCashBuyGoods : global::ProtoBuf.IExtensible {
    public ClientPushCashBuyGoods() {}
    
    /// <summary>
    /// A null item is not written, and a payload without tag 1 leaves item null, so readers must
    /// null-check it.
    /// </summary>
    private PbItem _item = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"item", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public PbItem item {
      get { return _item; }
      set { _item = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
