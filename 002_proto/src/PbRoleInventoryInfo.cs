namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PbRoleInventoryInfo")]
  public partial class PbRoleInventoryInfo : global::ProtoBuf.IExtensible {
    public PbRoleInventoryInfo() {}
    
    /// <summary>
    /// Uses the same item type as mail attachments; each item is its own tag-1 entry, written in
    /// list order.
    /// </summary>
    private readonly global::System.Collections.Generic.List<PbItem> _item_list = new global::System.Collections.Generic.List<PbItem>();
    [global::ProtoBuf.ProtoMember(1, Name=@"item_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PbItem> item_list {
      get { return _item_list; }
    }
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
