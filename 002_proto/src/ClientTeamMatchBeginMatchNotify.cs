namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ClientTeamMatchBeginMatchNotify")]
  public partial class ClientTeamMatchBeginMatchNotify : global::ProtoBuf.IExtensible {
    public ClientTeamMatchBeginMatchNotify() {}
    
    /// <summary>
    /// A mode of zero equals the default and is omitted on the wire, so it decodes the same as an
    /// absent field.
    /// </summary>
    private uint _game_mode = default(uint);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"game_mode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint game_mode {
      get { return _game_mode; }
      set { _game_mode = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
