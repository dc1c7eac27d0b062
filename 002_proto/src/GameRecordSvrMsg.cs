/*
 * Protobuf-net message contracts for two groups of messages: a recorded game, made of a header,
 * shared data and per-frame raw action payloads, and request/response pairs that carry role data,
 * items, a script string, a reset code or a time offset. The classes only hold data. The
 * ProtoContract and ProtoMember attributes drive serialization, and their numeric tags and
 * declared names fix the wire format. GameRecord nests one GameRecordGameInfo and a list of
 * GameRecordFrame, and GameRecrodFramePkg groups the same frame type together with an end_frame
 * value. Each class implements IExtensible, so fields with tags it does not declare are kept per
 * instance and written back when the object is serialized again.
 */
namespace proto {
  /// <summary>
  /// Header of a recorded game, carried as field 1 of GameRecord. The Name in ProtoContract is the
  /// message name on the wire, so renaming the C# class does not change the contract, but changing
  /// this string does.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GameRecordGameInfo")]
  public class GameRecordGameInfo : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Every scalar here starts at its type's default. DefaultValue(default(...)) on the member
    /// tells protobuf-net to skip writing a field whose value equals that default, so a zero is
    /// never sent and reads back as zero.
    /// </summary>
    private ulong _game_universal_id = default(ulong);
    /// <summary>
    /// Tag 1 is the field's identity on the wire. TwosComplement writes the ulong as a plain
    /// varint, so small values take few bytes and values near the top of the range take ten.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"game_universal_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(ulong))]
    public ulong game_universal_id
    {
      get { return _game_universal_id; }
      set { _game_universal_id = value; }
    }

