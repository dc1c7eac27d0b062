namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ServerStatFlow")]
  public partial class ServerStatFlow : global::ProtoBuf.IExtensible {
    /// <summary>
    /// Declares no fields, so it encodes to zero bytes apart from any retained extension data.
    /// </summary>
    public ServerStatFlow() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
