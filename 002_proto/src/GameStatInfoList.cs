namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GameStatInfoList")]
  public partial class GameStatInfoList : global::ProtoBuf.IExtensible {
    /// <summary>
    /// Neither this type nor the nested GameStatInfo declares a field here. Being partial, members
    /// can be added in another file of the same class.
    /// </summary>
    public GameStatInfoList() {}
    
    
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GameStatInfo")]
    public partial class GameStatInfo : global::ProtoBuf.IExtensible {
      public GameStatInfo() {}
      
      private global::ProtoBuf.IExtension extensionObject;
      global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
