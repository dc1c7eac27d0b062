namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RankGetRankV2Rsp")]
  public partial class RankGetRankV2Rsp : global::ProtoBuf.IExtensible {
    public RankGetRankV2Rsp() {}
    
    /// <summary>
    /// Stays null when the peer omits tag 1. Null is not written either, so check it before use.
    /// </summary>
    private Ret _ret = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"ret", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public Ret ret {
      get { return _ret; }
      set { _ret = value; }
    }
    
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RankItem")]
    public partial class RankItem : global::ProtoBuf.IExtensible {
      /// <summary>
      /// Being nested, C# code names it RankGetRankV2Rsp.RankItem, while its contract name stays
      /// plain RankItem.
      /// </summary>
      public RankItem() {}
      
      private global::ProtoBuf.IExtension extensionObject;
      global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
