namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"DirGetZoneInfoRsp")]
  public partial class DirGetZoneInfoRsp : global::ProtoBuf.IExtensible {
    public DirGetZoneInfoRsp() {}
    
    /// <summary>
    /// Null when field 1 is absent; check it before use.
    /// </summary>
    private Ret _ret = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"ret", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public Ret ret {
      get { return _ret; }
      set { _ret = value; }
    }
    
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ZoneInfo")]
    public partial class ZoneInfo : global::ProtoBuf.IExtensible {
      /// <summary>
      /// A nested contract with no fields, so it encodes empty and keeps unknown received fields in
      /// its own extension object.
      /// </summary>
      public ZoneInfo() {}
      
      private global::ProtoBuf.IExtension extensionObject;
      global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ZoneRoleInfo")]
    public partial class ZoneRoleInfo : global::ProtoBuf.IExtensible {
      /// <summary>
      /// Also fieldless; its extension object is separate from that of ZoneInfo.
      /// </summary>
      public ZoneRoleInfo() {}
      
      private global::ProtoBuf.IExtension extensionObject;
      global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    /// <summary>
    /// The outer message's store for undeclared fields, distinct from those of the nested classes.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
