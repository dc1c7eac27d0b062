namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Rune2LevelUpReq")]
  public partial class Rune2LevelUpReq : global::ProtoBuf.IExtensible {
    /// <summary>
    /// No fields, so a serialized instance is empty unless extension data was retained from a read.
    /// </summary>
    public Rune2LevelUpReq() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
