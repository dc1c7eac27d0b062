namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ClientPushGetCompensation")]
  public partial class ClientPushGetCompensation : global::ProtoBuf.IExtensible {
    public ClientPushGetCompensation() {}
    
    /// <summary>
    /// Each element is a nested Compensation message. Reads append to this readonly list, so a
    /// reused instance keeps its earlier entries.
    /// </summary>
    private readonly global::System.Collections.Generic.List<ClientPushGetCompensation.Compensation> _compensation_list = new global::System.Collections.Generic.List<ClientPushGetCompensation.Compensation>();
    [global::ProtoBuf.ProtoMember(1, Name=@"compensation_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<ClientPushGetCompensation.Compensation> compensation_list {
      get { return _compensation_list; }
    }
    
    
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Compensation")]
    public partial class Compensation : global::ProtoBuf.IExtensible {
      /// <summary>
      /// This is a separate contract nested in the outer class. Its unknown fields are kept in its
      /// own extension object.
      /// </summary>
      public Compensation() {}
      
      /// <summary>
      /// type is a uint, not CompensationType, so a value outside the enum still deserializes
      /// without error.
      /// </summary>
      private uint _type = default(uint);
      [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      [global::System.ComponentModel.DefaultValue(default(uint))]
      public uint type {
        get { return _type; }
        set { _type = value; }
      }
      /// <summary>
      /// title and content are uints, not strings. Each is omitted when 0.
      /// </summary>
      private uint _title = default(uint);
      [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"title", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      [global::System.ComponentModel.DefaultValue(default(uint))]
      public uint title {
        get { return _title; }
        set { _title = value; }
      }
      private uint _content = default(uint);
      [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"content", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      [global::System.ComponentModel.DefaultValue(default(uint))]
      public uint content {
        get { return _content; }
        set { _content = value; }
      }
      private readonly global::System.Collections.Generic.List<int> _argv_list = new global::System.Collections.Generic.List<int>();
      /// <summary>
      /// The argument ints are not packed, so each one carries its own tag. A negative argument
      /// costs 10 bytes plus its tag.
      /// </summary>
      [global::ProtoBuf.ProtoMember(4, Name=@"argv_list", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public global::System.Collections.Generic.List<int> argv_list {
        get { return _argv_list; }
      }
      
      private readonly global::System.Collections.Generic.List<PbItem> _item_list = new global::System.Collections.Generic.List<PbItem>();
      /// <summary>
      /// item_list appends on read like the other repeated fields. An empty list writes nothing.
      /// </summary>
      [global::ProtoBuf.ProtoMember(5, Name=@"item_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
      public global::System.Collections.Generic.List<PbItem> item_list {
        get { return _item_list; }
      }
      
      private global::ProtoBuf.IExtension extensionObject;
      global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    /// <summary>
    /// The enum has no member with value 0, so default(CompensationType) matches no named member.
    /// No field in this file uses the enum.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"CompensationType")]
    public enum CompensationType {
      [global::ProtoBuf.ProtoEnum(Name=@"CIRCUS_COMPENSATION", Value=1)]
      CIRCUS_COMPENSATION = 1,
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
