/*
 * Defines protobuf-net message contracts for GM operations: a per-hero daily battle statistics
 * response, get, replace, update and delete messages for two flow-mode configuration tables, a
 * recharge item list query, and account deletion by user id. The classes only hold data.
 * ProtoMember attributes map each property to a numbered wire field, and that number, not the
 * property name, is what must stay stable for peers to keep decoding. Every class implements
 * IExtensible with its own extension store, so fields a peer sends that these contracts do not
 * declare are kept and written back out on reserialization. Repeated fields are get-only lists
 * created with the object, which the serializer fills by appending.
 */
namespace proto
{
/// <summary>
/// Response carrying a result code plus one statistics row per hero; both members are optional, so
/// a message with a null ret and an empty list encodes to an empty payload.
/// </summary>
[System.Serializable]
[ProtoBuf.ProtoContract(Name=@"GMDailySummaryBattleHeroStatRsp")]
public class GMDailySummaryBattleHeroStatRsp : ProtoBuf.IExtensible
{
  /// <summary>
  /// Lazily created by ProtoBuf.Extensible when unknown fields arrive or when GetExtensionObject is
  /// called with createIfMissing true; it stays null for messages that only ever contain declared
  /// fields.
  /// </summary>
  private ProtoBuf.IExtension extensionObject;
  
  /// <summary>
  /// Together with DefaultValue(null) and IsRequired false, a null ret is simply not written, and a
  /// reader that finds no field 1 leaves it null, so consumers must check for null before reading
  /// it.
  /// </summary>
  private Ret _ret = null;
  [ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"ret", DataFormat = ProtoBuf.DataFormat.Default)]
  [System.ComponentModel.DefaultValue(null)]
  public Ret ret
  {
    get { return _ret; }
    set { _ret = value; }
  }

  /// <summary>
  /// Readonly and initialised inline, so it is never null; on deserialization each field-2 record
  /// is appended, so reusing an instance for a second decode would accumulate rows from both
  /// payloads. Each element is written as a separate length-delimited entry with tag byte 0x12,
  /// that is (2 &lt;&lt; 3) | 2.
  /// </summary>
  private readonly System.Collections.Generic.List<GMDailySummaryBattleHeroStatRsp.SummaryBattleHeroInfo> _battle_hero_stat_info = new System.Collections.Generic.List<GMDailySummaryBattleHeroStatRsp.SummaryBattleHeroInfo>();
  [ProtoBuf.ProtoMember(2, Name=@"battle_hero_stat_info", DataFormat = ProtoBuf.DataFormat.Default)]
  public System.Collections.Generic.List<GMDailySummaryBattleHeroStatRsp.SummaryBattleHeroInfo> battle_hero_stat_info
  {
    get { return _battle_hero_stat_info; }
  }

  /// <summary>
  /// One hero's row. Every member is optional with a zero default, so any stat equal to 0 or 0.0f
  /// is omitted on the wire and comes back as 0 when read, which makes "absent" and "zero"
  /// indistinguishable to the receiver.
  /// </summary>
  [System.Serializable]
  [ProtoBuf.ProtoContract(Name=@"SummaryBattleHeroInfo")]
  public class SummaryBattleHeroInfo : ProtoBuf.IExtensible
  {
    private ProtoBuf.IExtension extensionObject;
    
