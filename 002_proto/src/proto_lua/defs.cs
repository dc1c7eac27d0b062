/*
 * Declares protobuf-net message contracts for one operation-activity configuration record and for
 * several request, push and response messages around it. Each class maps public properties to
 * numbered protobuf fields through ProtoMember attributes, so the tag numbers decide the wire
 * layout, not the property names or their order. Scalar fields fall back to zero or null and are
 * not written while they hold that default. List fields are repeated fields that are never null.
 * Every class keeps an extension object, so fields with tags it does not declare survive a
 * read-and-write round trip.
 */
namespace proto_lua {
  /// <summary>
  /// One configuration record. Its scalar fields use tags 1 to 16 and 21, and its four lists use
  /// tags 17 to 20. A new field needs a tag that is not yet used here, and changing an existing tag
  /// breaks data written with the old one.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"x_operationactivityex_conf")]
  public class x_operationactivityex_conf : global::ProtoBuf.IExtensible {
    /// <summary>
    /// Created lazily by Extensible.GetExtensionObject below to hold data for tags this class does
    /// not declare. It stays null until something asks for it with createIfMissing set to true.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// Each backing field starts at the same value its DefaultValue attribute names, and the two
    /// must stay in step. protobuf-net skips writing a non-required field whose value equals its
    /// declared default. For example, a record with id 0 carries no id on the wire and reads back
    /// as 0.
    /// </summary>
    private int _id = default(int);
    private int _feature_01 = default(int);
    private int _refresh = default(int);
    private int _panel_id = default(int);
    private int _panel_text_id = default(int);
    private int _text_id = default(int);
    private int _content_text_id = default(int);
    private int _activity_id = default(int);
    private int _days_after_registered = default(int);
    /// <summary>
    /// Both ulong fields use the same varint encoding as the int fields. For an unsigned type that
    /// is the plain value, so zero is omitted and the largest values take ten bytes.
    /// </summary>
    private ulong _activity_start_time_dt = default(ulong);
    private ulong _activity_end_time_dt = default(ulong);
    private int _daily_start_time = default(int);
    private int _daily_end_time = default(int);
    private int _rule_id = default(int);
    private int _max_progress = default(int);
    private int _event_param = default(int);
    /// <summary>
    /// These lists are readonly and created with the object, so their properties never return null.
    /// protobuf-net fills a getter-only list by adding to the existing instance, so deserializing
    /// into an object that already holds items appends to them rather than replacing them.
    /// </summary>
    private readonly global::System.Collections.Generic.List<int> _reward_item_id = new global::System.Collections.Generic.List<int>();
    private readonly global::System.Collections.Generic.List<int> _extra_reward_item_id = new global::System.Collections.Generic.List<int>();
    private readonly global::System.Collections.Generic.List<int> _reward_item_count = new global::System.Collections.Generic.List<int>();
    private readonly global::System.Collections.Generic.List<int> _extra_reward_item_count = new global::System.Collections.Generic.List<int>();
    private int _interface_id = default(int);
    /// <summary>
    /// TwosComplement writes ints as standard varints. Non-negative values take one to five bytes,
    /// while a negative value is sign-extended to 64 bits and takes ten bytes, so -1 costs ten
    /// bytes and 1 costs one.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int id {
      get { return _id; }
      set { _id = value; }
    }

    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"feature_01", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int feature_01 {
      get { return _feature_01; }
      set { _feature_01 = value; }
    }

    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"refresh", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int refresh {
      get { return _refresh; }
      set { _refresh = value; }
    }

    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"panel_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int panel_id {
      get { return _panel_id; }
      set { _panel_id = value; }
    }

    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"panel_text_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int panel_text_id {
      get { return _panel_text_id; }
      set { _panel_text_id = value; }
    }

    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"text_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int text_id {
      get { return _text_id; }
      set { _text_id = value; }
    }

    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"content_text_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int content_text_id {
      get { return _content_text_id; }
      set { _content_text_id = value; }
    }

    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"activity_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int activity_id {
      get { return _activity_id; }
      set { _activity_id = value; }
    }

    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"days_after_registered", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int days_after_registered {
      get { return _days_after_registered; }
      set { _days_after_registered = value; }
    }

    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"activity_start_time_dt", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(ulong))]
    public ulong activity_start_time_dt {
      get { return _activity_start_time_dt; }
      set { _activity_start_time_dt = value; }
    }

    [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"activity_end_time_dt", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(ulong))]
    public ulong activity_end_time_dt {
      get { return _activity_end_time_dt; }
      set { _activity_end_time_dt = value; }
    }

    [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"daily_start_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int daily_start_time {
      get { return _daily_start_time; }
      set { _daily_start_time = value; }
    }

    [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name=@"daily_end_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int daily_end_time {
      get { return _daily_end_time; }
      set { _daily_end_time = value; }
    }

    [global::ProtoBuf.ProtoMember(14, IsRequired = false, Name=@"rule_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int rule_id {
      get { return _rule_id; }
      set { _rule_id = value; }
    }

    [global::ProtoBuf.ProtoMember(15, IsRequired = false, Name=@"max_progress", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int max_progress {
      get { return _max_progress; }
      set { _max_progress = value; }
    }

    [global::ProtoBuf.ProtoMember(16, IsRequired = false, Name=@"event_param", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int event_param {
      get { return _event_param; }
      set { _event_param = value; }
    }

    /// <summary>
    /// A repeated field without IsPacked, so each element is written as its own tag and varint, and
    /// an empty list writes nothing. The class does not tie this list's length to
    /// reward_item_count, so any pairing by index is left to the code that reads them.
    /// </summary>
    [global::ProtoBuf.ProtoMember(17, Name=@"reward_item_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> reward_item_id {
      get { return _reward_item_id; }
    }

    /// <summary>
    /// Encoded the same way as reward_item_id. Nothing here links this list's length to
    /// extra_reward_item_count either.
    /// </summary>
    [global::ProtoBuf.ProtoMember(18, Name=@"extra_reward_item_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> extra_reward_item_id {
      get { return _extra_reward_item_id; }
    }

    /// <summary>
    /// Read back in wire order, so element positions match the order in which values were added
    /// before writing.
    /// </summary>
    [global::ProtoBuf.ProtoMember(19, Name=@"reward_item_count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> reward_item_count {
      get { return _reward_item_count; }
    }

    [global::ProtoBuf.ProtoMember(20, Name=@"extra_reward_item_count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> extra_reward_item_count {
      get { return _extra_reward_item_count; }
    }

    /// <summary>
    /// interface_id takes tag 21, after the list tags, even though it is declared last.
    /// protobuf-net writes members in tag order, not declaration order, so moving the property does
    /// not change the output.
    /// </summary>
    [global::ProtoBuf.ProtoMember(21, IsRequired = false, Name=@"interface_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int interface_id {
      get { return _interface_id; }
      set { _interface_id = value; }
    }
    /// <summary>
    /// An explicit interface implementation, so it is reachable only through an IExtensible
    /// reference. protobuf-net calls it to store or fetch unknown fields, passing extensionObject
    /// by ref so the helper can create it on first use.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Declares no fields, so a fresh instance serializes to an empty payload. Any fields that arrive
  /// with it are kept only in the extension object.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ClientLuaGetOperationAcitivityExConfListReq")]
  public class ClientLuaGetOperationAcitivityExConfListReq : global::ProtoBuf.IExtensible {
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Also has no fields. Anything it carries beyond an empty body is reachable in C# only through
  /// the extension object.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ClientLuaPushUpdateOperationActivityExConf")]
  public class ClientLuaPushUpdateOperationActivityExConf : global::ProtoBuf.IExtensible {
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// tab_id at tag 1 is the only field. A tab_id of 0 equals its default and is not written, so a
  /// receiver cannot tell 0 apart from an absent value.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"LuaSetOperationActivityExRedPointReq")]
  public class LuaSetOperationActivityExRedPointReq : global::ProtoBuf.IExtensible {
    private global::ProtoBuf.IExtension extensionObject;
    private int _tab_id = default(int);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"tab_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int tab_id {
      get { return _tab_id; }
      set { _tab_id = value; }
    }
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"LuaSetOperationActivityExRedPointRsp")]
  public class LuaSetOperationActivityExRedPointRsp : global::ProtoBuf.IExtensible {
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// A nested message field that starts as null. DataFormat.Default writes it as a
    /// length-delimited sub-message. While it is null, nothing is written for tag 1, so a reader
    /// that gets no tag 1 leaves ret null.
    /// </summary>
    private proto_lua.Ret _ret = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"ret", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public proto_lua.Ret ret {
      get { return _ret; }
      set { _ret = value; }
    }
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
