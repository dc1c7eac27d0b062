/*
 * Defines a protobuf-net contract for one mysterybox configuration record. It is a flat set of
 * integer fields and two string fields, keyed by protobuf tags 1 to 16. Data flows in two
 * directions: a protobuf-net serializer fills the properties when reading, and reads them back
 * when writing. The class adds no logic of its own beyond property access. Any fields in the
 * incoming data that match no tag here are kept in the extension object, so they are not lost if
 * the record is written out again.
 */
namespace dataconfig {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"x_mysterybox_conf")]
  public class x_mysterybox_conf : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Created lazily by the GetExtensionObject call at the end of the class. It stays null until
    /// protobuf-net needs to store fields whose tag numbers this contract does not declare. Those
    /// fields are then written back on serialization, so data from a newer schema survives a
    /// read-and-write cycle through this class.
    /// </summary>
    private ProtoBuf.IExtension extensionObject;
    private int _id = default(int);
    /// <summary>
    /// ZigZag maps signed values to small unsigned varints, so 0, -1, 1 and -2 encode as 0, 1, 2
    /// and 3. A negative id therefore costs one byte instead of the ten bytes a plain varint would
    /// use. The tag number 1 and this format are what identify the field on the wire. Changing
    /// either breaks reading data that was already written. A plain varint 2 read as ZigZag decodes
    /// as 1.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int id
    {
      get { return _id; }
      set { _id = value; }
    }
    private int _item_pro = default(int);
    /// <summary>
    /// The DefaultValue of 0, together with IsRequired = false, lets protobuf-net skip this field
    /// when writing a 0. A reader that finds the field absent leaves the backing field at its
    /// initializer, which is also 0. The initializer and the attribute must therefore agree; if
    /// they differ, a skipped value would come back changed.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"item_pro", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int item_pro
    {
      get { return _item_pro; }
      set { _item_pro = value; }
    }
    private int _pro_can_modify = default(int);
    [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name=@"pro_can_modify", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int pro_can_modify
    {
      get { return _pro_can_modify; }
      set { _pro_can_modify = value; }
    }
    private int _if_can_broadcast = default(int);
    [global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = false, Name=@"if_can_broadcast", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int if_can_broadcast
    {
      get { return _if_can_broadcast; }
      set { _if_can_broadcast = value; }
    }
    private int _if_can_remove = default(int);
    [global::ProtoBuf.ProtoMemberAttribute(5, IsRequired = false, Name=@"if_can_remove", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int if_can_remove
    {
      get { return _if_can_remove; }
      set { _if_can_remove = value; }
    }
    private int _item_id1 = default(int);
    [global::ProtoBuf.ProtoMemberAttribute(6, IsRequired = false, Name=@"item_id1", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int item_id1
    {
      get { return _item_id1; }
      set { _item_id1 = value; }
    }
    private int _item_count1 = default(int);
    [global::ProtoBuf.ProtoMemberAttribute(7, IsRequired = false, Name=@"item_count1", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int item_count1
    {
      get { return _item_count1; }
      set { _item_count1 = value; }
    }
    private int _item_pro1 = default(int);
    [global::ProtoBuf.ProtoMemberAttribute(8, IsRequired = false, Name=@"item_pro1", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int item_pro1
    {
      get { return _item_pro1; }
      set { _item_pro1 = value; }
    }
    private int _item_id2 = default(int);
    [global::ProtoBuf.ProtoMemberAttribute(9, IsRequired = false, Name=@"item_id2", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int item_id2
    {
      get { return _item_id2; }
      set { _item_id2 = value; }
    }
    private int _item_count2 = default(int);
    [global::ProtoBuf.ProtoMemberAttribute(10, IsRequired = false, Name=@"item_count2", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int item_count2
    {
      get { return _item_count2; }
      set { _item_count2 = value; }
    }
    private int _item_pro2 = default(int);
    [global::ProtoBuf.ProtoMemberAttribute(11, IsRequired = false, Name=@"item_pro2", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int item_pro2
    {
      get { return _item_pro2; }
      set { _item_pro2 = value; }
    }
    /// <summary>
    /// Starts as an empty string rather than null, matching the DefaultValue below. An empty icon
    /// is then not written, and a record without tag 12 reads back as "".
    /// </summary>
    private string _special_icon = "";
    [global::ProtoBuf.ProtoMemberAttribute(12, IsRequired = false, Name=@"special_icon", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string special_icon
    {
      get { return _special_icon; }
      set { _special_icon = value; }
    }
    private string _special_effects = "";
    [global::ProtoBuf.ProtoMemberAttribute(13, IsRequired = false, Name=@"special_effects", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string special_effects
    {
      get { return _special_effects; }
      set { _special_effects = value; }
    }
    private int _background = default(int);
    [global::ProtoBuf.ProtoMemberAttribute(14, IsRequired = false, Name=@"background", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int background
    {
      get { return _background; }
      set { _background = value; }
    }
    private int _group_id = default(int);
    [global::ProtoBuf.ProtoMemberAttribute(15, IsRequired = false, Name=@"group_id", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int group_id
    {
      get { return _group_id; }
      set { _group_id = value; }
    }
    private int _description = default(int);
    /// <summary>
    /// Despite its name, this field holds an int encoded with ZigZag, not text. Any lookup from it
    /// to displayable content has to happen outside this class.
    /// </summary>
    [global::ProtoBuf.ProtoMemberAttribute(16, IsRequired = false, Name=@"description", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int description
    {
      get { return _description; }
      set { _description = value; }
    }
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    {
      // Delegates to protobuf-net, passing the field by reference so the helper can assign a new
      // extension object when createIfMissing is true. Because the interface is implemented
      // explicitly, the method is reachable only through an IExtensible reference.
      return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }

}
