/*
 * Groups six protobuf-net message contracts into three request/response pairs. Each response
 * carries a proto.Ret at tag 1, and two of them also carry a repeated list of proto.PbItem. The
 * requests pass ints and, in two cases, a nested PbItem. season_id sits at tag 3 in two requests
 * but at tag 2 in BattleCardDiscountPurchaseReq, so the tag, not the name or position, decides
 * where each value lands. Every member is optional, so any unset scalar or null reference is
 * simply absent on the wire.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GetBattleCardRewardsReq")]
  public partial class GetBattleCardRewardsReq : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;
    public GetBattleCardRewardsReq() {}
    
    private int _reward_type = default(int);
    /// <summary>
    /// Key byte 0x08 is followed by a varint, so reward_type 2 goes out as 0x08 0x02, and 0 as
    /// nothing at all.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"reward_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int reward_type
    {
      get { return _reward_type; }
      set { _reward_type = value; }
    }
    private int _conf_id = default(int);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"conf_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int conf_id
    {
      get { return _conf_id; }
      set { _conf_id = value; }
    }
    private int _season_id = default(int);
    /// <summary>
    /// A peer matches the tag, not the property name, so renumbering this field makes a peer built
    /// from the old numbering read the value as an unknown field.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"season_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int season_id
    {
      get { return _season_id; }
      set { _season_id = value; }
    }
    
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GetBattleCardRewardsRsp")]
  public partial class GetBattleCardRewardsRsp : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;
    public GetBattleCardRewardsRsp() {}
    
    private proto.Ret _ret = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"ret", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public proto.Ret ret
    {
      get { return _ret; }
      set { _ret = value; }
    }
    /// <summary>
    /// A getter-only list filled by Add. Each received PbItem is appended in wire order, and
    /// merging a second payload into the same object appends to the items already there.
    /// </summary>
    private readonly global::System.Collections.Generic.List<proto.PbItem> _real_rewards = new global::System.Collections.Generic.List<proto.PbItem>();
    [global::ProtoBuf.ProtoMember(2, Name=@"real_rewards", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<proto.PbItem> real_rewards
    {
      get { return _real_rewards; }
    }
    
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"BuyBattleCardLevelReq")]
  public partial class BuyBattleCardLevelReq : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;
    public BuyBattleCardLevelReq() {}
    
    private int _add_level = default(int);
    /// <summary>
    /// A plain varint under key byte 0x08: add_level 10 is 0x08 0x0A, and a negative value costs
    /// ten bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"add_level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int add_level
    {
      get { return _add_level; }
      set { _add_level = value; }
    }
    private proto.PbItem _consume_item = null;
    /// <summary>
    /// A nested PbItem, sent length-delimited under key byte 0x12 when non-null. Leaving it null
    /// drops the field entirely, whereas an empty PbItem still writes the two bytes 0x12 0x00.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"consume_item", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public proto.PbItem consume_item
    {
      get { return _consume_item; }
      set { _consume_item = value; }
    }
    private int _season_id = default(int);
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"season_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int season_id
    {
      get { return _season_id; }
      set { _season_id = value; }
    }
    
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"BuyBattleCardLevelRsp")]
  public partial class BuyBattleCardLevelRsp : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;
    public BuyBattleCardLevelRsp() {}
    
    /// <summary>
    /// This is the only payload of the response; it stays null when the peer omits it, so code
    /// reading it has to handle null.
    /// </summary>
    private proto.Ret _ret = null;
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

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"BattleCardDiscountPurchaseReq")]
  public partial class BattleCardDiscountPurchaseReq : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;
    public BattleCardDiscountPurchaseReq() {}
    
    private proto.PbItem _consume_item = null;
    /// <summary>
    /// consume_item takes tag 1 here, not tag 2 as in BuyBattleCardLevelReq, so bytes built for one
    /// of these requests do not decode as the other.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"consume_item", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public proto.PbItem consume_item
    {
      get { return _consume_item; }
      set { _consume_item = value; }
    }
    private int _season_id = default(int);
    /// <summary>
    /// Tag 2 here, with key byte 0x10; season_id 7 encodes as 0x10 0x07.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"season_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int season_id
    {
      get { return _season_id; }
      set { _season_id = value; }
    }
    
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"BattleCardDiscountPurchaseRsp")]
  public partial class BattleCardDiscountPurchaseRsp : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;
    public BattleCardDiscountPurchaseRsp() {}
    
    private proto.Ret _ret = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"ret", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public proto.Ret ret
    {
      get { return _ret; }
      set { _ret = value; }
    }
    /// <summary>
    /// Follows the same repeated-field rules as real_rewards: no setter, Add to fill, tag 2 with
    /// each item length-delimited, and nothing written when empty.
    /// </summary>
    private readonly global::System.Collections.Generic.List<proto.PbItem> _real_get_items = new global::System.Collections.Generic.List<proto.PbItem>();
    [global::ProtoBuf.ProtoMember(2, Name=@"real_get_items", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<proto.PbItem> real_get_items
    {
      get { return _real_get_items; }
    }
    
    /// <summary>
    /// Unknown tags read from the wire are stored here and written back on reserialization, so
    /// extra fields a peer adds are not lost.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}
