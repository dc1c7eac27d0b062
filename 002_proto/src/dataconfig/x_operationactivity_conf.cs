/*
 * Describes one operationactivity configuration record as a protobuf-net contract with tags 1 to
 * 17. The contract covers ZigZag-encoded int fields, two unsigned 64-bit fields sent as plain
 * varints, and two repeated int lists. The serializer writes scalar properties through their
 * setters. It fills the lists through their getters, since those have no setters. Tags this
 * contract does not declare are kept in the extension object and written back on output.
 */
namespace dataconfig {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"x_operationactivity_conf")]
  public class x_operationactivity_conf : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Holds unknown fields. It is assigned only through the GetExtensionObject helper at the end
    /// of the class, and stays null until such fields exist.
    /// </summary>
    private ProtoBuf.IExtension extensionObject;
    private int _id = default(int);
    /// <summary>
    /// Tag numbers 1 to 17 are each used once in this contract. A new field needs a number that is
    /// not yet taken, such as 18. Reusing or renumbering a tag would make existing data land in the
    /// wrong property.
    /// </summary>
    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int id
    {
      get { return _id; }
      set { _id = value; }
    }
    private int _feature_01 = default(int);
    [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name=@"feature_01", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int feature_01
    {
      get { return _feature_01; }
      set { _feature_01 = value; }
    }
    private int _refresh = default(int);
    [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name=@"refresh", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int refresh
    {
      get { return _refresh; }
      set { _refresh = value; }
    }
    private int _panel_id = default(int);
    [global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = false, Name=@"panel_id", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int panel_id
    {
      get { return _panel_id; }
      set { _panel_id = value; }
    }
    private int _panel_text_id = default(int);
    [global::ProtoBuf.ProtoMemberAttribute(5, IsRequired = false, Name=@"panel_text_id", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int panel_text_id
    {
      get { return _panel_text_id; }
      set { _panel_text_id = value; }
    }
    private int _text_id = default(int);
    [global::ProtoBuf.ProtoMemberAttribute(6, IsRequired = false, Name=@"text_id", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int text_id
    {
      get { return _text_id; }
      set { _text_id = value; }
    }
    private int _content_text_id = default(int);
    [global::ProtoBuf.ProtoMemberAttribute(7, IsRequired = false, Name=@"content_text_id", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int content_text_id
    {
      get { return _content_text_id; }
      set { _content_text_id = value; }
    }
    private ulong _activity_start_time_dt = default(ulong);
    /// <summary>
    /// TwosComplement writes the ulong as a plain varint, without the ZigZag step used for the int
    /// fields. A value below 128 takes one byte, while one above 2^63 takes ten bytes. Switching
    /// this field to ZigZag would change how stored values decode.
    /// </summary>
    [global::ProtoBuf.ProtoMemberAttribute(8, IsRequired = false, Name=@"activity_start_time_dt", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(ulong))]
    public ulong activity_start_time_dt
    {
      get { return _activity_start_time_dt; }
      set { _activity_start_time_dt = value; }
    }
    private ulong _activity_end_time_dt = default(ulong);
    [global::ProtoBuf.ProtoMemberAttribute(9, IsRequired = false, Name=@"activity_end_time_dt", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(ulong))]
    public ulong activity_end_time_dt
    {
      get { return _activity_end_time_dt; }
      set { _activity_end_time_dt = value; }
    }
    private int _daily_start_time = default(int);
    /// <summary>
    /// An int with ZigZag encoding, so negative values stay compact; for example, -5 encodes as 9.
    /// The contract does not check that this value is smaller than daily_end_time.
    /// </summary>
    [global::ProtoBuf.ProtoMemberAttribute(10, IsRequired = false, Name=@"daily_start_time", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int daily_start_time
    {
      get { return _daily_start_time; }
      set { _daily_start_time = value; }
    }
    private int _daily_end_time = default(int);
    [global::ProtoBuf.ProtoMemberAttribute(11, IsRequired = false, Name=@"daily_end_time", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int daily_end_time
    {
      get { return _daily_end_time; }
      set { _daily_end_time = value; }
    }
    private int _rule_id = default(int);
    [global::ProtoBuf.ProtoMemberAttribute(12, IsRequired = false, Name=@"rule_id", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int rule_id
    {
      get { return _rule_id; }
      set { _rule_id = value; }
    }
    private int _max_progress = default(int);
    [global::ProtoBuf.ProtoMemberAttribute(13, IsRequired = false, Name=@"max_progress", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int max_progress
    {
      get { return _max_progress; }
      set { _max_progress = value; }
    }
    private int _event_param = default(int);
    [global::ProtoBuf.ProtoMemberAttribute(14, IsRequired = false, Name=@"event_param", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int event_param
    {
      get { return _event_param; }
      set { _event_param = value; }
    }
    /// <summary>
    /// Readonly with no setter, so protobuf-net adds the items it reads to this existing list
    /// instead of replacing it. Deserializing into an instance that already holds items appends to
    /// them. For example, [1] followed by reading [7, 8] gives [1, 7, 8]. The attribute does not
    /// set IsPacked, so each element is written as its own tag-15 entry.
    /// </summary>
    private readonly global::System.Collections.Generic.List<int> _reward_item_id = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMemberAttribute(15, Name=@"reward_item_id", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    public global::System.Collections.Generic.List<int> reward_item_id
    {
      get { return _reward_item_id; }
    }

    private readonly global::System.Collections.Generic.List<int> _reward_item_count = new global::System.Collections.Generic.List<int>();
    /// <summary>
    /// Kept as a list separate from reward_item_id under its own tag. This class does not check
    /// that the two lists have equal lengths, so code that pairs them by index must handle a
    /// mismatch.
    /// </summary>
    [global::ProtoBuf.ProtoMemberAttribute(16, Name=@"reward_item_count", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    public global::System.Collections.Generic.List<int> reward_item_count
    {
      get { return _reward_item_count; }
    }

    private int _interface_id = default(int);
    /// <summary>
    /// Tag 17 follows the two list tags. The order in which properties appear in the class does not
    /// matter to protobuf-net; only the tag number ties this property to its data.
    /// </summary>
    [global::ProtoBuf.ProtoMemberAttribute(17, IsRequired = false, Name=@"interface_id", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int interface_id
    {
      get { return _interface_id; }
      set { _interface_id = value; }
    }
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    {
      // Passes the backing field by reference, so the protobuf-net helper can create and store the
      // extension object on first use when createIfMissing is true.
      return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }

}