    private int _hero_id = default(int);
    /// <summary>
    /// TwosComplement writes the int as a plain varint: a hero_id of 300 encodes as tag 0x08
    /// followed by 0xAC 0x02, while a negative id is sign-extended to 64 bits and costs ten bytes.
    /// </summary>
    [ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"hero_id", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
    [System.ComponentModel.DefaultValue(default(int))]
    public int hero_id
    {
      get { return _hero_id; }
      set { _hero_id = value; }
    }

    private int _game_play_total = default(int);
    [ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"game_play_total", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
    [System.ComponentModel.DefaultValue(default(int))]
    public int game_play_total
    {
      get { return _game_play_total; }
      set { _game_play_total = value; }
    }

    private int _hero_pick = default(int);
    [ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"hero_pick", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
    [System.ComponentModel.DefaultValue(default(int))]
    public int hero_pick
    {
      get { return _hero_pick; }
      set { _hero_pick = value; }
    }

    /// <summary>
    /// FixedSize makes every float a 4-byte little-endian value behind a wire-type-5 tag; for field
    /// 4 the tag is 0x25, that is (4 &lt;&lt; 3) | 5, so the field costs five bytes whenever it is
    /// non-zero.
    /// </summary>
    private float _hero_pick_percent = default(float);
    [ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"hero_pick_percent", DataFormat = ProtoBuf.DataFormat.FixedSize)]
    [System.ComponentModel.DefaultValue(default(float))]
    public float hero_pick_percent
    {
      get { return _hero_pick_percent; }
      set { _hero_pick_percent = value; }
    }

    private int _win_count = default(int);
    [ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"win_count", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
    [System.ComponentModel.DefaultValue(default(int))]
    public int win_count
    {
      get { return _win_count; }
      set { _win_count = value; }
    }

    private float _win_percent = default(float);
    [ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"win_percent", DataFormat = ProtoBuf.DataFormat.FixedSize)]
    [System.ComponentModel.DefaultValue(default(float))]
    public float win_percent
    {
      get { return _win_percent; }
      set { _win_percent = value; }
    }

    /// <summary>
    /// Plain varint count like the other integer stats; the float averages in fields 8 to 15 are
    /// stored as independent fields, and nothing in this class ties them to this sum or recomputes
    /// them.
    /// </summary>
    private int _detail_stat_sum = default(int);
    [ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"detail_stat_sum", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
    [System.ComponentModel.DefaultValue(default(int))]
    public int detail_stat_sum
    {
      get { return _detail_stat_sum; }
      set { _detail_stat_sum = value; }
    }

    private float _sample_kill_avg = default(float);
    [ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"sample_kill_avg", DataFormat = ProtoBuf.DataFormat.FixedSize)]
    [System.ComponentModel.DefaultValue(default(float))]
    public float sample_kill_avg
    {
      get { return _sample_kill_avg; }
      set { _sample_kill_avg = value; }
    }

    private float _sample_death_avg = default(float);
    [ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"sample_death_avg", DataFormat = ProtoBuf.DataFormat.FixedSize)]
    [System.ComponentModel.DefaultValue(default(float))]
    public float sample_death_avg
    {
      get { return _sample_death_avg; }
      set { _sample_death_avg = value; }
    }

    private float _sample_assist_avg = default(float);
    [ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"sample_assist_avg", DataFormat = ProtoBuf.DataFormat.FixedSize)]
    [System.ComponentModel.DefaultValue(default(float))]
    public float sample_assist_avg
    {
      get { return _sample_assist_avg; }
      set { _sample_assist_avg = value; }
    }

    private float _sample_damage_avg = default(float);
    [ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"sample_damage_avg", DataFormat = ProtoBuf.DataFormat.FixedSize)]
    [System.ComponentModel.DefaultValue(default(float))]
    public float sample_damage_avg
    {
      get { return _sample_damage_avg; }
      set { _sample_damage_avg = value; }
    }

