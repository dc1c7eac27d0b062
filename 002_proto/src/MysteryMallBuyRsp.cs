/*
 * A protobuf-net reply holding a nested Ret result, a repeated PbItem list, a signed mall config
 * id and an unsigned purchase count. ret is null until set or decoded, while items is created up
 * front and is never null. The scalars are omitted while they are zero.
 */
namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MysteryMallBuyRsp")]
  public class MysteryMallBuyRsp : global::ProtoBuf.IExtensible {
    private global::ProtoBuf.IExtension extensionObject;

    public MysteryMallBuyRsp() {}
    
    private Ret _ret = null;
    /// <summary>
    /// The default is null and a null value is not written, so callers must null-check it.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"ret", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public Ret ret {
      get { return _ret; }
      set { _ret = value; }
    }
    private readonly global::System.Collections.Generic.List<PbItem> _items = new global::System.Collections.Generic.List<PbItem>();
    /// <summary>
    /// The list is readonly, so callers add to it instead of replacing it. Decoding appends each
    /// tag-2 entry.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, Name=@"items", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PbItem> items {
      get { return _items; }
    }
  
    private int _mall_conf_id = default(int);
    /// <summary>
    /// mall_conf_id is a signed int sent as a plain varint, so a negative id takes 10 bytes and a 0
    /// is never written.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"mall_conf_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int mall_conf_id {
      get { return _mall_conf_id; }
      set { _mall_conf_id = value; }
    }
    private uint _buy_times = default(uint);
    /// <summary>
    /// This uint count is omitted when it is 0, so a decoded 0 may also mean the field was absent.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"buy_times", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint buy_times {
      get { return _buy_times; }
      set { _buy_times = value; }
    }
  
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
