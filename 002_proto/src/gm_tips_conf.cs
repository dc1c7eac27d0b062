namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"gm_tips_conf")]
  public partial class gm_tips_conf : global::ProtoBuf.IExtensible {
    /// <summary>
    /// Has no declared fields. Encoding produces nothing beyond retained unknown fields.
    /// </summary>
    public gm_tips_conf() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
