namespace client {
  public sealed partial class serializer: global::ProtoBuf.Meta.TypeModel {
    /// <summary>
    /// Writes PbGameHeroStat field by field under the numbers its contract declares; a zero, false or
    /// null value and an empty list write nothing.
    /// </summary>
    private static void Write(global::proto.PbGameHeroStat value, global::ProtoBuf.ProtoWriter dest) {
      if (value.GetType() != typeof (global::proto.PbGameHeroStat)) {
        global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof (global::proto.PbGameHeroStat), value.GetType());
      }
      uint id_ = value.id;
      if (id_ != 0) {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteUInt32(id_, dest);
      }
      int played_rounds_ = value.played_rounds;
      if (played_rounds_ != 0) {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(100, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32(played_rounds_, dest);
      }
      int won_rounds_ = value.won_rounds;
      if (won_rounds_ != 0) {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(101, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32(won_rounds_, dest);
      }
      int last_game_result_ = value.last_game_result;
      if (last_game_result_ != 0) {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(200, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32(last_game_result_, dest);
      }
      int win_streak_ = value.win_streak;
      if (win_streak_ != 0) {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(201, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32(win_streak_, dest);
      }
      int top_win_streak_ = value.top_win_streak;
      if (top_win_streak_ != 0) {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(202, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32(top_win_streak_, dest);
      }
      global::ProtoBuf.ProtoWriter.AppendExtensionData(value, dest);
    }
    /// <summary>
    /// Merges fields into value, or into a new PbGameHeroStat when value is null; unknown fields are kept as
    /// extension data.
    /// </summary>
    private static global::proto.PbGameHeroStat Read(global::proto.PbGameHeroStat value, global::ProtoBuf.ProtoReader source) {
      if (value == null) {
        value = new global::proto.PbGameHeroStat();
        global::ProtoBuf.ProtoReader.NoteObject(value, source);
      }
      for (int field; (field = source.ReadFieldHeader()) > 0; ) {
        if (field == 1) {
          value.id = source.ReadUInt32();
        } else if (field == 100) {
          value.played_rounds = source.ReadInt32();
        } else if (field == 101) {
          value.won_rounds = source.ReadInt32();
        } else if (field == 200) {
          value.last_game_result = source.ReadInt32();
        } else if (field == 201) {
          value.win_streak = source.ReadInt32();
        } else if (field == 202) {
          value.top_win_streak = source.ReadInt32();
        } else {
          source.AppendExtensionData(value);
        }
      }
      return value;
    }
    /// <summary>
    /// Writes PbActivity7days field by field under the numbers its contract declares; a zero, false or
    /// null value and an empty list write nothing.
    /// </summary>
    private static void Write(global::proto.PbActivity7days value, global::ProtoBuf.ProtoWriter dest) {
      if (value.GetType() != typeof (global::proto.PbActivity7days)) {
        global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof (global::proto.PbActivity7days), value.GetType());
      }
      global::ProtoBuf.ProtoWriter.AppendExtensionData(value, dest);
    }
    /// <summary>
    /// Merges fields into value, or into a new PbActivity7days when value is null; unknown fields are kept as
    /// extension data.
    /// </summary>
    private static global::proto.PbActivity7days Read(global::proto.PbActivity7days value, global::ProtoBuf.ProtoReader source) {
      if (value == null) {
        value = new global::proto.PbActivity7days();
        global::ProtoBuf.ProtoReader.NoteObject(value, source);
      }
      for (int field; (field = source.ReadFieldHeader()) > 0; ) {
        source.AppendExtensionData(value);
      }
      return value;
    }
    /// <summary>
    /// Writes PbActivityDaily field by field under the numbers its contract declares; a zero, false or
    /// null value and an empty list write nothing.
    /// </summary>
    private static void Write(global::proto.PbActivityDaily value, global::ProtoBuf.ProtoWriter dest) {
      if (value.GetType() != typeof (global::proto.PbActivityDaily)) {
        global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof (global::proto.PbActivityDaily), value.GetType());
      }
      global::ProtoBuf.ProtoWriter.AppendExtensionData(value, dest);
    }
    /// <summary>
    /// Merges fields into value, or into a new PbActivityDaily when value is null; unknown fields are kept as
    /// extension data.
    /// </summary>
    private static global::proto.PbActivityDaily Read(global::proto.PbActivityDaily value, global::ProtoBuf.ProtoReader source) {
      if (value == null) {
        value = new global::proto.PbActivityDaily();
        global::ProtoBuf.ProtoReader.NoteObject(value, source);
      }
      for (int field; (field = source.ReadFieldHeader()) > 0; ) {
        source.AppendExtensionData(value);
      }
      return value;
    }
    /// <summary>
    /// Writes PbGrowthFundInfo field by field under the numbers its contract declares; a zero, false or
    /// null value and an empty list write nothing.
    /// </summary>
    private static void Write(global::proto.PbGrowthFundInfo value, global::ProtoBuf.ProtoWriter dest) {
      if (value.GetType() != typeof (global::proto.PbGrowthFundInfo)) {
        global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof (global::proto.PbGrowthFundInfo), value.GetType());
      }
      global::ProtoBuf.ProtoWriter.AppendExtensionData(value, dest);
    }
    /// <summary>
    /// Merges fields into value, or into a new PbGrowthFundInfo when value is null; unknown fields are kept as
    /// extension data.
    /// </summary>
    private static global::proto.PbGrowthFundInfo Read(global::proto.PbGrowthFundInfo value, global::ProtoBuf.ProtoReader source) {
      if (value == null) {
        value = new global::proto.PbGrowthFundInfo();
        global::ProtoBuf.ProtoReader.NoteObject(value, source);
      }
      for (int field; (field = source.ReadFieldHeader()) > 0; ) {
        source.AppendExtensionData(value);
      }
      return value;
    }
    /// <summary>
    /// Writes PbBattleCard field by field under the numbers its contract declares; a zero, false or
    /// null value and an empty list write nothing.
    /// </summary>
    private static void Write(global::proto.PbBattleCard value, global::ProtoBuf.ProtoWriter dest) {
      if (value.GetType() != typeof (global::proto.PbBattleCard)) {
        global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof (global::proto.PbBattleCard), value.GetType());
      }
      global::ProtoBuf.ProtoWriter.AppendExtensionData(value, dest);
    }
    /// <summary>
    /// Merges fields into value, or into a new PbBattleCard when value is null; unknown fields are kept as
    /// extension data.
    /// </summary>
    private static global::proto.PbBattleCard Read(global::proto.PbBattleCard value, global::ProtoBuf.ProtoReader source) {
      if (value == null) {
        value = new global::proto.PbBattleCard();
        global::ProtoBuf.ProtoReader.NoteObject(value, source);
      }
      for (int field; (field = source.ReadFieldHeader()) > 0; ) {
        source.AppendExtensionData(value);
      }
      return value;
    }
    /// <summary>
    /// Writes PbChallenge field by field under the numbers its contract declares; a zero, false or
    /// null value and an empty list write nothing.
    /// </summary>
    private static void Write(global::proto.PbChallenge value, global::ProtoBuf.ProtoWriter dest) {
      if (value.GetType() != typeof (global::proto.PbChallenge)) {
        global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof (global::proto.PbChallenge), value.GetType());
      }
      int get_rewards_state_ = value.get_rewards_state;
      if (get_rewards_state_ != 0) {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32(get_rewards_state_, dest);
      }
      if (value.mission_list != null) {
        foreach (global::proto.PbRoleMission item in value.mission_list) {
          global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
          global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(item, dest);
          global::client.serializer.Write(item, dest);
          global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
        }
      }
      global::ProtoBuf.ProtoWriter.AppendExtensionData(value, dest);
    }
    /// <summary>
    /// Merges fields into value, or into a new PbChallenge when value is null; unknown fields are kept as
    /// extension data.
    /// </summary>
    private static global::proto.PbChallenge Read(global::proto.PbChallenge value, global::ProtoBuf.ProtoReader source) {
      if (value == null) {
        value = new global::proto.PbChallenge();
        global::ProtoBuf.ProtoReader.NoteObject(value, source);
      }
      for (int field; (field = source.ReadFieldHeader()) > 0; ) {
        if (field == 1) {
          value.get_rewards_state = source.ReadInt32();
        } else if (field == 2) {
          global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
          value.mission_list.Add(global::client.serializer.Read((global::proto.PbRoleMission)null, source));
          global::ProtoBuf.ProtoReader.EndSubItem(token, source);
        } else {
          source.AppendExtensionData(value);
        }
      }
      return value;
    }
    /// <summary>
    /// Writes PbRoleMission field by field under the numbers its contract declares; a zero, false or
    /// null value and an empty list write nothing.
    /// </summary>
    private static void Write(global::proto.PbRoleMission value, global::ProtoBuf.ProtoWriter dest) {
      if (value.GetType() != typeof (global::proto.PbRoleMission)) {
        global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof (global::proto.PbRoleMission), value.GetType());
      }
      uint id_ = value.id;
      if (id_ != 0) {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteUInt32(id_, dest);
      }
      uint state_ = value.state;
      if (state_ != 0) {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteUInt32(state_, dest);
      }
      uint progress_ = value.progress;
      if (progress_ != 0) {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteUInt32(progress_, dest);
      }
      global::ProtoBuf.ProtoWriter.AppendExtensionData(value, dest);
    }
    /// <summary>
    /// Merges fields into value, or into a new PbRoleMission when value is null; unknown fields are kept as
    /// extension data.
    /// </summary>
    private static global::proto.PbRoleMission Read(global::proto.PbRoleMission value, global::ProtoBuf.ProtoReader source) {
      if (value == null) {
        value = new global::proto.PbRoleMission();
        global::ProtoBuf.ProtoReader.NoteObject(value, source);
      }
      for (int field; (field = source.ReadFieldHeader()) > 0; ) {
        if (field == 1) {
          value.id = source.ReadUInt32();
        } else if (field == 2) {
          value.state = source.ReadUInt32();
        } else if (field == 3) {
          value.progress = source.ReadUInt32();
        } else {
          source.AppendExtensionData(value);
        }
      }
      return value;
    }
    /// <summary>
    /// Writes PbRoleBattleCard field by field under the numbers its contract declares; a zero, false or
    /// null value and an empty list write nothing.
    /// </summary>
    private static void Write(global::proto.PbRoleBattleCard value, global::ProtoBuf.ProtoWriter dest) {
      if (value.GetType() != typeof (global::proto.PbRoleBattleCard)) {
        global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof (global::proto.PbRoleBattleCard), value.GetType());
      }
      int season_id_ = value.season_id;
      if (season_id_ != 0) {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32(season_id_, dest);
      }
      int level_ = value.level;
      if (level_ != 0) {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32(level_, dest);
      }
      int exp_ = value.exp;
      if (exp_ != 0) {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32(exp_, dest);
      }
      bool has_specially_card_ = value.has_specially_card;
      if (has_specially_card_ != false) {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteBoolean(has_specially_card_, dest);
      }
      bool can_discount_purchase_ = value.can_discount_purchase;
      if (can_discount_purchase_ != false) {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteBoolean(can_discount_purchase_, dest);
      }
      bool is_purchased_discount_ = value.is_purchased_discount;
      if (is_purchased_discount_ != false) {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteBoolean(is_purchased_discount_, dest);
      }
      if (value.plain_rewards_state != null) {
        foreach (int item in value.plain_rewards_state) {
          global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.Variant, dest);
          global::ProtoBuf.ProtoWriter.WriteInt32(item, dest);
        }
      }
      if (value.specially_rewards_state != null) {
        foreach (int item in value.specially_rewards_state) {
          global::ProtoBuf.ProtoWriter.WriteFieldHeader(8, global::ProtoBuf.WireType.Variant, dest);
          global::ProtoBuf.ProtoWriter.WriteInt32(item, dest);
        }
      }
      if (value.challenge_list != null) {
        foreach (global::proto.PbChallenge item in value.challenge_list) {
          global::ProtoBuf.ProtoWriter.WriteFieldHeader(9, global::ProtoBuf.WireType.String, dest);
          global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(item, dest);
          global::client.serializer.Write(item, dest);
          global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
        }
      }
      global::ProtoBuf.ProtoWriter.AppendExtensionData(value, dest);
    }
    /// <summary>
    /// Merges fields into value, or into a new PbRoleBattleCard when value is null; unknown fields are kept as
    /// extension data.
    /// </summary>
    private static global::proto.PbRoleBattleCard Read(global::proto.PbRoleBattleCard value, global::ProtoBuf.ProtoReader source) {
      if (value == null) {
        value = new global::proto.PbRoleBattleCard();
        global::ProtoBuf.ProtoReader.NoteObject(value, source);
      }
      for (int field; (field = source.ReadFieldHeader()) > 0; ) {
        if (field == 1) {
          value.season_id = source.ReadInt32();
        } else if (field == 2) {
          value.level = source.ReadInt32();
        } else if (field == 3) {
          value.exp = source.ReadInt32();
        } else if (field == 4) {
          value.has_specially_card = source.ReadBoolean();
        } else if (field == 5) {
          value.can_discount_purchase = source.ReadBoolean();
        } else if (field == 6) {
          value.is_purchased_discount = source.ReadBoolean();
        } else if (field == 7) {
          if (source.WireType == global::ProtoBuf.WireType.String) {
            // A packed run: one length-delimited field holding every value.
            global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
            while (global::ProtoBuf.ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, source)) {
              value.plain_rewards_state.Add(source.ReadInt32());
            }
            global::ProtoBuf.ProtoReader.EndSubItem(token, source);
          } else {
            value.plain_rewards_state.Add(source.ReadInt32());
          }
        } else if (field == 8) {
          if (source.WireType == global::ProtoBuf.WireType.String) {
            // A packed run: one length-delimited field holding every value.
            global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
            while (global::ProtoBuf.ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, source)) {
              value.specially_rewards_state.Add(source.ReadInt32());
            }
            global::ProtoBuf.ProtoReader.EndSubItem(token, source);
          } else {
            value.specially_rewards_state.Add(source.ReadInt32());
          }
        } else if (field == 9) {
          global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
          value.challenge_list.Add(global::client.serializer.Read((global::proto.PbChallenge)null, source));
          global::ProtoBuf.ProtoReader.EndSubItem(token, source);
        } else {
          source.AppendExtensionData(value);
        }
      }
      return value;
    }
  }
}
