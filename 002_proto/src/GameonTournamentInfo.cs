/*
 * A protobuf-net message describing one tournament: three strings, a pair of unsigned time values
 * and two flags. It is used as the element type of MainGetGameonTournamentListRsp.tournament_list.
 * Each field is optional and skipped while it equals its DefaultValue, so an entry with everything
 * unset encodes to zero bytes. String fields start as "" rather than null, so reading them after
 * construction or decoding does not yield null unless a caller assigns it.
 */
namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GameonTournamentInfo")]
  public class GameonTournamentInfo : global::ProtoBuf.IExtensible {
    private global::ProtoBuf.IExtension extensionObject;

    public GameonTournamentInfo() {}
    
    private string _creator_name = "";
    /// <summary>
    /// Protobuf strings are UTF-8 with a length prefix, so the byte cost grows with non-ASCII
    /// characters.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"creator_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string creator_name {
      get { return _creator_name; }
      set { _creator_name = value; }
    }
    private string _tournament_title = "";
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"tournament_title", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string tournament_title {
      get { return _tournament_title; }
      set { _tournament_title = value; }
    }
    private string _tournament_id = "";
    /// <summary>
    /// tournament_id is a string here and in MainActiveGameOnTournamentReq and Rsp, so values can
    /// be passed between these messages without conversion.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"tournament_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string tournament_id {
      get { return _tournament_id; }
      set { _tournament_id = value; }
    }
    private uint _tournament_stime = default(uint);
    /// <summary>
    /// The time fields are uint, so they cannot hold a value above 4294967295 or below zero.
    /// MainActiveGameOnTournamentRsp carries its own start and end times under tags 3 and 4.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"tournament_stime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint tournament_stime {
      get { return _tournament_stime; }
      set { _tournament_stime = value; }
    }
    private uint _tournament_etime = default(uint);
    /// <summary>
    /// Nothing here checks that etime is not before stime; any ordering arrives as sent.
    /// </summary>
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"tournament_etime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint tournament_etime {
      get { return _tournament_etime; }
      set { _tournament_etime = value; }
    }
    private bool _had_enter = false;
    /// <summary>
    /// false is the default and is never written, so an absent flag decodes as false.
    /// </summary>
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"had_enter", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool had_enter {
      get { return _had_enter; }
      set { _had_enter = value; }
    }
    private bool _have_access = false;
    /// <summary>
    /// Like had_enter, a false value is not sent, so it cannot be told apart from a missing field.
    /// </summary>
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"have_access", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool have_access {
      get { return _have_access; }
      set { _have_access = value; }
    }
  
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
