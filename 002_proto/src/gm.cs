/*
 * Defines protobuf-net message contracts that pair requests with responses. Each class is a plain
 * data holder, and the ProtoContract name and ProtoMember field numbers fix its wire format. A
 * sender fills an object and protobuf-net encodes it by field number; a receiver gets the same
 * class back filled from the bytes. Every response class carries a proto.Ret in field 1, and some
 * add result data such as query rows, old and new names, or lists of configuration items. Every
 * class also keeps an extension object, so fields it does not declare survive a decode followed by
 * a re-encode.
 */
using PT = global::ProtoBuf;

namespace proto 
{
    /// <summary>
    /// Request with no declared members, so its encoded payload is empty unless extension data was
    /// stored in it.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="GMAddRuneAllReq")]
    public class GMAddRuneAllReq : PT::IExtensible
    {
      /// <summary>
      /// Starts null and is filled only when the serializer meets field numbers this class does not
      /// declare. It holds those unknown fields so that re-serializing the object writes them back
      /// unchanged.
      /// </summary>
      private PT::IExtension extensionObject;
      /// <summary>
      /// protobuf-net creates instances through this parameterless constructor before it fills
      /// members during deserialization.
      /// </summary>
      public GMAddRuneAllReq() {}
      /// <summary>
      /// Explicit IExtensible implementation that hands the field by ref to
      /// Extensible.GetExtensionObject. That helper can create and assign the store when
      /// createIfMissing is true; with false nothing is created. Every class in this file repeats
      /// this same pattern.
      /// </summary>
      PT::IExtension PT::IExtensible.GetExtensionObject(bool createIfMissing)
        { return PT::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
  
    /// <summary>
    /// Response whose only content is the status object in field 1.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="GMAddRuneAllRsp")]
    public class GMAddRuneAllRsp : PT::IExtensible
    {
        private PT::IExtension extensionObject;
      public GMAddRuneAllRsp() {}
      /// <summary>
      /// Starts null, matching DefaultValue(null). Because the member is not required, a null
      /// status is left out of the output, and decoding a message without field 1 leaves it null.
      /// </summary>
      private proto.Ret _ret = null;
      /// <summary>
      /// Field number 1 is what goes on the wire, not the property name, so changing it breaks
      /// decoding between peers built from different numbers.
      /// </summary>
      [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name="ret", DataFormat = global::ProtoBuf.DataFormat.Default)]
      [global::System.ComponentModel.DefaultValue(null)]
      public proto.Ret ret
      {
        get { return _ret; }
        set { _ret = value; }
      }
      PT::IExtension PT::IExtensible.GetExtensionObject(bool createIfMissing)
        { return PT::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

  
    /// <summary>
    /// Request carrying one text statement in field 1.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="GMExecuteSqlReq")]
    public class GMExecuteSqlReq : PT::IExtensible
    {
        private PT::IExtension extensionObject;
      public GMExecuteSqlReq() {}
      /// <summary>
      /// Starts as "", the same value as its DefaultValue, so protobuf-net skips writing it when
      /// unchanged, and a message without field 1 decodes back to "".
      /// </summary>
      private string _sql = "";
      [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name="sql", DataFormat = global::ProtoBuf.DataFormat.Default)]
      [global::System.ComponentModel.DefaultValue("")]
      public string sql
      {
        get { return _sql; }
        set { _sql = value; }
      }
      PT::IExtension PT::IExtensible.GetExtensionObject(bool createIfMissing)
        { return PT::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

  
    /// <summary>
    /// Response holding tabular output: column names in field_name, one LineContent per row in
    /// results, two integer counts, and a mysql_ret code with its mysql_msg text. Field numbers
    /// here are 1 to 4, 8, 10 and 11, so any new member needs a number not already used in this
    /// class.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="GMExecuteSqlRsp")]
    public class GMExecuteSqlRsp : PT::IExtensible
    {
        private PT::IExtension extensionObject;
      public GMExecuteSqlRsp() {}
      private proto.Ret _ret = null;
      [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name="ret", DataFormat = global::ProtoBuf.DataFormat.Default)]
      [global::System.ComponentModel.DefaultValue(null)]
      public proto.Ret ret
      {
        get { return _ret; }
        set { _ret = value; }
      }
      /// <summary>
      /// TwosComplement encodes the int as a plain varint, so 3 takes one byte and any negative
      /// value takes ten. Zero equals the DefaultValue and is not written.
      /// </summary>
      private int _field_count = default(int);
      [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name="field_count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      [global::System.ComponentModel.DefaultValue(default(int))]
      public int field_count
      {
        get { return _field_count; }
        set { _field_count = value; }
      }
      /// <summary>
      /// Set separately from results: nothing in this class keeps row_count equal to results.Count,
      /// so a reader must decide which one to trust.
      /// </summary>
      private int _row_count = default(int);
      [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name="row_count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      [global::System.ComponentModel.DefaultValue(default(int))]
      public int row_count
      {
        get { return _row_count; }
        set { _row_count = value; }
      }
      /// <summary>
      /// Read-only reference with no setter, so callers add names to this same list. protobuf-net
      /// appends decoded entries to it, and an empty list writes nothing and still decodes as an
      /// empty list, never null.
      /// </summary>
      private readonly global::System.Collections.Generic.List<string> _field_name = new global::System.Collections.Generic.List<string>();
      [global::ProtoBuf.ProtoMember(4, Name=@"field_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
      public global::System.Collections.Generic.List<string> field_name
      {
        get { return _field_name; }
      }

      /// <summary>
      /// Each element is one LineContent message. Decoding into an object that already holds rows
      /// appends the new rows after the old ones rather than replacing them.
      /// </summary>
      private readonly global::System.Collections.Generic.List<global::proto.GMExecuteSqlRsp.LineContent> _results = new global::System.Collections.Generic.List<global::proto.GMExecuteSqlRsp.LineContent>();
      [global::ProtoBuf.ProtoMember(8, Name=@"results", DataFormat = global::ProtoBuf.DataFormat.Default)]
      public global::System.Collections.Generic.List<global::proto.GMExecuteSqlRsp.LineContent> results
      {
        get { return _results; }
      }
  
      /// <summary>
      /// Same varint encoding as the counts above: 0 is omitted, and a negative code costs ten
      /// bytes on the wire.
      /// </summary>
      private int _mysql_ret = default(int);
      [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name="mysql_ret", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      [global::System.ComponentModel.DefaultValue(default(int))]
      public int mysql_ret
      {
        get { return _mysql_ret; }
        set { _mysql_ret = value; }
      }
      /// <summary>
      /// Starts as "" like its DefaultValue, so an unset message text is not sent and decodes back
      /// to "".
      /// </summary>
      private string _mysql_msg = "";
      [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name="mysql_msg", DataFormat = global::ProtoBuf.DataFormat.Default)]
      [global::System.ComponentModel.DefaultValue("")]
      public string mysql_msg
      {
        get { return _mysql_msg; }
        set { _mysql_msg = value; }
      }
      PT::IExtension PT::IExtensible.GetExtensionObject(bool createIfMissing)
        { return PT::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        
        /// <summary>
        /// One row of the result as a list of strings. Nothing here checks that a row has as many
        /// entries as field_name or field_count, so rows of different lengths encode without error.
        /// </summary>
        [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="LineContent")]
        public class LineContent : PT::IExtensible
        {
            private PT::IExtension extensionObject;
            public LineContent() {}
          
            /// <summary>
            /// Repeated field 1 of the nested message. Entries keep their list order on the wire,
            /// so position 0 decodes as position 0.
            /// </summary>
            private readonly global::System.Collections.Generic.List<string> _fields = new global::System.Collections.Generic.List<string>();
            [global::ProtoBuf.ProtoMember(1, Name=@"fields", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public global::System.Collections.Generic.List<string> fields
            {
                get { return _fields; }
            }
              PT::IExtension PT::IExtensible.GetExtensionObject(bool createIfMissing)
                { return PT::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        }
    }

  
    /// <summary>
    /// Request with no declared members; sending it carries only its type, not any parameters.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="GMStopServiceReq")]
    public class GMStopServiceReq : PT::IExtensible
    {
        private PT::IExtension extensionObject;
      public GMStopServiceReq() {}
      PT::IExtension PT::IExtensible.GetExtensionObject(bool createIfMissing)
        { return PT::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
  
    /// <summary>
    /// Response carrying only the status in field 1, omitted when null.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="GMStopServiceRsp")]
    public class GMStopServiceRsp : PT::IExtensible
    {
        private PT::IExtension extensionObject;
      public GMStopServiceRsp() {}
      private proto.Ret _ret = null;
      [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name="ret", DataFormat = global::ProtoBuf.DataFormat.Default)]
      [global::System.ComponentModel.DefaultValue(null)]
      public proto.Ret ret
      {
        get { return _ret; }
        set { _ret = value; }
      }
      PT::IExtension PT::IExtensible.GetExtensionObject(bool createIfMissing)
        { return PT::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
  
    /// <summary>
    /// Request carrying one string in field 1, left off the wire while it equals "".
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="GMUserRenameReq")]
    public class GMUserRenameReq : PT::IExtensible
    {
        private PT::IExtension extensionObject;
      public GMUserRenameReq() {}
      private string _name = "";
      [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name="name", DataFormat = global::ProtoBuf.DataFormat.Default)]
      [global::System.ComponentModel.DefaultValue("")]
      public string name
      {
        get { return _name; }
        set { _name = value; }
      }
      PT::IExtension PT::IExtensible.GetExtensionObject(bool createIfMissing)
        { return PT::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
  
    /// <summary>
    /// Response with the status plus two strings in fields 2 and 3, each omitted while it equals
    /// "".
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="GMUserRenameRsp")]
    public class GMUserRenameRsp : PT::IExtensible
    {
        private PT::IExtension extensionObject;
      public GMUserRenameRsp() {}
      
      /// <summary>
      /// Unlike every other status in this file, field 1 here is marked IsRequired = true and has
      /// no DefaultValue, so the omit-when-default rule does not apply to it. Even so, the backing
      /// field still starts null.
      /// </summary>
      private proto.Ret _ret;
      [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="ret", DataFormat = global::ProtoBuf.DataFormat.Default)]
      public proto.Ret ret
      {
        get { return _ret; }
        set { _ret = value; }
      }
      /// <summary>
      /// Default "" matches the DefaultValue attribute, so an unchanged value is not written and a
      /// missing field 2 decodes as "".
      /// </summary>
      private string _old_name = "";
      [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name="old_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
      [global::System.ComponentModel.DefaultValue("")]
      public string old_name
      {
        get { return _old_name; }
        set { _old_name = value; }
      }
      /// <summary>
      /// Field 3, handled the same way as old_name: not written while it equals "".
      /// </summary>
      private string _new_name = "";
      [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name="new_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
      [global::System.ComponentModel.DefaultValue("")]
      public string new_name
      {
        get { return _new_name; }
        set { _new_name = value; }
      }
      PT::IExtension PT::IExtensible.GetExtensionObject(bool createIfMissing)
        { return PT::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
  
    /// <summary>
    /// Request whose only content is a list of dataconfig.x_operationactivity_conf items in
    /// repeated field 1; each item is encoded as a nested message.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="GMReplaceOperationActivityConfReq")]
    public class GMReplaceOperationActivityConfReq : PT::IExtensible
    {
        private PT::IExtension extensionObject;
      public GMReplaceOperationActivityConfReq() {}
      
      /// <summary>
      /// Get-only list: callers fill it in place, and an empty list sends no field 1 at all, so the
      /// receiver sees an empty list.
      /// </summary>
      private readonly global::System.Collections.Generic.List<global::dataconfig.x_operationactivity_conf> _items = new global::System.Collections.Generic.List<global::dataconfig.x_operationactivity_conf>();
      [global::ProtoBuf.ProtoMember(1, Name=@"items", DataFormat = global::ProtoBuf.DataFormat.Default)]
      public global::System.Collections.Generic.List<global::dataconfig.x_operationactivity_conf> items
      {
        get { return _items; }
      }
      PT::IExtension PT::IExtensible.GetExtensionObject(bool createIfMissing)
        { return PT::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
  
    /// <summary>
    /// Response carrying only the status in field 1.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="GMReplaceOperationActivityConfRsp")]
    public class GMReplaceOperationActivityConfRsp : PT::IExtensible
    {
        private PT::IExtension extensionObject;
      public GMReplaceOperationActivityConfRsp() {}
      private proto.Ret _ret = null;
      [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name="ret", DataFormat = global::ProtoBuf.DataFormat.Default)]
      [global::System.ComponentModel.DefaultValue(null)]
      public proto.Ret ret
      {
        get { return _ret; }
        set { _ret = value; }
      }
      PT::IExtension PT::IExtensible.GetExtensionObject(bool createIfMissing)
        { return PT::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
  
    /// <summary>
    /// Response carrying only the status in field 1, with the same null default and omission rule
    /// as the other statuses.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="GMDeleteOperationActivityConfRsp")]
    public class GMDeleteOperationActivityConfRsp : PT::IExtensible
    {
        private PT::IExtension extensionObject;
      public GMDeleteOperationActivityConfRsp() {}
      private proto.Ret _ret = null;
      [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name="ret", DataFormat = global::ProtoBuf.DataFormat.Default)]
      [global::System.ComponentModel.DefaultValue(null)]
      public proto.Ret ret
      {
        get { return _ret; }
        set { _ret = value; }
      }
      PT::IExtension PT::IExtensible.GetExtensionObject(bool createIfMissing)
        { return PT::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
  
    /// <summary>
    /// Request with no declared members; its payload is empty.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="GMGetOperationActivityConfReq")]
    public class GMGetOperationActivityConfReq : PT::IExtensible
    {
        private PT::IExtension extensionObject;
      public GMGetOperationActivityConfReq() {}
      PT::IExtension PT::IExtensible.GetExtensionObject(bool createIfMissing)
        { return PT::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
  
    /// <summary>
    /// Response that returns the status in field 1 and the items in field 2. The item list uses
    /// field 2 here but field 1 in the matching Replace request, so the two messages cannot be
    /// decoded as each other.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="GMGetOperationActivityConfRsp")]
    public class GMGetOperationActivityConfRsp : PT::IExtensible
    {
        private PT::IExtension extensionObject;
      public GMGetOperationActivityConfRsp() {}
      private proto.Ret _ret = null;
      [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name="ret", DataFormat = global::ProtoBuf.DataFormat.Default)]
      [global::System.ComponentModel.DefaultValue(null)]
      public proto.Ret ret
      {
        get { return _ret; }
        set { _ret = value; }
      }
      
      /// <summary>
      /// Get-only list filled in place; decoding appends items in wire order, and with no field 2
      /// present it stays empty.
      /// </summary>
      private readonly global::System.Collections.Generic.List<global::dataconfig.x_operationactivity_conf> _items = new global::System.Collections.Generic.List<global::dataconfig.x_operationactivity_conf>();
      [global::ProtoBuf.ProtoMember(2, Name=@"items", DataFormat = global::ProtoBuf.DataFormat.Default)]
      public global::System.Collections.Generic.List<global::dataconfig.x_operationactivity_conf> items
      {
        get { return _items; }
      }
      PT::IExtension PT::IExtensible.GetExtensionObject(bool createIfMissing)
        { return PT::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
  
    /// <summary>
    /// Request with no declared members; its payload is empty.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="GMUpdateOperationActivityConfReq")]
    public class GMUpdateOperationActivityConfReq : PT::IExtensible
    {
        private PT::IExtension extensionObject;
      public GMUpdateOperationActivityConfReq() {}
      PT::IExtension PT::IExtensible.GetExtensionObject(bool createIfMissing)
        { return PT::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
  
    /// <summary>
    /// Response carrying only the status in field 1.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="GMUpdateOperationActivityConfRsp")]
    public class GMUpdateOperationActivityConfRsp : PT::IExtensible
    {
        private PT::IExtension extensionObject;
      public GMUpdateOperationActivityConfRsp() {}
      private proto.Ret _ret = null;
      [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name="ret", DataFormat = global::ProtoBuf.DataFormat.Default)]
      [global::System.ComponentModel.DefaultValue(null)]
      public proto.Ret ret
      {
        get { return _ret; }
        set { _ret = value; }
      }
      PT::IExtension PT::IExtensible.GetExtensionObject(bool createIfMissing)
        { return PT::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
  
    /// <summary>
    /// Same shape as the non-Ex Replace request, but its list holds
    /// dataconfig.x_operationactivityex_conf items in repeated field 1.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="GMReplaceOperationActivityExConfReq")]
    public class GMReplaceOperationActivityExConfReq : PT::IExtensible
    {
        private PT::IExtension extensionObject;
      public GMReplaceOperationActivityExConfReq() {}
      
      /// <summary>
      /// Get-only list: callers add items to it, and an empty list writes nothing.
      /// </summary>
      private readonly global::System.Collections.Generic.List<global::dataconfig.x_operationactivityex_conf> _items = new global::System.Collections.Generic.List<global::dataconfig.x_operationactivityex_conf>();
      [global::ProtoBuf.ProtoMember(1, Name=@"items", DataFormat = global::ProtoBuf.DataFormat.Default)]
      public global::System.Collections.Generic.List<global::dataconfig.x_operationactivityex_conf> items
      {
        get { return _items; }
      }
      PT::IExtension PT::IExtensible.GetExtensionObject(bool createIfMissing)
        { return PT::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
  
    /// <summary>
    /// Response carrying only the status in field 1.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="GMReplaceOperationActivityExConfRsp")]
    public class GMReplaceOperationActivityExConfRsp : PT::IExtensible
    {
        private PT::IExtension extensionObject;
      public GMReplaceOperationActivityExConfRsp() {}
      private proto.Ret _ret = null;
      [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name="ret", DataFormat = global::ProtoBuf.DataFormat.Default)]
      [global::System.ComponentModel.DefaultValue(null)]
      public proto.Ret ret
      {
        get { return _ret; }
        set { _ret = value; }
      }
      PT::IExtension PT::IExtensible.GetExtensionObject(bool createIfMissing)
        { return PT::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
  
    /// <summary>
    /// Response carrying only the status in field 1, omitted while null.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="GMDeleteOperationActivityExConfRsp")]
    public class GMDeleteOperationActivityExConfRsp : PT::IExtensible
    {
        private PT::IExtension extensionObject;
      public GMDeleteOperationActivityExConfRsp() {}
      private proto.Ret _ret = null;
      [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name="ret", DataFormat = global::ProtoBuf.DataFormat.Default)]
      [global::System.ComponentModel.DefaultValue(null)]
      public proto.Ret ret
      {
        get { return _ret; }
        set { _ret = value; }
      }
      PT::IExtension PT::IExtensible.GetExtensionObject(bool createIfMissing)
        { return PT::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
  
    /// <summary>
    /// Request with no declared members; its payload is empty.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="GMGetOperationActivityExConfReq")]
    public class GMGetOperationActivityExConfReq : PT::IExtensible
    {
        private PT::IExtension extensionObject;
      public GMGetOperationActivityExConfReq() {}
      PT::IExtension PT::IExtensible.GetExtensionObject(bool createIfMissing)
        { return PT::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
  
    /// <summary>
    /// Response returning the status in field 1 and x_operationactivityex_conf items in field 2,
    /// laid out like the non-Ex Get response.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="GMGetOperationActivityExConfRsp")]
    public class GMGetOperationActivityExConfRsp : PT::IExtensible
    {
        private PT::IExtension extensionObject;
      public GMGetOperationActivityExConfRsp() {}
      private proto.Ret _ret = null;
      [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name="ret", DataFormat = global::ProtoBuf.DataFormat.Default)]
      [global::System.ComponentModel.DefaultValue(null)]
      public proto.Ret ret
      {
        get { return _ret; }
        set { _ret = value; }
      }
      
      /// <summary>
      /// Get-only list; decoding appends items in wire order and leaves it empty, not null, when
      /// field 2 is absent.
      /// </summary>
      private readonly global::System.Collections.Generic.List<global::dataconfig.x_operationactivityex_conf> _items = new global::System.Collections.Generic.List<global::dataconfig.x_operationactivityex_conf>();
      [global::ProtoBuf.ProtoMember(2, Name=@"items", DataFormat = global::ProtoBuf.DataFormat.Default)]
      public global::System.Collections.Generic.List<global::dataconfig.x_operationactivityex_conf> items
      {
        get { return _items; }
      }
      PT::IExtension PT::IExtensible.GetExtensionObject(bool createIfMissing)
        { return PT::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
  
    /// <summary>
    /// Request with no declared members; its payload is empty.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="GMUpdateOperationActivityExConfReq")]
    public class GMUpdateOperationActivityExConfReq : PT::IExtensible
    {
        private PT::IExtension extensionObject;
      public GMUpdateOperationActivityExConfReq() {}
      PT::IExtension PT::IExtensible.GetExtensionObject(bool createIfMissing)
        { return PT::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
  
    /// <summary>
    /// Response carrying only the status in field 1.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="GMUpdateOperationActivityExConfRsp")]
    public class GMUpdateOperationActivityExConfRsp : PT::IExtensible
    {
        private PT::IExtension extensionObject;
      public GMUpdateOperationActivityExConfRsp() {}
      private proto.Ret _ret = null;
      [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name="ret", DataFormat = global::ProtoBuf.DataFormat.Default)]
      [global::System.ComponentModel.DefaultValue(null)]
      public proto.Ret ret
      {
        get { return _ret; }
        set { _ret = value; }
      }
      PT::IExtension PT::IExtensible.GetExtensionObject(bool createIfMissing)
        { return PT::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
  
    /// <summary>
    /// Request holding two unsigned bounds in fields 1 and 2. The class does not check their order,
    /// so start_time greater than end_time encodes without error.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="GMDailySummaryBattleHeroStatReq")]
    public class GMDailySummaryBattleHeroStatReq : PT::IExtensible
    {
        private PT::IExtension extensionObject;
      public GMDailySummaryBattleHeroStatReq() {}
      /// <summary>
      /// uint with TwosComplement is a plain varint: values under 128 take one byte, and 0 equals
      /// the DefaultValue and is not written, so unset and 0 look the same to a receiver.
      /// </summary>
      private uint _start_time = default(uint);
      [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name="start_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      [global::System.ComponentModel.DefaultValue(default(uint))]
      public uint start_time
      {
        get { return _start_time; }
        set { _start_time = value; }
      }
      /// <summary>
      /// Encoded like start_time; an end_time of 0 is omitted and decodes back as 0.
      /// </summary>
      private uint _end_time = default(uint);
      [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name="end_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      [global::System.ComponentModel.DefaultValue(default(uint))]
      public uint end_time
      {
        get { return _end_time; }
        set { _end_time = value; }
      }
      PT::IExtension PT::IExtensible.GetExtensionObject(bool createIfMissing)
        { return PT::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
