/*
 * A protobuf-net reply that holds a repeated list of GameonTournamentInfo entries under tag 1.
 */
namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MainGetGameonTournamentListRsp")]
  public class MainGetGameonTournamentListRsp : global::ProtoBuf.IExtensible {
    private global::ProtoBuf.IExtension extensionObject;

    public MainGetGameonTournamentListRsp() {}
    
    /// <summary>
    /// The list is readonly and never null. Decoding appends each tag-1 entry, so an empty reply
    /// leaves it with zero items rather than null.
    /// </summary>
    private readonly global::System.Collections.Generic.List<GameonTournamentInfo> _tournament_list = new global::System.Collections.Generic.List<GameonTournamentInfo>();
    [global::ProtoBuf.ProtoMember(1, Name=@"tournament_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<GameonTournamentInfo> tournament_list {
      get { return _tournament_list; }
    }
  
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
