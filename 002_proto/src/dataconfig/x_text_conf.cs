/*
 * Holds one text entry as a protobuf-net contract: an int id under tag 1, and twelve string fields
 * under tags 2 to 13, one for each language column. The serializer fills each string by its tag
 * number. Strings equal to the empty default are skipped on write, and a missing tag reads back as
 * "". Tags this contract does not declare are kept in the extension object.
 */
namespace dataconfig {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"x_text_conf")]
  public class x_text_conf : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Set only through the GetExtensionObject helper at the end of the class, when protobuf-net
    /// needs to keep fields that have no property here.
    /// </summary>
    private ProtoBuf.IExtension extensionObject;
    private int _id = default(int);
    /// <summary>
    /// ZigZag keeps both small positive and small negative ids to one byte. For example, 63 encodes
    /// as 126, while 64 encodes as 128 and needs two bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int id
    {
      get { return _id; }
      set { _id = value; }
    }
    private string _language_CNH = "";
    /// <summary>
    /// The initializer and the DefaultValue are both "", so an empty entry is omitted when writing.
    /// A record that lacks tag 2 comes back as "" rather than null. If the two ever differ, skipped
    /// values change on a round trip.
    /// </summary>
    [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name=@"language_CNH", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string language_CNH
    {
      get { return _language_CNH; }
      set { _language_CNH = value; }
    }
    private string _language_EN = "";
    [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name=@"language_EN", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string language_EN
    {
      get { return _language_EN; }
      set { _language_EN = value; }
    }
    private string _language_TR = "";
    [global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = false, Name=@"language_TR", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string language_TR
    {
      get { return _language_TR; }
      set { _language_TR = value; }
    }
    private string _language_ES = "";
    [global::ProtoBuf.ProtoMemberAttribute(5, IsRequired = false, Name=@"language_ES", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string language_ES
    {
      get { return _language_ES; }
      set { _language_ES = value; }
    }
    private string _language_RU = "";
    [global::ProtoBuf.ProtoMemberAttribute(6, IsRequired = false, Name=@"language_RU", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string language_RU
    {
      get { return _language_RU; }
      set { _language_RU = value; }
    }
    private string _language_PT = "";
    [global::ProtoBuf.ProtoMemberAttribute(7, IsRequired = false, Name=@"language_PT", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string language_PT
    {
      get { return _language_PT; }
      set { _language_PT = value; }
    }
    private string _language_PL = "";
    /// <summary>
    /// Each language column is bound to its tag number and not to its name. Renaming a property
    /// keeps existing data readable, but swapping two tag numbers would swap their text.
    /// </summary>
    [global::ProtoBuf.ProtoMemberAttribute(8, IsRequired = false, Name=@"language_PL", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string language_PL
    {
      get { return _language_PL; }
      set { _language_PL = value; }
    }
    private string _language_KP = "";
    [global::ProtoBuf.ProtoMemberAttribute(9, IsRequired = false, Name=@"language_KP", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string language_KP
    {
      get { return _language_KP; }
      set { _language_KP = value; }
    }
    private string _language_JP = "";
    [global::ProtoBuf.ProtoMemberAttribute(10, IsRequired = false, Name=@"language_JP", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string language_JP
    {
      get { return _language_JP; }
      set { _language_JP = value; }
    }
    private string _language_IT = "";
    [global::ProtoBuf.ProtoMemberAttribute(11, IsRequired = false, Name=@"language_IT", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string language_IT
    {
      get { return _language_IT; }
      set { _language_IT = value; }
    }
    private string _language_DE = "";
    [global::ProtoBuf.ProtoMemberAttribute(12, IsRequired = false, Name=@"language_DE", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string language_DE
    {
      get { return _language_DE; }
      set { _language_DE = value; }
    }
    private string _language_FR = "";
    [global::ProtoBuf.ProtoMemberAttribute(13, IsRequired = false, Name=@"language_FR", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string language_FR
    {
      get { return _language_FR; }
      set { _language_FR = value; }
    }
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    {
      // Passes the backing field by reference, so the protobuf-net helper can create and store the
      // extension object on first use when createIfMissing is true.
      return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }

}
