/*
 * A protobuf-net message that holds a round number and a winning team number. Each value is
 * skipped in the output while it equals zero.
 */
namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GameEnd")]
  public class GameEnd : global::ProtoBuf.IExtensible {
    private global::ProtoBuf.IExtension extensionObject;

    public GameEnd() {}
    
    private uint _round_id = default(uint);
    /// <summary>
    /// Because zero is the default and is never written, a decoded round_id of 0 looks the same as
    /// one that was never sent.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"round_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint round_id {
      get { return _round_id; }
      set { _round_id = value; }
    }
    private uint _win_team = default(uint);
    /// <summary>
    /// A uint varint costs one byte for values 0 to 127 and up to five bytes at most.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"win_team", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint win_team {
      get { return _win_team; }
      set { _win_team = value; }
    }
  
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
