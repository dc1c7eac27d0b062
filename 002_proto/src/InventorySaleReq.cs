namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"InventorySaleReq")]
  public partial class InventorySaleReq : global::ProtoBuf.IExtensible {
    public InventorySaleReq() {}
    
    /// <summary>
    /// An item_id of 0 is never sent and reads back as 0.
    /// </summary>
    private uint _item_id = default(uint);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"item_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint item_id {
      get { return _item_id; }
      set { _item_id = value; }
    }
    /// <summary>
    /// This signed int is a plain varint. 0 is omitted, and a negative count such as -1 takes ten
    /// bytes instead of one.
    /// </summary>
    private int _item_count = default(int);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"item_count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int item_count {
      get { return _item_count; }
      set { _item_count = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
