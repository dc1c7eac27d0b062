namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MallBuyRsp")]
  public partial class MallBuyRsp : global::ProtoBuf.IExtensible {
    public MallBuyRsp() {}
    
    /// <summary>
    /// Stays null when the reply carries no tag 1, so check before use.
    /// </summary>
    private Ret _ret = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"ret", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public Ret ret {
      get { return _ret; }
      set { _ret = value; }
    }
    /// <summary>
    /// Tag 2 here but tag 1 in MallBuyReq. Every shared field sits one tag higher in this message.
    /// </summary>
    private uint _mall_conf_id = default(uint);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"mall_conf_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint mall_conf_id {
      get { return _mall_conf_id; }
      set { _mall_conf_id = value; }
    }
    private uint _item_id = default(uint);
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"item_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint item_id {
      get { return _item_id; }
      set { _item_id = value; }
    }
    private uint _item_count = default(uint);
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"item_count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint item_count {
      get { return _item_count; }
      set { _item_count = value; }
    }
    private uint _consume_item_id = default(uint);
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"consume_item_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint consume_item_id {
      get { return _consume_item_id; }
      set { _consume_item_id = value; }
    }
    /// <summary>
    /// Signed int. A negative value is sign-extended and costs ten bytes on the wire.
    /// </summary>
    private int _consume_item_count = default(int);
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"consume_item_count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int consume_item_count {
      get { return _consume_item_count; }
      set { _consume_item_count = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
