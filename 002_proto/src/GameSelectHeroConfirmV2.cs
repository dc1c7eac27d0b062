/*
 * An empty protobuf-net message; the fact that it was sent is its whole content, and it encodes to
 * zero bytes.
 */
namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GameSelectHeroConfirmV2")]
  public class GameSelectHeroConfirmV2 : global::ProtoBuf.IExtensible {
    private global::ProtoBuf.IExtension extensionObject;

    public GameSelectHeroConfirmV2() {}
  
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