    private float _sample_damaged_avg = default(float);
    [ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"sample_damaged_avg", DataFormat = ProtoBuf.DataFormat.FixedSize)]
    [System.ComponentModel.DefaultValue(default(float))]
    public float sample_damaged_avg
    {
      get { return _sample_damaged_avg; }
      set { _sample_damaged_avg = value; }
    }

    private float _sample_heal_avg = default(float);
    [ProtoBuf.ProtoMember(13, IsRequired = false, Name=@"sample_heal_avg", DataFormat = ProtoBuf.DataFormat.FixedSize)]
    [System.ComponentModel.DefaultValue(default(float))]
    public float sample_heal_avg
    {
      get { return _sample_heal_avg; }
      set { _sample_heal_avg = value; }
    }

    private float _sample_healed_avg = default(float);
    [ProtoBuf.ProtoMember(14, IsRequired = false, Name=@"sample_healed_avg", DataFormat = ProtoBuf.DataFormat.FixedSize)]
    [System.ComponentModel.DefaultValue(default(float))]
    public float sample_healed_avg
    {
      get { return _sample_healed_avg; }
      set { _sample_healed_avg = value; }
    }

    private float _sample_mvp_score_avg = default(float);
    [ProtoBuf.ProtoMember(15, IsRequired = false, Name=@"sample_mvp_score_avg", DataFormat = ProtoBuf.DataFormat.FixedSize)]
    [System.ComponentModel.DefaultValue(default(float))]
    public float sample_mvp_score_avg
    {
      get { return _sample_mvp_score_avg; }
      set { _sample_mvp_score_avg = value; }
    }

    /// <summary>
    /// Field numbers from 16 upward need a two-byte tag: field 16 as a fixed float encodes its tag
    /// as 0x85 0x01, so this member and the next take six bytes each when set, versus five for
    /// fields 1 to 15.
    /// </summary>
    private float _sample_mvp_times_percent = default(float);
    [ProtoBuf.ProtoMember(16, IsRequired = false, Name=@"sample_mvp_times_percent", DataFormat = ProtoBuf.DataFormat.FixedSize)]
    [System.ComponentModel.DefaultValue(default(float))]
    public float sample_mvp_times_percent
    {
      get { return _sample_mvp_times_percent; }
      set { _sample_mvp_times_percent = value; }
    }

    private float _sample_adk = default(float);
    [ProtoBuf.ProtoMember(17, IsRequired = false, Name=@"sample_adk", DataFormat = ProtoBuf.DataFormat.FixedSize)]
    [System.ComponentModel.DefaultValue(default(float))]
    public float sample_adk
    {
      get { return _sample_adk; }
      set { _sample_adk = value; }
    }

    /// <summary>
    /// Hands the nested row's own store to protobuf-net; it is separate from the outer message's
    /// store, so unknown fields inside a row stay with that row.
    /// </summary>
    ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }
  
  /// <summary>
  /// Called by protobuf-net while reading and writing; passing the field by ref lets the helper
  /// create the store on first use and keep it on this instance.
  /// </summary>
  ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
  {
    return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
}

/// <summary>
/// Request whose only payload is the list of flow-mode configuration records; an empty list encodes
/// to zero bytes, so the receiver cannot tell "replace with nothing" from an empty request by the
/// payload alone.
/// </summary>
[System.Serializable]
[ProtoBuf.ProtoContract(Name=@"GMReplaceFlowModeConfReq")]
public class GMReplaceFlowModeConfReq : ProtoBuf.IExtensible
{
  private ProtoBuf.IExtension extensionObject;
  
  /// <summary>
  /// The element type is the same one returned by GMGetFlowModeConfRsp.items, so records read from
  /// a get response can be added here unchanged.
  /// </summary>
  private readonly System.Collections.Generic.List<dataconfig.x_flowmode_conf> _items = new System.Collections.Generic.List<dataconfig.x_flowmode_conf>();
  [ProtoBuf.ProtoMember(1, Name=@"items", DataFormat = ProtoBuf.DataFormat.Default)]
  public System.Collections.Generic.List<dataconfig.x_flowmode_conf> items
  {
    get { return _items; }
  }

  ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
  {
    return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
}

/// <summary>
/// Result-only reply; as elsewhere in this file ret is optional, so a reply with no result encodes
/// to an empty payload.
/// </summary>
[System.Serializable]
[ProtoBuf.ProtoContract(Name=@"GMReplaceFlowModeConfRsp")]
public class GMReplaceFlowModeConfRsp : ProtoBuf.IExtensible
{
  private ProtoBuf.IExtension extensionObject;
  
