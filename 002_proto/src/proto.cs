/*
 * Defines protobuf-net message contracts that are used in request/response pairs for daily
 * missions, the novice guide and rune buying, selling, slots, pages and mounting. Each class is a
 * plain data holder: protobuf-net reads and writes its properties by the tag numbers in the
 * ProtoMember attributes, and the field names never go on the wire. Each class named with Rsp puts
 * a Ret message at tag 1, so in several pairs the fields repeated from the request sit one tag
 * higher than in the request. Every class keeps its own extension object, so fields it does not
 * declare survive being read and written again. No type here calls another, and there is no
 * required order of calls.
 */
namespace proto {
  /// <summary>
  /// Response holding a nested Ret, two integer ids and a repeated list of PbItem messages, under
  /// tags 1 to 4.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"DailyMissionRedeemRewardRsp")]
  public class DailyMissionRedeemRewardRsp : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Starts null and holds any wire fields whose tags this class does not declare. It is created
    /// only when GetExtensionObject asks for it, and it is written back out on serialization, so
    /// unknown data passes through unchanged.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    
    /// <summary>
    /// Null means tag 1 is absent. A null Ret is not written, and a decoded message without tag 1
    /// leaves this null, so readers must check for null before use.
    /// </summary>
    private proto.Ret _ret = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"ret", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public proto.Ret ret
    {
      get { return _ret; }
      set { _ret = value; }
    }
    
    private int _slot_id = default(int);
    /// <summary>
    /// TwosComplement writes a plain varint. For example, slot_id = 7 becomes the key byte 0x10
    /// (tag 2 shifted left by 3, wire type 0) followed by 0x07. A value of 0 equals the
    /// DefaultValue and is not written.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"slot_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int slot_id
    {
      get { return _slot_id; }
      set { _slot_id = value; }
    }
    
    /// <summary>
    /// Tag 3 gives key byte 0x18, so conf_id = 20 encodes as 18 14. A receiver cannot tell a sent 0
    /// from an absent field, because both decode to 0.
    /// </summary>
    private int _conf_id = default(int);
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"conf_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int conf_id
    {
      get { return _conf_id; }
      set { _conf_id = value; }
    }
    
