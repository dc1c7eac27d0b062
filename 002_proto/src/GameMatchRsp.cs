namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GameMatchRsp")]
  public partial class GameMatchRsp : global::ProtoBuf.IExtensible {
    public GameMatchRsp() {}
    
    private Ret _ret = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"ret", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public Ret ret {
      get { return _ret; }
      set { _ret = value; }
    }
    /// <summary>
    /// is_cancel is a uint varint, not a bool; only 0 is omitted, and any other value is carried
    /// unchanged.
    /// </summary>
    private uint _is_cancel = default(uint);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"is_cancel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint is_cancel {
      get { return _is_cancel; }
      set { _is_cancel = value; }
    }
    /// <summary>
    /// Elements are appended during deserialization and the list is never replaced, so clear it
    /// before reusing the message.
    /// </summary>
    private readonly global::System.Collections.Generic.List<GameMatchRsp.CannotMatchInfo> _cannot_match_infos = new global::System.Collections.Generic.List<GameMatchRsp.CannotMatchInfo>();
    [global::ProtoBuf.ProtoMember(3, Name=@"cannot_match_infos", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<GameMatchRsp.CannotMatchInfo> cannot_match_infos {
      get { return _cannot_match_infos; }
    }
    
    
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CannotMatchInfo")]
    public partial class CannotMatchInfo : global::ProtoBuf.IExtensible {
      public CannotMatchInfo() {}
      
      private ulong _uid = default(ulong);
      [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"uid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      [global::System.ComponentModel.DefaultValue(default(ulong))]
      public ulong uid {
        get { return _uid; }
        set { _uid = value; }
      }
      /// <summary>
      /// reason is a signed int without ZigZag, so negative values cost 10 bytes on the wire.
      /// </summary>
      private int _reason = default(int);
      [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"reason", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      [global::System.ComponentModel.DefaultValue(default(int))]
      public int reason {
        get { return _reason; }
        set { _reason = value; }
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