  private Ret _ret = null;
  [ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"ret", DataFormat = ProtoBuf.DataFormat.Default)]
  [System.ComponentModel.DefaultValue(null)]
  public Ret ret
  {
    get { return _ret; }
    set { _ret = value; }
  }

  ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
  {
    return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
}

/// <summary>
/// Carries only a result code; the record or records to delete are not described by any field of
/// this class.
/// </summary>
[System.Serializable]
[ProtoBuf.ProtoContract(Name=@"GMDeleteFlowModeConfRsp")]
public class GMDeleteFlowModeConfRsp : ProtoBuf.IExtensible
{
  private ProtoBuf.IExtension extensionObject;
  
  private Ret _ret = null;
  [ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"ret", DataFormat = ProtoBuf.DataFormat.Default)]
  [System.ComponentModel.DefaultValue(null)]
  public Ret ret
  {
    get { return _ret; }
    set { _ret = value; }
  }

  ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
  {
    return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
}

/// <summary>
/// Declares no fields, so its serialized form is empty apart from any preserved extension data.
/// </summary>
[System.Serializable]
[ProtoBuf.ProtoContract(Name=@"GMGetFlowModeConfReq")]
public class GMGetFlowModeConfReq : ProtoBuf.IExtensible
{
  private ProtoBuf.IExtension extensionObject;

  ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
  {
    return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
}

/// <summary>
/// Reply for the flow-mode get: ret is field 1 and the records are field 2, each element written as
/// its own length-delimited entry.
/// </summary>
[System.Serializable]
[ProtoBuf.ProtoContract(Name=@"GMGetFlowModeConfRsp")]
public class GMGetFlowModeConfRsp : ProtoBuf.IExtensible
{
  private ProtoBuf.IExtension extensionObject;
  
  private Ret _ret = null;
  [ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"ret", DataFormat = ProtoBuf.DataFormat.Default)]
  [System.ComponentModel.DefaultValue(null)]
  public Ret ret
  {
    get { return _ret; }
    set { _ret = value; }
  }

  /// <summary>
  /// Get-only list that deserialization appends into; a reply with no records leaves it empty
  /// rather than null.
  /// </summary>
  private readonly System.Collections.Generic.List<dataconfig.x_flowmode_conf> _items = new System.Collections.Generic.List<dataconfig.x_flowmode_conf>();
  [ProtoBuf.ProtoMember(2, Name=@"items", DataFormat = ProtoBuf.DataFormat.Default)]
  public System.Collections.Generic.List<dataconfig.x_flowmode_conf> items
  {
    get { return _items; }
  }

  ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
  {
    return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
}

/// <summary>
/// Has no fields of its own, so the message body carries nothing beyond extension data that may
/// have been preserved.
/// </summary>
[System.Serializable]
[ProtoBuf.ProtoContract(Name=@"GMUpdateFlowModeConfReq")]
public class GMUpdateFlowModeConfReq : ProtoBuf.IExtensible
{
  private ProtoBuf.IExtension extensionObject;

  ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
  {
    return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
}

[System.Serializable]
[ProtoBuf.ProtoContract(Name=@"GMUpdateFlowModeConfRsp")]
public class GMUpdateFlowModeConfRsp : ProtoBuf.IExtensible
{
  private ProtoBuf.IExtension extensionObject;
  
  private Ret _ret = null;
  [ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"ret", DataFormat = ProtoBuf.DataFormat.Default)]
  [System.ComponentModel.DefaultValue(null)]
  public Ret ret
  {
    get { return _ret; }
    set { _ret = value; }
  }

  ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
  {
    return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
}

/// <summary>
/// Same shape as GMReplaceFlowModeConfReq, but the list holds the second configuration table's
/// record type; the two are separate contracts, and records of one type cannot be placed in the
/// other's list.
/// </summary>
[System.Serializable]
[ProtoBuf.ProtoContract(Name=@"GMReplaceFlowMode2ConfReq")]
public class GMReplaceFlowMode2ConfReq : ProtoBuf.IExtensible
{
  private ProtoBuf.IExtension extensionObject;
  
