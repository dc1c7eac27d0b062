namespace proto_lua {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ClientLuaGetOperationAcitivityConfListRsp")]
  public partial class ClientLuaGetOperationAcitivityConfListRsp : global::ProtoBuf.IExtensible {
    /// <summary>
    /// No fields are declared, so an instance serializes to nothing beyond any retained unknown
    /// fields.
    /// </summary>
    public ClientLuaGetOperationAcitivityConfListRsp() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
