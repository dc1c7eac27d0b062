namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"InventoryUseRsp")]
  public partial class InventoryUseRsp : global::ProtoBuf.IExtensible {
    public InventoryUseRsp() {}
    
    private Ret _ret = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"ret", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public Ret ret {
      get { return _ret; }
      set { _ret = value; }
    }
    /// <summary>
    /// An item_id of 0 is not written, so it cannot be told apart from an absent one.
    /// </summary>
    private uint _item_id = default(uint);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"item_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint item_id {
      get { return _item_id; }
      set { _item_id = value; }
    }
    /// <summary>
    /// These are two separate repeated fields with no setters. Each is appended to on
    /// deserialization, so a reused instance must have both cleared.
    /// </summary>
    private readonly global::System.Collections.Generic.List<PbItem> _production_list = new global::System.Collections.Generic.List<PbItem>();
    [global::ProtoBuf.ProtoMember(3, Name=@"production_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PbItem> production_list {
      get { return _production_list; }
    }
    
    /// <summary>
    /// Tag 4 is distinct from production_list's tag 3. Swapping the numbers would put each peer's
    /// items into the other list.
    /// </summary>
    private readonly global::System.Collections.Generic.List<PbItem> _real_production_list = new global::System.Collections.Generic.List<PbItem>();
    [global::ProtoBuf.ProtoMember(4, Name=@"real_production_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PbItem> real_production_list {
      get { return _real_production_list; }
    }
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