  /// <summary>
  /// Field 1, readonly and never null; incoming elements are appended to whatever the list already
  /// holds.
  /// </summary>
  private readonly System.Collections.Generic.List<dataconfig.x_flowmode2_conf> _items = new System.Collections.Generic.List<dataconfig.x_flowmode2_conf>();
  [ProtoBuf.ProtoMember(1, Name=@"items", DataFormat = ProtoBuf.DataFormat.Default)]
  public System.Collections.Generic.List<dataconfig.x_flowmode2_conf> items
  {
    get { return _items; }
  }

  ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
  {
    return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
}

[System.Serializable]
[ProtoBuf.ProtoContract(Name=@"GMReplaceFlowMode2ConfRsp")]
public class GMReplaceFlowMode2ConfRsp : ProtoBuf.IExtensible
{
  private ProtoBuf.IExtension extensionObject;
  
  private Ret _ret = null;
  [ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"ret", DataFormat = ProtoBuf.DataFormat.Default)]
  [System.ComponentModel.DefaultValue(null)]
  public Ret ret
  {
    get { return _ret; }
    set { _ret = value; }
  }

  ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
  {
    return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
}

/// <summary>
/// Result-only reply for the second table, mirroring GMDeleteFlowModeConfRsp field for field.
/// </summary>
[System.Serializable]
[ProtoBuf.ProtoContract(Name=@"GMDeleteFlowMode2ConfRsp")]
public class GMDeleteFlowMode2ConfRsp : ProtoBuf.IExtensible
{
  private ProtoBuf.IExtension extensionObject;
  
  private Ret _ret = null;
  [ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"ret", DataFormat = ProtoBuf.DataFormat.Default)]
  [System.ComponentModel.DefaultValue(null)]
  public Ret ret
  {
    get { return _ret; }
    set { _ret = value; }
  }

  ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
  {
    return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
}

[System.Serializable]
[ProtoBuf.ProtoContract(Name=@"GMGetFlowMode2ConfReq")]
public class GMGetFlowMode2ConfReq : ProtoBuf.IExtensible
{
  private ProtoBuf.IExtension extensionObject;

  ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
  {
    return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
}

/// <summary>
/// Mirrors GMGetFlowModeConfRsp with x_flowmode2_conf elements, so code handling both tables has to
/// branch on the message type, not on field numbers.
/// </summary>
[System.Serializable]
[ProtoBuf.ProtoContract(Name=@"GMGetFlowMode2ConfRsp")]
public class GMGetFlowMode2ConfRsp : ProtoBuf.IExtensible
{
  private ProtoBuf.IExtension extensionObject;
  
  private Ret _ret = null;
  [ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"ret", DataFormat = ProtoBuf.DataFormat.Default)]
  [System.ComponentModel.DefaultValue(null)]
  public Ret ret
  {
    get { return _ret; }
    set { _ret = value; }
  }

  private readonly System.Collections.Generic.List<dataconfig.x_flowmode2_conf> _items = new System.Collections.Generic.List<dataconfig.x_flowmode2_conf>();
  [ProtoBuf.ProtoMember(2, Name=@"items", DataFormat = ProtoBuf.DataFormat.Default)]
  public System.Collections.Generic.List<dataconfig.x_flowmode2_conf> items
  {
    get { return _items; }
  }

  ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
  {
    return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
}

/// <summary>
/// Empty-bodied request like GMUpdateFlowModeConfReq; any parameters would have to come from
/// outside this message.
/// </summary>
[System.Serializable]
[ProtoBuf.ProtoContract(Name=@"GMUpdateFlowMode2ConfReq")]
public class GMUpdateFlowMode2ConfReq : ProtoBuf.IExtensible
{
  private ProtoBuf.IExtension extensionObject;

  ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
  {
    return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
}

[System.Serializable]
[ProtoBuf.ProtoContract(Name=@"GMUpdateFlowMode2ConfRsp")]
public class GMUpdateFlowMode2ConfRsp : ProtoBuf.IExtensible
{
  private ProtoBuf.IExtension extensionObject;
  
