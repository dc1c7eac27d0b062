namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"TipsInfo")]
  public partial class TipsInfo : global::ProtoBuf.IExtensible {
    public TipsInfo() {}
    
    private string _title = "";
    /// <summary>
    /// Every string field here defaults to the empty string, and an empty value is left off the
    /// wire. A decoded empty title may therefore simply have never been set.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"title", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string title {
      get { return _title; }
      set { _title = value; }
    }
    private string _link = "";
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"link", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string link {
      get { return _link; }
      set { _link = value; }
    }
    private string _image_id = "";
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"image_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string image_id {
      get { return _image_id; }
      set { _image_id = value; }
    }
    private int _activity_id = default(int);
    /// <summary>
    /// activity_id is a signed int in varint form. A negative value is sign-extended and takes ten
    /// bytes on the wire, and 0 is not written.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"activity_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int activity_id {
      get { return _activity_id; }
      set { _activity_id = value; }
    }
    private string _ui_related = "";
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"ui_related", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string ui_related {
      get { return _ui_related; }
      set { _ui_related = value; }
    }
    private int _user_level_from = default(int);
    /// <summary>
    /// Each from and to bound is a separate int with default 0. The type enforces no ordering
    /// between a from value and its to value, and a 0 on either side is never serialized.
    /// </summary>
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"user_level_from", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int user_level_from {
      get { return _user_level_from; }
      set { _user_level_from = value; }
    }
    private int _user_level_to = default(int);
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"user_level_to", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int user_level_to {
      get { return _user_level_to; }
      set { _user_level_to = value; }
    }
    private int _user_rank_from = default(int);
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"user_rank_from", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int user_rank_from {
      get { return _user_rank_from; }
      set { _user_rank_from = value; }
    }
    private int _user_rank_to = default(int);
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"user_rank_to", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int user_rank_to {
      get { return _user_rank_to; }
      set { _user_rank_to = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
