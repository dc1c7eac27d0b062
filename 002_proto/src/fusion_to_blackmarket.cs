/*
 * Declares protobuf-net contracts for two exchanges: an empty refresh request answered by a
 * response with only a proto.Ret, and a buy request with three scalar fields. The buy request
 * mixes a signed int, an unsigned int and another signed int, all varint-encoded and left off the
 * wire when zero.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MysteryMallRefreshReq")]
  public partial class MysteryMallRefreshReq : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// With no declared members, every field read into this request is kept here and written back
    /// on reserialization.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    public MysteryMallRefreshReq() {}
    
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MysteryMallRefreshRsp")]
  public partial class MysteryMallRefreshRsp : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;
    public MysteryMallRefreshRsp() {}
    
    private proto.Ret _ret = null;
    /// <summary>
    /// Left null and unsent when unset; a reader then gets null rather than an empty Ret.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"ret", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public proto.Ret ret
    {
      get { return _ret; }
      set { _ret = value; }
    }
    
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MysteryMallBuyReq")]
  public partial class MysteryMallBuyReq : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;
    public MysteryMallBuyReq() {}
    
    private int _mall_conf_id = default(int);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"mall_conf_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int mall_conf_id
    {
      get { return _mall_conf_id; }
      set { _mall_conf_id = value; }
    }
    private uint _buy_times = default(uint);
    /// <summary>
    /// Unsigned, so a negative count cannot be represented; buy_times 3 encodes as key 0x10
    /// followed by 0x03.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"buy_times", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint buy_times
    {
      get { return _buy_times; }
      set { _buy_times = value; }
    }
    private int _unit_cost = default(int);
    /// <summary>
    /// A signed int at tag 3 with key 0x18; unit_cost 250 is the varint 0xFA 0x01.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"unit_cost", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int unit_cost
    {
      get { return _unit_cost; }
      set { _unit_cost = value; }
    }
    
    /// <summary>
    /// Returns the stored extension object, creating it first only when createIfMissing is true.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
