namespace proto_lua {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ClientLuaGetOperationAcitivityExConfListRsp")]
  public partial class ClientLuaGetOperationAcitivityExConfListRsp : global::ProtoBuf.IExtensible {
    /// <summary>
    /// Declares no members, so every field read from the wire is kept only in the extension object.
    /// </summary>
    public ClientLuaGetOperationAcitivityExConfListRsp() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
