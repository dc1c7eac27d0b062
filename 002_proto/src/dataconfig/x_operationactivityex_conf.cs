/*
 * Defines a protobuf-net contract for an operationactivityex configuration record. It carries the
 * same kinds of fields as x_operationactivity_conf, plus activity_id and days_after_registered,
 * and a second pair of reward lists. Tags run from 1 to 21, and the serializer fills each property
 * by its tag number. Scalars are set through setters, while the four readonly lists are filled
 * through their getters. Unknown tags go to the extension object so they can be written back out.
 */
namespace dataconfig {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"x_operationactivityex_conf")]
  public class x_operationactivityex_conf : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Stays null until protobuf-net meets a tag not declared here. It is then created through
    /// GetExtensionObject and written back on serialization.
    /// </summary>
    private ProtoBuf.IExtension extensionObject;
    private int _id = default(int);
    /// <summary>
    /// Tags 1 to 7 match x_operationactivity_conf, but later fields are shifted. For example,
    /// activity_start_time_dt is tag 10 here and tag 8 there. Data written by one of the two
    /// contracts and read by the other would therefore put values under the wrong names from tag 8
    /// onward.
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
    private int _activity_id = default(int);
    [global::ProtoBuf.ProtoMemberAttribute(8, IsRequired = false, Name=@"activity_id", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int activity_id
    {
      get { return _activity_id; }
      set { _activity_id = value; }
    }
    private int _days_after_registered = default(int);
    /// <summary>
    /// Stored as a signed int with ZigZag, so a negative value such as -3 encodes compactly as 5.
    /// The contract itself puts no range on this value.
    /// </summary>
    [global::ProtoBuf.ProtoMemberAttribute(9, IsRequired = false, Name=@"days_after_registered", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int days_after_registered
    {
      get { return _days_after_registered; }
      set { _days_after_registered = value; }
    }
    private ulong _activity_start_time_dt = default(ulong);
    /// <summary>
    /// Written as a plain varint because of TwosComplement, unlike the int fields, which use
    /// ZigZag. The field takes up to ten bytes for values near the top of the ulong range. When
    /// this value equals the default 0, it is omitted on write.
    /// </summary>
    [global::ProtoBuf.ProtoMemberAttribute(10, IsRequired = false, Name=@"activity_start_time_dt", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(ulong))]
    public ulong activity_start_time_dt
    {
      get { return _activity_start_time_dt; }
      set { _activity_start_time_dt = value; }
    }
    private ulong _activity_end_time_dt = default(ulong);
    [global::ProtoBuf.ProtoMemberAttribute(11, IsRequired = false, Name=@"activity_end_time_dt", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(ulong))]
    public ulong activity_end_time_dt
    {
      get { return _activity_end_time_dt; }
      set { _activity_end_time_dt = value; }
    }
    private int _daily_start_time = default(int);
    /// <summary>
    /// Like the other scalar fields, this is skipped on write when it is 0, because of DefaultValue
    /// and IsRequired = false. A reader that finds tag 12 missing leaves it at 0, so an absent
    /// value and an explicit 0 cannot be told apart.
    /// </summary>
    [global::ProtoBuf.ProtoMemberAttribute(12, IsRequired = false, Name=@"daily_start_time", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int daily_start_time
    {
      get { return _daily_start_time; }
      set { _daily_start_time = value; }
    }
    private int _daily_end_time = default(int);
    [global::ProtoBuf.ProtoMemberAttribute(13, IsRequired = false, Name=@"daily_end_time", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int daily_end_time
    {
      get { return _daily_end_time; }
      set { _daily_end_time = value; }
    }
    private int _rule_id = default(int);
    [global::ProtoBuf.ProtoMemberAttribute(14, IsRequired = false, Name=@"rule_id", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int rule_id
    {
      get { return _rule_id; }
      set { _rule_id = value; }
    }
    private int _max_progress = default(int);
    [global::ProtoBuf.ProtoMemberAttribute(15, IsRequired = false, Name=@"max_progress", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int max_progress
    {
      get { return _max_progress; }
      set { _max_progress = value; }
    }
    private int _event_param = default(int);
    [global::ProtoBuf.ProtoMemberAttribute(16, IsRequired = false, Name=@"event_param", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int event_param
    {
      get { return _event_param; }
      set { _event_param = value; }
    }
    /// <summary>
    /// Has no setter, so deserialization appends the read items to this same list instance. Reading
    /// into an object that already has items grows the list rather than replacing it. Since
    /// IsPacked is not set, each element goes out as its own tag-17 entry.
    /// </summary>
    private readonly global::System.Collections.Generic.List<int> _reward_item_id = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMemberAttribute(17, Name=@"reward_item_id", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    public global::System.Collections.Generic.List<int> reward_item_id
    {
      get { return _reward_item_id; }
    }

    private readonly global::System.Collections.Generic.List<int> _extra_reward_item_id = new global::System.Collections.Generic.List<int>();
    /// <summary>
    /// The tags are interleaved: reward_item_id is 17, extra_reward_item_id is 18,
    /// reward_item_count is 19, and extra_reward_item_count is 20. Each list is still read only
    /// from its own tag, whatever order the entries arrive in.
    /// </summary>
    [global::ProtoBuf.ProtoMemberAttribute(18, Name=@"extra_reward_item_id", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    public global::System.Collections.Generic.List<int> extra_reward_item_id
    {
      get { return _extra_reward_item_id; }
    }

    private readonly global::System.Collections.Generic.List<int> _reward_item_count = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMemberAttribute(19, Name=@"reward_item_count", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    public global::System.Collections.Generic.List<int> reward_item_count
    {
      get { return _reward_item_count; }
    }

    private readonly global::System.Collections.Generic.List<int> _extra_reward_item_count = new global::System.Collections.Generic.List<int>();
    /// <summary>
    /// This class does not check that the id lists and count lists have matching lengths. For
    /// example, an extra id list of 3 items with a count list of 2 is stored as is.
    /// </summary>
    [global::ProtoBuf.ProtoMemberAttribute(20, Name=@"extra_reward_item_count", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    public global::System.Collections.Generic.List<int> extra_reward_item_count
    {
      get { return _extra_reward_item_count; }
    }

    private int _interface_id = default(int);
    /// <summary>
    /// Tag 21 is the highest used in this contract. Adding a field needs a new number not yet in
    /// use, such as 22.
    /// </summary>
    [global::ProtoBuf.ProtoMemberAttribute(21, IsRequired = false, Name=@"interface_id", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int interface_id
    {
      get { return _interface_id; }
      set { _interface_id = value; }
    }
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    {
      // Hands the field to protobuf-net by reference, so the helper can create the extension
      // object when createIfMissing is true. Because the interface is implemented explicitly, the
      // method is reachable only through IExtensible.
      return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }

}
