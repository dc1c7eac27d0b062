namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PbRolePayInfo")]
  public partial class PbRolePayInfo : global::ProtoBuf.IExtensible {
    /// <summary>
    /// Field numbers 1 to 4 fix each member's wire identity. Renaming a property is harmless, but
    /// changing a number breaks compatibility with existing data.
    /// </summary>
    public PbRolePayInfo() {}
    
    private int _paid_times = default(int);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"paid_times", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int paid_times {
      get { return _paid_times; }
      set { _paid_times = value; }
    }
    private bool _has_first_paid_reward = default(bool);
    /// <summary>
    /// false is the default and is omitted, so only true goes on the wire, as a one-byte varint.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"has_first_paid_reward", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool has_first_paid_reward {
      get { return _has_first_paid_reward; }
      set { _has_first_paid_reward = value; }
    }
    private readonly global::System.Collections.Generic.List<PbPayDetailInfo> _pay_info_list = new global::System.Collections.Generic.List<PbPayDetailInfo>();
    [global::ProtoBuf.ProtoMember(3, Name=@"pay_info_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PbPayDetailInfo> pay_info_list {
      get { return _pay_info_list; }
    }
    
    /// <summary>
    /// Same element type as pay_info_list but a separate field number, so entries never move
    /// between the two lists on read.
    /// </summary>
    private readonly global::System.Collections.Generic.List<PbPayDetailInfo> _pay_battle_card_info = new global::System.Collections.Generic.List<PbPayDetailInfo>();
    [global::ProtoBuf.ProtoMember(4, Name=@"pay_battle_card_info", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PbPayDetailInfo> pay_battle_card_info {
      get { return _pay_battle_card_info; }
    }
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
