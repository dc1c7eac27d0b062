namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PbChatInfo")]
  public partial class PbChatInfo : global::ProtoBuf.IExtensible {
    public PbChatInfo() {}
    
    /// <summary>
    /// The list is created once and has no setter, so decoding appends into it; an empty list
    /// writes nothing to the wire.
    /// </summary>
    private readonly global::System.Collections.Generic.List<ClientPushChat> _chat_list = new global::System.Collections.Generic.List<ClientPushChat>();
    [global::ProtoBuf.ProtoMember(1, Name=@"chat_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<ClientPushChat> chat_list {
      get { return _chat_list; }
    }
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
