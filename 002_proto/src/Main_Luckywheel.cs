/*
 * Describes one request/response exchange as protobuf-net contracts. The request holds three
 * integers, and the response holds a nested proto.Ret, an integer and a repeated list of
 * proto.PbItem. Every scalar defaults to zero, and because DefaultValue names that zero, an
 * unchanged scalar is left off the wire. A receiver therefore reads an absent field and an
 * explicit zero the same way.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"DrawLuckyWheelReq")]
  public partial class DrawLuckyWheelReq : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;
    public DrawLuckyWheelReq() {}
    
    private int _draw_times = default(int);
    /// <summary>
    /// Zero is the declared default and is not serialized, so a peer cannot tell draw_times 0 from
    /// a request that never set it.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"draw_times", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int draw_times
    {
      get { return _draw_times; }
      set { _draw_times = value; }
    }
    private int _consume_item_id = default(int);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"consume_item_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int consume_item_id
    {
      get { return _consume_item_id; }
      set { _consume_item_id = value; }
    }
    private int _consume_item_count = default(int);
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"consume_item_count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int consume_item_count
    {
      get { return _consume_item_count; }
      set { _consume_item_count = value; }
    }
    
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"DrawLuckyWheelRsp")]
  public partial class DrawLuckyWheelRsp : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;
    public DrawLuckyWheelRsp() {}
    
    private proto.Ret _ret = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"ret", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public proto.Ret ret
    {
      get { return _ret; }
      set { _ret = value; }
    }
    private int _drawn_position = default(int);
    /// <summary>
    /// Tag 2 uses varint key byte 0x10, so a value of 5 is sent as the two bytes 0x10 0x05.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"drawn_position", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int drawn_position
    {
      get { return _drawn_position; }
      set { _drawn_position = value; }
    }
    /// <summary>
    /// The field is readonly and has no setter, so callers fill it with Add. protobuf-net appends
    /// decoded items to this same instance, writing each PbItem as its own length-delimited entry
    /// under tag 3; an empty list writes nothing.
    /// </summary>
    private readonly global::System.Collections.Generic.List<proto.PbItem> _real_productions = new global::System.Collections.Generic.List<proto.PbItem>();
    [global::ProtoBuf.ProtoMember(3, Name=@"real_productions", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<proto.PbItem> real_productions
    {
      get { return _real_productions; }
    }
    
    /// <summary>
    /// Passes the field by ref so the library can create and store the extension object on first
    /// need when createIfMissing is true; otherwise the result may be null.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}
