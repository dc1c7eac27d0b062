namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GameSurrender")]
  public partial class GameSurrender : global::ProtoBuf.IExtensible {
    public GameSurrender() {}
    
    /// <summary>
    /// Only true reaches the wire. Sending false encodes nothing, which the receiver reads the same
    /// as an omitted field.
    /// </summary>
    private bool _is_surrendering = default(bool);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"is_surrendering", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool is_surrendering {
      get { return _is_surrendering; }
      set { _is_surrendering = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