  private Ret _ret = null;
  [ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"ret", DataFormat = ProtoBuf.DataFormat.Default)]
  [System.ComponentModel.DefaultValue(null)]
  public Ret ret
  {
    get { return _ret; }
    set { _ret = value; }
  }

  ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
  {
    return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
}

/// <summary>
/// Parameterless query whose encoded form is empty.
/// </summary>
[System.Serializable]
[ProtoBuf.ProtoContract(Name=@"GmGetRechargeItemListReq")]
public class GmGetRechargeItemListReq : ProtoBuf.IExtensible
{
  private ProtoBuf.IExtension extensionObject;

  ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
  {
    return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
}

/// <summary>
/// Unlike most responses in this file, ret has no DefaultValue and is marked IsRequired, so
/// protobuf-net writes field 1 even when it holds a default, instead of skipping it.
/// </summary>
[System.Serializable]
[ProtoBuf.ProtoContract(Name=@"GmGetRechargeItemListRsp")]
public class GmGetRechargeItemListRsp : ProtoBuf.IExtensible
{
  private Ret _ret;
  private ProtoBuf.IExtension extensionObject;

  /// <summary>
  /// Required flag: a sender must set ret before serializing this reply, whereas the other replies
  /// in this file may leave it null.
  /// </summary>
  [ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"ret", DataFormat = ProtoBuf.DataFormat.Default)]
  public Ret ret
  {
    get { return _ret; }
    set { _ret = value; }
  }

  /// <summary>
  /// Repeated GMItem entries under field 2; the list is created with the object and filled by
  /// appending on read.
  /// </summary>
  private readonly System.Collections.Generic.List<GMItem> _item_list = new System.Collections.Generic.List<GMItem>();
  [ProtoBuf.ProtoMember(2, Name=@"item_list", DataFormat = ProtoBuf.DataFormat.Default)]
  public System.Collections.Generic.List<GMItem> item_list
  {
    get { return _item_list; }
  }
  /// <summary>
  /// Extension store for this reply; field order in the class does not matter to the wire format,
  /// which is keyed by field number.
  /// </summary>
  ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
  {
    return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
}

/// <summary>
/// Request naming one account by its 64-bit user id; no other selector exists in this contract.
/// </summary>
[System.Serializable]
[ProtoBuf.ProtoContract(Name=@"GmDelAccountsByUidReq")]
public class GmDelAccountsByUidReq : ProtoBuf.IExtensible
{
  private ProtoBuf.IExtension extensionObject;

  /// <summary>
  /// Optional with default 0, so a user_id of 0 is not written and a receiver sees the field as
  /// absent; a negative id, as a varint, takes ten bytes.
  /// </summary>
  private long _user_id = default(long);
  [ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"user_id", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
  [System.ComponentModel.DefaultValue(default(long))]
  public long user_id
  {
    get { return _user_id; }
    set { _user_id = value; }
  }

  ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
  {
    return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
}

/// <summary>
/// Reply echoing a user id next to a required result code.
/// </summary>
[System.Serializable]
[ProtoBuf.ProtoContract(Name=@"GmDelAccountsByUidRsp")]
public class GmDelAccountsByUidRsp : ProtoBuf.IExtensible
{
  private Ret _ret;
  private ProtoBuf.IExtension extensionObject;

  /// <summary>
  /// Required like GmGetRechargeItemListRsp.ret; the field is written even when it matches a
  /// default, unlike the optional ret members elsewhere in this file.
  /// </summary>
  [ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"ret", DataFormat = ProtoBuf.DataFormat.Default)]
  public Ret ret
  {
    get { return _ret; }
    set { _ret = value; }
  }

  /// <summary>
  /// Field 2 with the same default-0 rule as the request, so an echoed id of 0 is dropped on the
  /// wire and reads back as 0.
  /// </summary>
  private long _user_id = default(long);
  [ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"user_id", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
  [System.ComponentModel.DefaultValue(default(long))]
  public long user_id
  {
    get { return _user_id; }
    set { _user_id = value; }
  }

  /// <summary>
  /// Gives protobuf-net this reply's own extension store, creating it only when createIfMissing is
  /// true.
  /// </summary>
  ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
  {
    return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
}
}