    /// <summary>
    /// Readonly and without a setter, so protobuf-net fills the existing list through the getter
    /// and the list is never null. Each PbItem is written as its own length-delimited entry with
    /// key 0x22. An empty list writes nothing, and decoding into an instance that already holds
    /// items appends to them.
    /// </summary>
    private readonly global::System.Collections.Generic.List<proto.PbItem> _items = new global::System.Collections.Generic.List<proto.PbItem>();
    [global::ProtoBuf.ProtoMember(4, Name=@"items", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<proto.PbItem> items
    {
      get { return _items; }
    }
  
    /// <summary>
    /// Explicit interface implementation, so it is reachable only through IExtensible. It passes
    /// the field by ref so the Extensible helper can create and store the extension object when
    /// createIfMissing is true. When createIfMissing is false, it returns whatever is already
    /// stored.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Request with a single int at tag 1. For example, slot_id = 3 serializes to the two bytes 08
  /// 03, while slot_id = 0 serializes to an empty message of zero bytes.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"DailyMissionRefreshReq")]
  public class DailyMissionRefreshReq : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Per-instance store for unrecognised fields, left null until something asks for it.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    
    private int _slot_id = default(int);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"slot_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int slot_id
    {
      get { return _slot_id; }
      set { _slot_id = value; }
    }
  
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Response to the refresh request. Here slot_id moves to tag 2 because Ret occupies tag 1, so
  /// the request and response bodies cannot be decoded as each other without fields landing in the
  /// wrong place.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"DailyMissionRefreshRsp")]
  public class DailyMissionRefreshRsp : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;
    
    private proto.Ret _ret = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"ret", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public proto.Ret ret
    {
      get { return _ret; }
      set { _ret = value; }
    }
    
    private int _slot_id = default(int);
    /// <summary>
    /// Same value as the request's slot_id but under key 0x10, so 3 encodes as 10 03.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"slot_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int slot_id
    {
      get { return _slot_id; }
      set { _slot_id = value; }
    }
  
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Request that mixes a scalar at tag 1, a repeated message list at tag 2 and another scalar at
  /// tag 3. protobuf-net writes fields in tag order, which matches their order in the class.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SetNoviceGuideReq")]
  public class SetNoviceGuideReq : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;
    
    private int _novice_guide = default(int);
    /// <summary>
    /// A negative value such as -1 is sign-extended to 64 bits by TwosComplement and takes 10 bytes
    /// after the key, while values from 0 to 127 take 1 byte.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"novice_guide", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int novice_guide
    {
      get { return _novice_guide; }
      set { _novice_guide = value; }
    }
    
    /// <summary>
    /// No setter, so callers add PbRoleNoviceWeakGuideData entries to this list, which always
    /// exists, rather than replacing it. Each entry goes out separately under key 0x12, and none
    /// are written when the list is empty.
    /// </summary>
    private readonly global::System.Collections.Generic.List<proto.PbRoleNoviceWeakGuideData> _novice_weak_guides = new global::System.Collections.Generic.List<proto.PbRoleNoviceWeakGuideData>();
    [global::ProtoBuf.ProtoMember(2, Name=@"novice_weak_guides", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<proto.PbRoleNoviceWeakGuideData> novice_weak_guides
    {
      get { return _novice_weak_guides; }
    }
    
    private int _sub_id = default(int);
    /// <summary>
    /// Tag 3 follows the list, so sub_id = 2 adds the bytes 18 02 after any key-0x12 entries.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"sub_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int sub_id
    {
      get { return _sub_id; }
      set { _sub_id = value; }
    }
  
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Response carrying only Ret. When ret is null, nothing is written and the serialized body is
  /// empty.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SetNoviceGuideRsp")]
  public class SetNoviceGuideRsp : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;
    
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
  
  /// <summary>
  /// Request with one int at tag 1. A reward_id of 0 is omitted, so it decodes the same as a
  /// request with no id.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RedeemNoviceGuideRewardReq")]
  public class RedeemNoviceGuideRewardReq : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;
    
    private int _reward_id = default(int);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"reward_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int reward_id
    {
      get { return _reward_id; }
      set { _reward_id = value; }
    }
  
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Response with Ret and four ints. Unlike the other pairs here, the id that also appears in the
  /// request sits at tag 5, after the three reward amounts, instead of at tag 2.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RedeemNoviceGuideRewardRsp")]
  public class RedeemNoviceGuideRewardRsp : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;
    
    private proto.Ret _ret = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"ret", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public proto.Ret ret
    {
      get { return _ret; }
      set { _ret = value; }
    }
    
    private int _reward_gold = default(int);
    /// <summary>
    /// int with TwosComplement. A value of 500 encodes as 10 F4 03, and a negative value costs 10
    /// bytes after the key.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"reward_gold", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int reward_gold
    {
      get { return _reward_gold; }
      set { _reward_gold = value; }
    }
    
    private int _reward_exp = default(int);
    /// <summary>
    /// Tag 3, key byte 0x18. A value of 0 matches DefaultValue and is left off the wire.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"reward_exp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int reward_exp
    {
      get { return _reward_exp; }
      set { _reward_exp = value; }
    }
    
    private int _reward_rune_chip = default(int);
    /// <summary>
    /// Tag 4, key byte 0x20. For example, 150 encodes as 20 96 01.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"reward_rune_chip", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int reward_rune_chip
    {
      get { return _reward_rune_chip; }
      set { _reward_rune_chip = value; }
    }
    
    private int _reward_id = default(int);
    /// <summary>
    /// Key byte 0x28, the same number as the request's reward_id but under a different tag.
    /// </summary>
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"reward_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int reward_id
    {
      get { return _reward_id; }
      set { _reward_id = value; }
    }
  
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Request with an unsigned id at tag 1 and two signed ints at tags 2 and 3.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RuneBuyReq")]
  public class RuneBuyReq : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;
    
    private uint _rune_conf_id = default(uint);
    /// <summary>
    /// uint with TwosComplement is a plain unsigned varint. For example, 300 encodes as 08 AC 02,
    /// and the largest value, 4294967295, takes 5 bytes after the key.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"rune_conf_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint rune_conf_id
    {
      get { return _rune_conf_id; }
      set { _rune_conf_id = value; }
    }
    
    private int _rune_count = default(int);
    /// <summary>
    /// Signed here, whereas RuneSellReq declares rune_count as uint. For values from 0 to
    /// 2147483647 the varint bytes are identical, so the wire form matches for non-negative counts.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"rune_count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int rune_count
    {
      get { return _rune_count; }
      set { _rune_count = value; }
    }
    
    private int _cost_rune_chip = default(int);
    /// <summary>
    /// Sent in the request at tag 3. RuneBuyRsp has no matching field, so this value does not come
    /// back in the response.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"cost_rune_chip", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int cost_rune_chip
    {
      get { return _cost_rune_chip; }
      set { _cost_rune_chip = value; }
    }
  
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Response that repeats rune_conf_id and rune_count from the request at tags 2 and 3, one higher
  /// than in RuneBuyReq.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RuneBuyRsp")]
  public class RuneBuyRsp : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;
    
    private proto.Ret _ret = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"ret", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public proto.Ret ret
    {
      get { return _ret; }
      set { _ret = value; }
    }
    
    private uint _rune_conf_id = default(uint);
    /// <summary>
    /// Key byte 0x10. With Ret absent and a value of 5, the whole body is 10 05.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"rune_conf_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint rune_conf_id
    {
      get { return _rune_conf_id; }
      set { _rune_conf_id = value; }
    }
    
    private int _rune_count = default(int);
    /// <summary>
    /// Key byte 0x18, signed like the request's rune_count at tag 2.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"rune_count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int rune_count
    {
      get { return _rune_count; }
      set { _rune_count = value; }
    }
  
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Request with two unsigned fields and one signed field, under tags 1 to 3.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RuneSellReq")]
  public class RuneSellReq : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;
    
    private uint _rune_conf_id = default(uint);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"rune_conf_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint rune_conf_id
    {
      get { return _rune_conf_id; }
      set { _rune_conf_id = value; }
    }
    
    private uint _rune_count = default(uint);
    /// <summary>
    /// Unsigned here, unlike RuneBuyReq.rune_count. A count of 0 is not written and decodes as 0.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"rune_count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint rune_count
    {
      get { return _rune_count; }
      set { _rune_count = value; }
    }
    
    private int _gain_rune_chip = default(int);
    /// <summary>
    /// Signed int at key 0x18. For example, 64 encodes as 18 40, and 0 is omitted.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"gain_rune_chip", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int gain_rune_chip
    {
      get { return _gain_rune_chip; }
      set { _gain_rune_chip = value; }
    }
  
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Response holding only Ret. None of the request's values are repeated.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RuneSellRsp")]
  public class RuneSellRsp : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;
    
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
  
  /// <summary>
  /// Request naming a slot by unsigned index at tag 1 and a signed amount at tag 2.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RuneSlotBuyReq")]
  public class RuneSlotBuyReq : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;
    
    private uint _slot_index = default(uint);
    /// <summary>
    /// Index 0 is not written because it equals the default, so a request for slot 0 carries only
    /// the cost field.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"slot_index", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint slot_index
    {
      get { return _slot_index; }
      set { _slot_index = value; }
    }
    
    private int _cost_diamond = default(int);
    /// <summary>
    /// Key byte 0x10. For example, 100 encodes as 10 64.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"cost_diamond", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int cost_diamond
    {
      get { return _cost_diamond; }
      set { _cost_diamond = value; }
    }
  
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Response that repeats slot_index at tag 2 after Ret at tag 1.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RuneSlotBuyRsp")]
  public class RuneSlotBuyRsp : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;
    
    private proto.Ret _ret = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"ret", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public proto.Ret ret
    {
      get { return _ret; }
      set { _ret = value; }
    }
    
    private uint _slot_index = default(uint);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"slot_index", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint slot_index
    {
      get { return _slot_index; }
      set { _slot_index = value; }
    }
  
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Request that pairs an unsigned page index at tag 1 with a string at tag 2.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RunePageSetNameReq")]
  public class RunePageSetNameReq : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;
    
    private uint _page_index = default(uint);
    /// <summary>
    /// Key byte 0x08. Index 0 is omitted like any other default.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"page_index", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint page_index
    {
      get { return _page_index; }
      set { _page_index = value; }
    }
    
    /// <summary>
    /// Starts as the empty string, which is also the DefaultValue, so an empty name is not written.
    /// A non-empty name is written length-delimited in UTF-8 under key 0x12, so "ab" becomes 12 02
    /// 61 62.
    /// </summary>
    private string _page_name = "";
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"page_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string page_name
    {
      get { return _page_name; }
      set { _page_name = value; }
    }
  
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Response holding only Ret.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RunePageSetNameRsp")]
  public class RunePageSetNameRsp : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;
    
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
  
  /// <summary>
  /// Request with a single signed amount at tag 1. A value of 0 yields an empty message body.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RunePageBuyReq")]
  public class RunePageBuyReq : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;
    
    private int _cost_diamond = default(int);
    /// <summary>
    /// 20 encodes as 08 14, and -1 takes 10 bytes after the key.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"cost_diamond", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int cost_diamond
    {
      get { return _cost_diamond; }
      set { _cost_diamond = value; }
    }
  
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Response holding only Ret.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RunePageBuyRsp")]
  public class RunePageBuyRsp : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;
    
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
  
  /// <summary>
  /// Request naming one page by unsigned index at tag 1.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RunePageSelectReq")]
  public class RunePageSelectReq : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;
    
    private uint _page_index = default(uint);
    /// <summary>
    /// Selecting page 0 serializes to zero bytes, because 0 matches DefaultValue.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"page_index", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint page_index
    {
      get { return _page_index; }
      set { _page_index = value; }
    }
  
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Response that repeats page_index at tag 2 after Ret.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RunePageSelectRsp")]
  public class RunePageSelectRsp : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;
    
    private proto.Ret _ret = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"ret", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public proto.Ret ret
    {
      get { return _ret; }
      set { _ret = value; }
    }
    
    private uint _page_index = default(uint);
    /// <summary>
    /// Key byte 0x10. For example, page 1 encodes as 10 01.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"page_index", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint page_index
    {
      get { return _page_index; }
      set { _page_index = value; }
    }
  
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Request that addresses a rune slot by page and slot index and names the rune id, all as
  /// unsigned varints under tags 1 to 3.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RuneMountReq")]
  public class RuneMountReq : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;
    
    private uint _page_index = default(uint);
    /// <summary>
    /// With page_index = 0, slot_index = 2 and rune_id = 5, the body is 10 02 18 05, because the
    /// zero page index is omitted.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"page_index", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint page_index
    {
      get { return _page_index; }
      set { _page_index = value; }
    }
    
    private uint _slot_index = default(uint);
    /// <summary>
    /// Key byte 0x10, in the same tag position as slot_index in RuneUnmountReq.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"slot_index", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint slot_index
    {
      get { return _slot_index; }
      set { _slot_index = value; }
    }
    
    private uint _rune_id = default(uint);
    /// <summary>
    /// Key byte 0x18. For example, 300 encodes as 18 AC 02.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"rune_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint rune_id
    {
      get { return _rune_id; }
      set { _rune_id = value; }
    }
  
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Response that repeats all three request fields, each one tag higher (2, 3 and 4), after Ret at
  /// tag 1.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RuneMountRsp")]
  public class RuneMountRsp : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;
    
    private proto.Ret _ret = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"ret", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public proto.Ret ret
    {
      get { return _ret; }
      set { _ret = value; }
    }
    
    private uint _page_index = default(uint);
    /// <summary>
    /// Key byte 0x10, where the request used 0x08 for the same field.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"page_index", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint page_index
    {
      get { return _page_index; }
      set { _page_index = value; }
    }
    
    private uint _slot_index = default(uint);
    /// <summary>
    /// Key byte 0x18.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"slot_index", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint slot_index
    {
      get { return _slot_index; }
      set { _slot_index = value; }
    }
    
    private uint _rune_id = default(uint);
    /// <summary>
    /// Key byte 0x20. For example, rune_id = 5 encodes as 20 05.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"rune_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint rune_id
    {
      get { return _rune_id; }
      set { _rune_id = value; }
    }
  
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Request that addresses a slot by page and slot index only. Unlike RuneMountReq, it has no rune
  /// id field.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RuneUnmountReq")]
  public class RuneUnmountReq : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;
    
    private uint _page_index = default(uint);
    /// <summary>
    /// Key byte 0x08. Page 0 is not written.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"page_index", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint page_index
    {
      get { return _page_index; }
      set { _page_index = value; }
    }
    
    private uint _slot_index = default(uint);
    /// <summary>
    /// Key byte 0x10. For example, slot 3 encodes as 10 03.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"slot_index", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint slot_index
    {
      get { return _slot_index; }
      set { _slot_index = value; }
    }
  
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Response that adds a rune_id at tag 4, which the matching request does not have, after
  /// repeating the page and slot indexes at tags 2 and 3.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RuneUnmountRsp")]
  public class RuneUnmountRsp : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;
    
    private proto.Ret _ret = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"ret", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public proto.Ret ret
    {
      get { return _ret; }
      set { _ret = value; }
    }
    
    private uint _page_index = default(uint);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"page_index", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint page_index
    {
      get { return _page_index; }
      set { _page_index = value; }
    }
    
    private uint _slot_index = default(uint);
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"slot_index", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint slot_index
    {
      get { return _slot_index; }
      set { _slot_index = value; }
    }
    
    private uint _rune_id = default(uint);
    /// <summary>
    /// Key byte 0x20. A value of 0 is omitted and decodes as 0, the same as when the field is
    /// absent.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"rune_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint rune_id
    {
      get { return _rune_id; }
      set { _rune_id = value; }
    }
  
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Request naming a page by unsigned index at tag 1, with no slot or rune fields.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RuneUnmountAllReq")]
  public class RuneUnmountAllReq : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;
    
    private uint _page_index = default(uint);
    /// <summary>
    /// Page 0 gives an empty body, and page 2 gives 08 02.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"page_index", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint page_index
    {
      get { return _page_index; }
      set { _page_index = value; }
    }
  
    /// <summary>
    /// As in every class here, this lazily creates or returns the per-instance extension store
    /// through the ref field.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
