/*
 * An empty protobuf-net message with no fields; it encodes to zero bytes unless the extension
 * object holds unknown fields read from earlier input.
 */
namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ClientReportGameNotConfirmJoinRsp")]
  public class ClientReportGameNotConfirmJoinRsp : global::ProtoBuf.IExtensible {
    private global::ProtoBuf.IExtension extensionObject;

    public ClientReportGameNotConfirmJoinRsp() {}
  
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
