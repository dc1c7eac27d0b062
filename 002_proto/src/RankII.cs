/*
 * Declares protobuf-net contracts for three request/response exchanges, where each request has no
 * fields and serializes to zero bytes unless it holds extension data. Each response starts with a
 * proto.Ret at tag 1. One returns a list of RankSeasonRewardsInfo, a nested contract declared
 * alongside; another returns two ints and a PbItem list; the third returns a list of
 * proto.RankV2Settlement. RankSeasonRewardsInfo mixes unsigned ints, a PbItem list and a single
 * PbItem, and each instance is encoded as one length-delimited entry inside its parent's repeated
 * field.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RedeemRankSettlementsReq")]
  public partial class RedeemRankSettlementsReq : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Because this contract has no members, every field a peer sends lands in this store and is
    /// written back unchanged on reserialization.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    public RedeemRankSettlementsReq() {}
    
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RankSeasonRewardsInfo")]
  public partial class RankSeasonRewardsInfo : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;
    public RankSeasonRewardsInfo() {}
    
    private uint _season_id = default(uint);
    /// <summary>
    /// Unsigned and encoded as a plain varint under key 0x08; the largest value, 4294967295, takes
    /// five bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"season_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint season_id
    {
      get { return _season_id; }
      set { _season_id = value; }
    }
    private uint _reward_level = default(uint);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"reward_level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint reward_level
    {
      get { return _reward_level; }
      set { _reward_level = value; }
    }
    /// <summary>
    /// star 0 is the default and is omitted, so a reader cannot tell zero stars from an unset
    /// field.
    /// </summary>
    private uint _star = default(uint);
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"star", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint star
    {
      get { return _star; }
      set { _star = value; }
    }
    /// <summary>
    /// A getter-only list at tag 4 in which each PbItem is its own length-delimited entry; merging
    /// more data into an existing instance appends rather than replaces.
    /// </summary>
    private readonly global::System.Collections.Generic.List<proto.PbItem> _item_list = new global::System.Collections.Generic.List<proto.PbItem>();
    [global::ProtoBuf.ProtoMember(4, Name=@"item_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<proto.PbItem> item_list
    {
      get { return _item_list; }
    }
  
    private uint _global_rank = default(uint);
    /// <summary>
    /// Tag 5 with key byte 0x28; global_rank 150 is written as 0x28 0x96 0x01.
    /// </summary>
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"global_rank", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint global_rank
    {
      get { return _global_rank; }
      set { _global_rank = value; }
    }
    private proto.PbItem _global_rank_reward = null;
    /// <summary>
    /// Holds a single PbItem, unlike item_list; null leaves tag 6 off the wire entirely.
    /// </summary>
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"global_rank_reward", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public proto.PbItem global_rank_reward
    {
      get { return _global_rank_reward; }
      set { _global_rank_reward = value; }
    }
    
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RedeemRankSettlementsRsp")]
  public partial class RedeemRankSettlementsRsp : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;
    public RedeemRankSettlementsRsp() {}
    
    /// <summary>
    /// Comes first on the wire as tag 1, but protobuf readers accept fields in any order, so
    /// position in the bytes carries no meaning.
    /// </summary>
    private proto.Ret _ret = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"ret", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public proto.Ret ret
    {
      get { return _ret; }
      set { _ret = value; }
    }
    /// <summary>
    /// Each RankSeasonRewardsInfo is nested under tag 2 as its own length-delimited message, so two
    /// seasons produce two 0x12 entries; the list keeps wire order.
    /// </summary>
    private readonly global::System.Collections.Generic.List<proto.RankSeasonRewardsInfo> _seasons_rewards = new global::System.Collections.Generic.List<proto.RankSeasonRewardsInfo>();
    [global::ProtoBuf.ProtoMember(2, Name=@"seasons_rewards", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<proto.RankSeasonRewardsInfo> seasons_rewards
    {
      get { return _seasons_rewards; }
    }
    
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RedeemRankWeekRewardsReq")]
  public partial class RedeemRankWeekRewardsReq : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;
    public RedeemRankWeekRewardsReq() {}
    
    /// <summary>
    /// Uses the same extension mechanism as the other field-less requests; with createIfMissing
    /// false and nothing stored, it returns null.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RedeemRankWeekRewardsRsp")]
  public partial class RedeemRankWeekRewardsRsp : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;
    public RedeemRankWeekRewardsRsp() {}
    
    private proto.Ret _ret = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"ret", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public proto.Ret ret
    {
      get { return _ret; }
      set { _ret = value; }
    }
    /// <summary>
    /// A signed int here, whereas RankSeasonRewardsInfo uses uint for its level and star; a
    /// negative value is legal on this field and costs ten bytes.
    /// </summary>
    private int _week_end_level = default(int);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"week_end_level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int week_end_level
    {
      get { return _week_end_level; }
      set { _week_end_level = value; }
    }
    private int _week_end_star = default(int);
    /// <summary>
    /// Tag 3 with key 0x18; week_end_star 12 becomes 0x18 0x0C.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"week_end_star", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int week_end_star
    {
      get { return _week_end_star; }
      set { _week_end_star = value; }
    }
    /// <summary>
    /// Has the same tag 4 and name as RankSeasonRewardsInfo.item_list, but it belongs to a
    /// different message, so the two do not interact.
    /// </summary>
    private readonly global::System.Collections.Generic.List<proto.PbItem> _item_list = new global::System.Collections.Generic.List<proto.PbItem>();
    [global::ProtoBuf.ProtoMember(4, Name=@"item_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<proto.PbItem> item_list
    {
      get { return _item_list; }
    }
    
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RedeemRankV2SettlementsReq")]
  public partial class RedeemRankV2SettlementsReq : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;
    public RedeemRankV2SettlementsReq() {}
    
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RedeemRankV2SettlementsRsp")]
  public partial class RedeemRankV2SettlementsRsp : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;
    public RedeemRankV2SettlementsRsp() {}
    
    private proto.Ret _ret = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"ret", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public proto.Ret ret
    {
      get { return _ret; }
      set { _ret = value; }
    }
    /// <summary>
    /// Elements are proto.RankV2Settlement sub-messages, appended in wire order under tag 2; an
    /// empty list means no settlements were sent.
    /// </summary>
    private readonly global::System.Collections.Generic.List<proto.RankV2Settlement> _settlements = new global::System.Collections.Generic.List<proto.RankV2Settlement>();
    [global::ProtoBuf.ProtoMember(2, Name=@"settlements", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<proto.RankV2Settlement> settlements
    {
      get { return _settlements; }
    }
    
    /// <summary>
    /// Creates the extension store on demand through the shared Extensible helper, passing the
    /// field by ref so the new object is kept on this instance.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}
