namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ClientGetMallConfListReq")]
  public partial class ClientGetMallConfListReq : global::ProtoBuf.IExtensible {
    public ClientGetMallConfListReq() {}
    
    /// <summary>
    /// language_type 0 is never written, so the receiver gets the same 0 whether the client chose
    /// it or left it unset. Negative values cost 10 bytes.
    /// </summary>
    private int _language_type = default(int);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"language_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int language_type {
      get { return _language_type; }
      set { _language_type = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
