/*
 * A protobuf-net message with a single optional unsigned hero id under tag 1, omitted while it is
 * zero.
 */
namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GameSelectHeroV2")]
  public class GameSelectHeroV2 : global::ProtoBuf.IExtensible {
    private global::ProtoBuf.IExtension extensionObject;

    public GameSelectHeroV2() {}
    
    private uint _hero_id = default(uint);
    /// <summary>
    /// The tag and type match hero_id in GameSelectHero, so a decoder for that type would read this
    /// payload and leave its card_id at 0.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"hero_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint hero_id {
      get { return _hero_id; }
      set { _hero_id = value; }
    }
  
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
