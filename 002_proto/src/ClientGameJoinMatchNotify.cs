namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ClientGameJoinMatchNotify")]
  public partial class ClientGameJoinMatchNotify : global::ProtoBuf.IExtensible {
    /// <summary>
    /// This class declares no fields and serializes to zero bytes, so only the arrival of the
    /// message carries meaning.
    /// </summary>
    public ClientGameJoinMatchNotify() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
