/*
 * A protobuf-net reply holding a nested Ret result under tag 1 and a code string under tag 2. ret
 * stays null after decoding when the sender omits it.
 */
namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MainLinkTwitchAccountRsp")]
  public class MainLinkTwitchAccountRsp : global::ProtoBuf.IExtensible {
    private global::ProtoBuf.IExtension extensionObject;

    public MainLinkTwitchAccountRsp() {}
    
    private Ret _ret = null;
    /// <summary>
    /// The default is null and a null value is not written, so readers must check for null.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"ret", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public Ret ret {
      get { return _ret; }
      set { _ret = value; }
    }
    private string _code = "";
    /// <summary>
    /// This is tag 2 here, whereas the request puts the same string at tag 1.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"code", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string code {
      get { return _code; }
      set { _code = value; }
    }
  
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
