/*
 * A protobuf-net reply with a nested Ret result under tag 1, followed by a tournament id and start
 * and end times. The Ret submessage is only written when it is not null, so after decoding, ret
 * stays null if the sender omitted it. The times here use tags 3 and 4 and the names
 * tournament_start_time and tournament_end_time, which differ from GameonTournamentInfo's fields.
 */
namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MainActiveGameOnTournamentRsp")]
  public class MainActiveGameOnTournamentRsp : global::ProtoBuf.IExtensible {
    private global::ProtoBuf.IExtension extensionObject;

    public MainActiveGameOnTournamentRsp() {}
    
    private Ret _ret = null;
    /// <summary>
    /// Callers must null-check ret before reading it, since its default is null and it is absent
    /// from the payload unless it was set.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"ret", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public Ret ret {
      get { return _ret; }
      set { _ret = value; }
    }
    private string _tournament_id = "";
    /// <summary>
    /// This string is empty by default and is omitted while empty.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"tournament_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string tournament_id {
      get { return _tournament_id; }
      set { _tournament_id = value; }
    }
    private uint _tournament_start_time = default(uint);
    /// <summary>
    /// This is a uint, so it is limited to 0 through 4294967295; a 0 is never sent.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"tournament_start_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint tournament_start_time {
      get { return _tournament_start_time; }
      set { _tournament_start_time = value; }
    }
    private uint _tournament_end_time = default(uint);
    /// <summary>
    /// Nothing here checks this end time against the start time at tag 3.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"tournament_end_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint tournament_end_time {
      get { return _tournament_end_time; }
      set { _tournament_end_time = value; }
    }
  
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
