/*
 * Defines five protobuf-net message classes, each wrapping one repeated field (tag 1, "items") of
 * a single config record type, so a whole table of records is serialized or read as one message.
 * Every list is created with its object and exposed only through a getter, so protobuf-net adds
 * decoded records to that existing list. Each class also keeps an extension object in which
 * protobuf-net stores fields it does not recognise.
 */
namespace dataconfig
{
  [System.Serializable, ProtoBuf.ProtoContract(Name=@"x_mysteryboxprice_conf_array")]
  public class x_mysteryboxprice_conf_array : ProtoBuf.IExtensible
  {
    /// <summary>
    /// Null until ProtoBuf.Extensible creates it, either for unknown fields met while reading or
    /// when createIfMissing is true.
    /// </summary>
    private ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// Readonly and initialised here, so items is never null; an empty table writes no tag-1
    /// entries and reads back as an empty list.
    /// </summary>
    private readonly System.Collections.Generic.List<x_mysteryboxprice_conf> _items = new System.Collections.Generic.List<x_mysteryboxprice_conf>();
    
    /// <summary>
    /// The public parameterless constructor is what protobuf-net uses to create the object before
    /// filling its fields.
    /// </summary>
    public x_mysteryboxprice_conf_array() {}
  
    /// <summary>
    /// Field number 1 is what goes on the wire; changing it makes existing data unreadable, whereas
    /// Name only affects the schema name.
    /// </summary>
    [ProtoBuf.ProtoMember(1, Name=@"items", DataFormat = ProtoBuf.DataFormat.Default)]
    public System.Collections.Generic.List<x_mysteryboxprice_conf> items
    {
      get { return _items; }
    }
  
    /// <summary>
    /// Implemented explicitly, so it is reachable only through IExtensible; the field is passed by
    /// ref so the helper can store a newly created extension in it.
    /// </summary>
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  
  }

  /// <summary>
  /// Same shape as x_mysteryboxprice_conf_array, holding x_mysterybox_conf records.
  /// </summary>
  [System.Serializable, ProtoBuf.ProtoContract(Name=@"x_mysterybox_conf_array")]
  public class x_mysterybox_conf_array : ProtoBuf.IExtensible
  {
    private ProtoBuf.IExtension extensionObject;
    private readonly System.Collections.Generic.List<x_mysterybox_conf> _items = new System.Collections.Generic.List<x_mysterybox_conf>();
    
    public x_mysterybox_conf_array() {}
  
    [ProtoBuf.ProtoMember(1, Name=@"items", DataFormat = ProtoBuf.DataFormat.Default)]
    public System.Collections.Generic.List<x_mysterybox_conf> items
    {
      get { return _items; }
    }
  
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  
  }

  /// <summary>
  /// Same shape, holding x_operationactivityex_conf records under tag 1.
  /// </summary>
  [System.Serializable, ProtoBuf.ProtoContract(Name=@"x_operationactivityex_conf_array")]
  public class x_operationactivityex_conf_array : ProtoBuf.IExtensible
  {
    private ProtoBuf.IExtension extensionObject;
    private readonly System.Collections.Generic.List<x_operationactivityex_conf> _items = new System.Collections.Generic.List<x_operationactivityex_conf>();
    
    public x_operationactivityex_conf_array() {}
  
    [ProtoBuf.ProtoMember(1, Name=@"items", DataFormat = ProtoBuf.DataFormat.Default)]
    public System.Collections.Generic.List<x_operationactivityex_conf> items
    {
      get { return _items; }
    }
  
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  
  }

  /// <summary>
  /// Same shape, holding x_operationactivity_conf records under tag 1.
  /// </summary>
  [System.Serializable, ProtoBuf.ProtoContract(Name=@"x_operationactivity_conf_array")]
  public class x_operationactivity_conf_array : ProtoBuf.IExtensible
  {
    private ProtoBuf.IExtension extensionObject;
    private readonly System.Collections.Generic.List<x_operationactivity_conf> _items = new System.Collections.Generic.List<x_operationactivity_conf>();
    
    public x_operationactivity_conf_array() {}
  
    [ProtoBuf.ProtoMember(1, Name=@"items", DataFormat = ProtoBuf.DataFormat.Default)]
    public System.Collections.Generic.List<x_operationactivity_conf> items
    {
      get { return _items; }
    }
  
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  
  }

  /// <summary>
  /// Same shape, holding x_text_conf records under tag 1.
  /// </summary>
  [System.Serializable, ProtoBuf.ProtoContract(Name=@"x_text_conf_array")]
  public class x_text_conf_array : ProtoBuf.IExtensible
  {
    private ProtoBuf.IExtension extensionObject;
    private readonly System.Collections.Generic.List<x_text_conf> _items = new System.Collections.Generic.List<x_text_conf>();
    
    public x_text_conf_array() {}
  
    [ProtoBuf.ProtoMember(1, Name=@"items", DataFormat = ProtoBuf.DataFormat.Default)]
    public System.Collections.Generic.List<x_text_conf> items
    {
      get { return _items; }
    }
  
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  
  }

}
