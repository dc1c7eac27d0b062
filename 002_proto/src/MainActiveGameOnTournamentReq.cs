/*
 * A protobuf-net request holding a password string and a tournament id string, each written only
 * when it is not empty.
 */
namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MainActiveGameOnTournamentReq")]
  public class MainActiveGameOnTournamentReq : global::ProtoBuf.IExtensible {
    private global::ProtoBuf.IExtension extensionObject;

    public MainActiveGameOnTournamentReq() {}
    
    private string _password = "";
    /// <summary>
    /// The password is ordinary string field data in the encoded message; nothing in this class
    /// transforms it.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"password", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string password {
      get { return _password; }
      set { _password = value; }
    }
    private string _tournament_id = "";
    /// <summary>
    /// The same tag-2 string appears in MainActiveGameOnTournamentRsp, which lets a reply be
    /// matched to this request.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"tournament_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string tournament_id {
      get { return _tournament_id; }
      set { _tournament_id = value; }
    }
  
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
