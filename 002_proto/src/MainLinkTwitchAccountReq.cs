/*
 * A protobuf-net request that carries one string code under tag 1, sent only when it is not empty.
 */
namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MainLinkTwitchAccountReq")]
  public class MainLinkTwitchAccountReq : global::ProtoBuf.IExtensible {
    private global::ProtoBuf.IExtension extensionObject;

    public MainLinkTwitchAccountReq() {}
    
    private string _code = "";
    /// <summary>
    /// The same string appears at tag 2 in MainLinkTwitchAccountRsp, after that reply's Ret field.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"code", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string code {
      get { return _code; }
      set { _code = value; }
    }
  
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
