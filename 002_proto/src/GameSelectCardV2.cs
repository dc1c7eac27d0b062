/*
 * A protobuf-net message with two optional unsigned ids, a hero at tag 1 and a card at tag 2. Each
 * is omitted while it is zero.
 */
namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GameSelectCardV2")]
  public class GameSelectCardV2 : global::ProtoBuf.IExtensible {
    private global::ProtoBuf.IExtension extensionObject;

    public GameSelectCardV2() {}
    
    private uint _hero_id = default(uint);
    /// <summary>
    /// Because 0 is never written, a hero_id of 0 cannot be told apart from a missing value after
    /// decoding.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"hero_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint hero_id {
      get { return _hero_id; }
      set { _hero_id = value; }
    }
    private uint _card_id = default(uint);
    /// <summary>
    /// GameSelectHero uses the same tags and types, so both messages produce identical bytes for
    /// the same values. Only something outside the payload tells them apart.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"card_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint card_id {
      get { return _card_id; }
      set { _card_id = value; }
    }
  
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