    /// <summary>
    /// Uses tag 2 with the same optional, default-skipping rules as the other scalar fields.
    /// Changing a tag number breaks reading of data written under the old one.
    /// </summary>
    private uint _gamesvr_bus_id = default(uint);
    [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name=@"gamesvr_bus_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(uint))]
    public uint gamesvr_bus_id
    {
      get { return _gamesvr_bus_id; }
      set { _gamesvr_bus_id = value; }
    }

    /// <summary>
    /// Stored as an unsigned varint. The code gives no meaning to its values.
    /// </summary>
    private uint _game_mode = default(uint);
    [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name=@"game_mode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(uint))]
    public uint game_mode
    {
      get { return _game_mode; }
      set { _game_mode = value; }
    }

    /// <summary>
    /// Stored as a 32-bit unsigned varint under tag 4, so any value above uint.MaxValue cannot be
    /// represented.
    /// </summary>
    private uint _game_create_time = default(uint);
    [global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = false, Name=@"game_create_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(uint))]
    public uint game_create_time
    {
      get { return _game_create_time; }
      set { _game_create_time = value; }
    }

    /// <summary>
    /// An optional varint under tag 5. A value of 0 is never written, and a missing field reads
    /// back as 0.
    /// </summary>
    private uint _secret_num = default(uint);
    [global::ProtoBuf.ProtoMemberAttribute(5, IsRequired = false, Name=@"secret_num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(uint))]
    public uint secret_num
    {
      get { return _secret_num; }
      set { _secret_num = value; }
    }

    /// <summary>
    /// Serialized like the other scalars. Its value is not checked anywhere in this file.
    /// </summary>
    private uint _version = default(uint);
    [global::ProtoBuf.ProtoMemberAttribute(6, IsRequired = false, Name=@"version", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(uint))]
    public uint version
    {
      get { return _version; }
      set { _version = value; }
    }

    /// <summary>
    /// Carried as a number under tag 7. Nothing in these classes ties it to the length of
    /// GameRecord.frame_list, so the two can differ.
    /// </summary>
    private uint _frame_count = default(uint);
    [global::ProtoBuf.ProtoMemberAttribute(7, IsRequired = false, Name=@"frame_count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(uint))]
    public uint frame_count
    {
      get { return _frame_count; }
      set { _frame_count = value; }
    }

    /// <summary>
    /// The list is readonly and exposed through a getter only. Callers fill it with Add, and
    /// protobuf-net appends decoded entries to the existing instance instead of replacing it.
    /// Deserializing into an object that already holds roles therefore adds to them. An empty list
    /// writes nothing.
    /// </summary>
    private readonly global::System.Collections.Generic.List<GameRecordRole> _role_list = new global::System.Collections.Generic.List<GameRecordRole>();
    [global::ProtoBuf.ProtoMember(10, Name=@"role_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<GameRecordRole> role_list
    {
      get { return _role_list; }
    }

    /// <summary>
    /// Tags need not be contiguous. This one is 20, after role_list at 10, and only the numbers
    /// matter for compatibility.
    /// </summary>
    private uint _game_duration = default(uint);
    [global::ProtoBuf.ProtoMemberAttribute(20, IsRequired = false, Name=@"game_duration", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(uint))]
    public uint game_duration
    {
      get { return _game_duration; }
      set { _game_duration = value; }
    }

    /// <summary>
    /// A repeated ulong without packing. Each entry is written as its own tag-30 varint, in list
    /// order, and is read back in the same order.
    /// </summary>
    private readonly global::System.Collections.Generic.List<ulong> _checksum_list = new global::System.Collections.Generic.List<ulong>();
    [global::ProtoBuf.ProtoMember(30, Name=@"checksum_list", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<ulong> checksum_list
    {
      get { return _checksum_list; }
    }

    /// <summary>
    /// Holds unknown fields read from the wire. It stays null until GetExtensionObject is called
    /// with createIfMissing set to true.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// Explicit IExtensible implementation. It hands the field by ref to protobuf-net's Extensible
    /// helper, which creates the storage on demand and keeps it in this instance.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// One recorded frame: an id plus the raw payloads recorded for it. Both GameRecord and
  /// GameRecrodFramePkg use it.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContractAttribute(Name = @"GameRecordFrame")]
  public class GameRecordFrame : global::ProtoBuf.IExtensible {
    private uint _frame_id = default(uint);
    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name=@"frame_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(uint))]
    public uint frame_id {
      get {return _frame_id;}
      set {_frame_id = value;}
    }

    /// <summary>
    /// Each entry is an opaque byte array, written as a length-delimited field under tag 2. This
    /// class does not parse the bytes, and an empty array is still written as a zero-length entry.
    /// </summary>
    private readonly global::System.Collections.Generic.List<byte[]> _action_list = new global::System.Collections.Generic.List<byte[]>();
    [global::ProtoBuf.ProtoMemberAttribute(2, Name=@"action_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<byte[]> action_list {
      get {return _action_list;}
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Groups frames with an end_frame value. The contract Name string is the wire identity and must
  /// stay exactly as spelled to match the other side.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContractAttribute(Name = @"GameRecrodFramePkg")]
  public class GameRecrodFramePkg : global::ProtoBuf.IExtensible {
    /// <summary>
    /// Optional under tag 1. A value of 0 is not written, so a receiver cannot tell an explicit 0
    /// from an absent field.
    /// </summary>
    private uint _end_frame = default(uint);
    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name=@"end_frame", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(uint))]
    public uint end_frame {
      get {return _end_frame;}
      set {_end_frame = value;}
    }

    /// <summary>
    /// Same readonly, append-on-read list pattern as in GameRecord. Frame order on the wire follows
    /// list order.
    /// </summary>
    private readonly global::System.Collections.Generic.List<GameRecordFrame> _frame_list = new global::System.Collections.Generic.List<GameRecordFrame>();
    [global::ProtoBuf.ProtoMemberAttribute(2, Name=@"frame_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<GameRecordFrame> frame_list {
      get {return _frame_list;}
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Top-level record: the header in field 1, shared data in field 2 and every frame in field 3.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContractAttribute(Name = @"GameRecord")]
  public class GameRecord : global::ProtoBuf.IExtensible {
    /// <summary>
    /// A nested message that defaults to null. With DefaultValue(null), a null header is simply
    /// left out of the output, and reading a record without field 1 leaves it null, so readers must
    /// check for null.
    /// </summary>
    private GameRecordGameInfo _game_info = null;
    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name=@"game_info", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(null)]
    public GameRecordGameInfo game_info {
      get {return _game_info;}
      set {_game_info = value;}
    }

    /// <summary>
    /// Optional nested message under tag 2, null when absent, with the same null rule as game_info.
    /// </summary>
    private ConsistentData _consistent_data = null;
    [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name=@"consistent_data", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(null)]
    public ConsistentData consistent_data {
      get {return _consistent_data;}
      set {_consistent_data = value;}
    }

    /// <summary>
    /// Frames are appended in wire order when read. The list is never null, but it may be empty.
    /// </summary>
    private readonly global::System.Collections.Generic.List<GameRecordFrame> _frame_list = new global::System.Collections.Generic.List<GameRecordFrame>();
    [global::ProtoBuf.ProtoMemberAttribute(3, Name=@"frame_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<GameRecordFrame> frame_list {
      get {return _frame_list;}
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  // GM命令, 用于修改玩家数据
  [global::System.Serializable, global::ProtoBuf.ProtoContractAttribute(Name = @"GMSetRoleReq")]
  public class GMSetRoleReq : global::ProtoBuf.IExtensible {
    /// <summary>
    /// The role payload is optional. A request without field 1 deserializes with role_info left
    /// null.
    /// </summary>
    private PbRoleInfo _role_info = null;
    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name=@"role_info", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(null)]
    public PbRoleInfo role_info {
      get {return _role_info;}
      set {_role_info = value;}
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Reply to GMSetRoleReq.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContractAttribute(Name = @"GMSetRoleRsp")]
  public class GMSetRoleRsp : global::ProtoBuf.IExtensible {
    /// <summary>
    /// Unlike the ret in ResetRoleRsp and GmSetRoleTimeOffsetRsp, this one is marked IsRequired =
    /// true and has no DefaultValue, so the contract treats it as a mandatory field rather than an
    /// optional one.
    /// </summary>
    private Ret _ret;
    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name=@"ret", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public Ret ret {
      get {return _ret;}
      set {_ret = value;}
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Carries a single item. GMAddMultiItemReq is the list form.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContractAttribute(Name = @"GMAddItemReq")]
  public class GMAddItemReq : global::ProtoBuf.IExtensible {
    /// <summary>
    /// Optional under tag 1 and null when the field is missing from the message.
    /// </summary>
    private PbItem _item = null;
    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name=@"item", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(null)]
    public PbItem item {
      get {return _item;}
      set {_item = value;}
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContractAttribute(Name = @"GMAddItemRsp")]
  public class GMAddItemRsp : global::ProtoBuf.IExtensible {
    private Ret _ret;
    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name=@"ret", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public Ret ret {
      get {return _ret;}
      set {_ret = value;}
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Carries several items in one message. Each PbItem is written as its own tag-1 entry.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContractAttribute(Name = @"GMAddMultiItemReq")]
  public class GMAddMultiItemReq : global::ProtoBuf.IExtensible {
    /// <summary>
    /// The list is readonly. Items are added to it and cannot be replaced as a whole, and an empty
    /// list produces a message with no fields.
    /// </summary>
    private readonly global::System.Collections.Generic.List<PbItem> _item_list = new global::System.Collections.Generic.List<PbItem>();
    [global::ProtoBuf.ProtoMemberAttribute(1, Name=@"item_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PbItem> item_list {
      get {return _item_list;}
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContractAttribute(Name = @"GMAddMultiItemRsp")]
  public class GMAddMultiItemRsp : global::ProtoBuf.IExtensible {
    private Ret _ret;
    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name=@"ret", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public Ret ret {
      get {return _ret;}
      set {_ret = value;}
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Carries a single script string.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContractAttribute(Name = @"GMDoluaReq")]
  public class GMDoluaReq : global::ProtoBuf.IExtensible {
    /// <summary>
    /// Starts as the empty string rather than null. DefaultValue("") means an empty string is not
    /// written, so an absent field and an empty one read back the same.
    /// </summary>
    private string _lua_str = "";
    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name=@"lua_str", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue("")]
    public string lua_str {
      get {return _lua_str;}
      set {_lua_str = value;}
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContractAttribute(Name = @"GMDoluaRsp")]
  public class GMDoluaRsp : global::ProtoBuf.IExtensible {
    private Ret _ret;
    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name=@"ret", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public Ret ret {
      get {return _ret;}
      set {_ret = value;}
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Request carrying only a numeric code.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContractAttribute(Name = @"ResetRoleReq")]
  public class ResetRoleReq : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// An optional varint under tag 1. A code of 0 is never sent, so 0 and absent look the same to
    /// the receiver.
    /// </summary>
    private uint _security_code = default(uint);
    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name=@"security_code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(uint))]
    public uint security_code
    {
      get { return _security_code; }
      set { _security_code = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Reply to ResetRoleReq.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContractAttribute(Name = @"ResetRoleRsp")]
  public class ResetRoleRsp : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Optional here, with a default of null, so a reply with no ret field deserializes with ret
    /// set to null.
    /// </summary>
    private Ret _ret = null;
    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name=@"ret", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(null)]
    public Ret ret
    {
      get { return _ret; }
      set { _ret = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Carries a signed offset.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContractAttribute(Name = @"GmSetRoleTimeOffsetReq")]
  public class GmSetRoleTimeOffsetReq : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// A signed int with TwosComplement rather than ZigZag encoding. Positive offsets are short
    /// varints, but a negative value such as -1 is sign-extended and always takes ten bytes on the
    /// wire.
    /// </summary>
    private int _time_offset = default(int);
    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name=@"time_offset", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(int))]
    public int time_offset
    {
      get { return _time_offset; }
      set { _time_offset = value; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Reply to GmSetRoleTimeOffsetReq, with the same optional ret as ResetRoleRsp.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContractAttribute(Name = @"GmSetRoleTimeOffsetRsp")]
  public class GmSetRoleTimeOffsetRsp : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Null when the reply carries no field 1. Callers must check it before reading any result.
    /// </summary>
    private Ret _ret = null;
    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name=@"ret", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(null)]
    public Ret ret
    {
      get { return _ret; }
      set { _ret = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
