/*
 * Declares two protobuf-net message contracts. The request carries two integer fields, and the
 * response carries only a nested proto.Ret; both are serialized by tag number rather than by
 * property name. Each class keeps fields it does not recognise in a lazily created extension
 * object, so data from a newer peer survives a read and a rewrite.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MainUseEffectReq")]
  public partial class MainUseEffectReq : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;
    public MainUseEffectReq() {}
    
    private int _effect_id = default(int);
    /// <summary>
    /// Tag 1 with TwosComplement is written as a plain varint under key byte 0x08, so 300 encodes
    /// as 0xAC 0x02, while any negative value takes ten bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"effect_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int effect_id
    {
      get { return _effect_id; }
      set { _effect_id = value; }
    }
    private int _oper_type = default(int);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"oper_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int oper_type
    {
      get { return _oper_type; }
      set { _oper_type = value; }
    }
    
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MainUseEffectRsp")]
  public partial class MainUseEffectRsp : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;
    public MainUseEffectRsp() {}
    
    private proto.Ret _ret = null;
    /// <summary>
    /// Written only when not null, as a length-delimited sub-message under key byte 0x0A; after
    /// reading a response that lacks it, the property stays null.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"ret", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public proto.Ret ret
    {
      get { return _ret; }
      set { _ret = value; }
    }
    
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}
