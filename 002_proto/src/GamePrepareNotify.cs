namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GamePrepareNotify")]
  public partial class GamePrepareNotify : global::ProtoBuf.IExtensible {
    /// <summary>
    /// Field tags are the wire identity. Renaming a property is harmless, but changing a tag number
    /// breaks older peers.
    /// </summary>
    public GamePrepareNotify() {}
    
    /// <summary>
    /// This repeated field has no setter, so protobuf-net fills the existing list. Deserializing
    /// into a reused instance appends to the entries already there. An empty list writes nothing.
    /// </summary>
    private readonly global::System.Collections.Generic.List<GamePrepareNotify.PrepareInfo> _role_prepare_list = new global::System.Collections.Generic.List<GamePrepareNotify.PrepareInfo>();
    [global::ProtoBuf.ProtoMember(1, Name=@"role_prepare_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<GamePrepareNotify.PrepareInfo> role_prepare_list {
      get { return _role_prepare_list; }
    }
    
    
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PrepareInfo")]
    public partial class PrepareInfo : global::ProtoBuf.IExtensible {
      public PrepareInfo() {}
      
      private ulong _uid = default(ulong);
      [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"uid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      [global::System.ComponentModel.DefaultValue(default(ulong))]
      public ulong uid {
        get { return _uid; }
        set { _uid = value; }
      }
      /// <summary>
      /// false equals the declared default, so it is never written and an absent field reads back
      /// as false.
      /// </summary>
      private bool _prepared = default(bool);
      [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"prepared", DataFormat = global::ProtoBuf.DataFormat.Default)]
      [global::System.ComponentModel.DefaultValue(default(bool))]
      public bool prepared {
        get { return _prepared; }
        set { _prepared = value; }
      }
      private global::ProtoBuf.IExtension extensionObject;
      global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
