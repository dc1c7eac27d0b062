namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ltv_statistics_info")]
  public partial class ltv_statistics_info : global::ProtoBuf.IExtensible {
    /// <summary>
    /// Declares no fields. Any data read from the wire is kept only as unknown fields.
    /// </summary>
    public ltv_statistics_info() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
