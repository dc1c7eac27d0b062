namespace dataconfig {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"x_flowmode_conf_array")]
  public partial class x_flowmode_conf_array : global::ProtoBuf.IExtensible {
    public x_flowmode_conf_array() {}
    
    private readonly global::System.Collections.Generic.List<x_flowmode_conf> _items = new global::System.Collections.Generic.List<x_flowmode_conf>();
    /// <summary>
    /// Every element is encoded as its own field 1 message, in list order. The list instance is
    /// never replaced, and decoded items are appended to it.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, Name=@"items", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<x_flowmode_conf> items {
      get { return _items; }
    }
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
