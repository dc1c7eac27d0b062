/*
 * A protobuf-net message that carries a repeated list of PbBattleGameRole entries under tag 1.
 */
namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GameNotifyHeroSelected")]
  public class GameNotifyHeroSelected : global::ProtoBuf.IExtensible {
    private global::ProtoBuf.IExtension extensionObject;

    public GameNotifyHeroSelected() {}
    
    /// <summary>
    /// The list is readonly and never null. Decoding appends each tag-1 entry to it, and an empty
    /// list produces no bytes.
    /// </summary>
    private readonly global::System.Collections.Generic.List<PbBattleGameRole> _role_list = new global::System.Collections.Generic.List<PbBattleGameRole>();
    [global::ProtoBuf.ProtoMember(1, Name=@"role_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PbBattleGameRole> role_list {
      get { return _role_list; }
    }
  
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
