/*
 * Declares two request/response pairs of protobuf-net contracts, all four messages carrying an
 * integer mall_conf_id. One request adds two consumption integers, and its response carries
 * mall_conf_id beside a proto.Ret. The other request sends only mall_conf_id, and its response
 * adds an integer count. Every scalar is an optional int with a zero default, so a zero value is
 * never written and reads back as zero.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ResetMallPurchaseQuotaReq")]
  public partial class ResetMallPurchaseQuotaReq : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;
    public ResetMallPurchaseQuotaReq() {}
    
    private int _mall_conf_id = default(int);
    /// <summary>
    /// Uses key byte 0x08; mall_conf_id 1001 becomes the varint 0xE9 0x07 after that key.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"mall_conf_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int mall_conf_id
    {
      get { return _mall_conf_id; }
      set { _mall_conf_id = value; }
    }
    private int _consume_id = default(int);
    /// <summary>
    /// Numbered 3, so no member of this contract has tag 2. If a peer sends field 2, protobuf-net
    /// keeps it in the extension object rather than failing. The key byte here is 0x18.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"consume_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int consume_id
    {
      get { return _consume_id; }
      set { _consume_id = value; }
    }
    private int _consume_count = default(int);
    /// <summary>
    /// Tag 4 gives key byte 0x20, so consume_count 3 travels as 0x20 0x03.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"consume_count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int consume_count
    {
      get { return _consume_count; }
      set { _consume_count = value; }
    }
    
    /// <summary>
    /// Creates the extension store only when asked, so a message with no unknown fields carries no
    /// extra object.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ResetMallPurchaseQuotaRsp")]
  public partial class ResetMallPurchaseQuotaRsp : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;
    public ResetMallPurchaseQuotaRsp() {}
    
    private proto.Ret _ret = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"ret", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public proto.Ret ret
    {
      get { return _ret; }
      set { _ret = value; }
    }
    private int _mall_conf_id = default(int);
    /// <summary>
    /// The response numbers mall_conf_id as 2 while both requests use 1; tags are scoped to each
    /// message, so the two never clash.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"mall_conf_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int mall_conf_id
    {
      get { return _mall_conf_id; }
      set { _mall_conf_id = value; }
    }
    
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GetMallPurchaseQuotaReq")]
  public partial class GetMallPurchaseQuotaReq : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;
    public GetMallPurchaseQuotaReq() {}
    
    private int _mall_conf_id = default(int);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"mall_conf_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int mall_conf_id
    {
      get { return _mall_conf_id; }
      set { _mall_conf_id = value; }
    }
    
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GetMallPurchaseQuotaRsp")]
  public partial class GetMallPurchaseQuotaRsp : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;
    public GetMallPurchaseQuotaRsp() {}
    
    private proto.Ret _ret = null;
    /// <summary>
    /// Null unless the sender included it; when present, it is decoded as a nested message from the
    /// length-delimited bytes under key 0x0A.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"ret", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public proto.Ret ret
    {
      get { return _ret; }
      set { _ret = value; }
    }
    private int _mall_conf_id = default(int);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"mall_conf_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int mall_conf_id
    {
      get { return _mall_conf_id; }
      set { _mall_conf_id = value; }
    }
    private int _count = default(int);
    /// <summary>
    /// Tag 3 with key byte 0x18. A count of 0 is not written, so the reader cannot tell an absent
    /// field from zero.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int count
    {
      get { return _count; }
      set { _count = value; }
    }
    
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}
