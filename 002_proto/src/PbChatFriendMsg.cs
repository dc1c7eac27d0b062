namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PbChatFriendMsg")]
  public partial class PbChatFriendMsg : global::ProtoBuf.IExtensible {
    public PbChatFriendMsg() {}
    
    /// <summary>
    /// Declares no members, so any received fields live only in this store.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
