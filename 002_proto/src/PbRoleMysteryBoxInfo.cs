namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PbRoleMysteryBoxInfo")]
  public partial class PbRoleMysteryBoxInfo : global::ProtoBuf.IExtensible {
    /// <summary>
    /// Every scalar here defaults to 0 and is omitted when 0, so a reader cannot tell "sent as 0"
    /// from "not sent".
    /// </summary>
    public PbRoleMysteryBoxInfo() {}
    
    private uint _type = default(uint);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint type {
      get { return _type; }
      set { _type = value; }
    }
    private uint _group_id = default(uint);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"group_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint group_id {
      get { return _group_id; }
      set { _group_id = value; }
    }
    private uint _times = default(uint);
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"times", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint times {
      get { return _times; }
      set { _times = value; }
    }
    private uint _price_type = default(uint);
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"price_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint price_type {
      get { return _price_type; }
      set { _price_type = value; }
    }
    private uint _price = default(uint);
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"price", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint price {
      get { return _price; }
      set { _price = value; }
    }
    private uint _item_buy = default(uint);
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"item_buy", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint item_buy {
      get { return _item_buy; }
      set { _item_buy = value; }
    }
    private uint _end_time = default(uint);
    /// <summary>
    /// The uint range is 0 to 4294967295. Values above 2147483647 wrap negative if cast unchecked
    /// to int.
    /// </summary>
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"end_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint end_time {
      get { return _end_time; }
      set { _end_time = value; }
    }
    private readonly global::System.Collections.Generic.List<uint> _id_unused_list = new global::System.Collections.Generic.List<uint>();
    /// <summary>
    /// id_unused_list and id_remove_list are independent repeated uint fields, each appended to on
    /// read. The same id may appear in both and nothing here rejects it. An empty list and an
    /// absent field read the same.
    /// </summary>
    [global::ProtoBuf.ProtoMember(8, Name=@"id_unused_list", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<uint> id_unused_list {
      get { return _id_unused_list; }
    }
    
    private readonly global::System.Collections.Generic.List<uint> _id_remove_list = new global::System.Collections.Generic.List<uint>();
    [global::ProtoBuf.ProtoMember(9, Name=@"id_remove_list", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<uint> id_remove_list {
      get { return _id_remove_list; }
    }
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
