namespace proto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PbRoleActivityInfo")]
  public partial class PbRoleActivityInfo : global::ProtoBuf.IExtensible {
    public PbRoleActivityInfo() {}
    
    /// <summary>
    /// Nested messages default to null and stay null when absent, so each sub-activity must be
    /// null-checked before use.
    /// </summary>
    private PbActivity7days _activity_7days = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"activity_7days", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public PbActivity7days activity_7days {
      get { return _activity_7days; }
      set { _activity_7days = value; }
    }
    private PbActivityDaily _activity_daily = null;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"activity_daily", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public PbActivityDaily activity_daily {
      get { return _activity_daily; }
      set { _activity_daily = value; }
    }
    private uint _red_point = default(uint);
    /// <summary>
    /// As a varint, a red_point of 0 to 127 takes one byte and 128 to 16383 takes two; 0 itself is
    /// not written.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"red_point", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint red_point {
      get { return _red_point; }
      set { _red_point = value; }
    }
    private PbGrowthFundInfo _activity_growthfund = null;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"activity_growthfund", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public PbGrowthFundInfo activity_growthfund {
      get { return _activity_growthfund; }
      set { _activity_growthfund = value; }
    }
    /// <summary>
    /// activity_operation and activity_operation_ex share an element type and differ only by tags 5
    /// and 9; swapping the tags would swap the lists on the wire.
    /// </summary>
    private readonly global::System.Collections.Generic.List<PbRoleMission> _activity_operation = new global::System.Collections.Generic.List<PbRoleMission>();
    [global::ProtoBuf.ProtoMember(5, Name=@"activity_operation", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PbRoleMission> activity_operation {
      get { return _activity_operation; }
    }
    
    private PbRoleBattleCard _battle_card = null;
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"battle_card", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public PbRoleBattleCard battle_card {
      get { return _battle_card; }
      set { _battle_card = value; }
    }
    private readonly global::System.Collections.Generic.List<PbBattleCard> _battle_card_list = new global::System.Collections.Generic.List<PbBattleCard>();
    /// <summary>
    /// Each PbBattleCard is written as its own length-prefixed tag-7 entry; an empty list adds no
    /// bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(7, Name=@"battle_card_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PbBattleCard> battle_card_list {
      get { return _battle_card_list; }
    }
    
    private ulong _activity_operation_red_point = default(ulong);
    /// <summary>
    /// Tags 8 and 10 are ulong varints; a value of 0 is skipped on write, so clearing one sends
    /// nothing for that field.
    /// </summary>
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"activity_operation_red_point", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(ulong))]
    public ulong activity_operation_red_point {
      get { return _activity_operation_red_point; }
      set { _activity_operation_red_point = value; }
    }
    private readonly global::System.Collections.Generic.List<PbRoleMission> _activity_operation_ex = new global::System.Collections.Generic.List<PbRoleMission>();
    [global::ProtoBuf.ProtoMember(9, Name=@"activity_operation_ex", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PbRoleMission> activity_operation_ex {
      get { return _activity_operation_ex; }
    }
    
    private ulong _activity_operation_ex_red_point = default(ulong);
    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"activity_operation_ex_red_point", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(ulong))]
    public ulong activity_operation_ex_red_point {
      get { return _activity_operation_ex_red_point; }
      set { _activity_operation_ex_red_point = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
