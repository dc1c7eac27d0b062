namespace client {
  public sealed partial class serializer: global::ProtoBuf.Meta.TypeModel {
    /// <summary>
    /// Writes PbGameHeroStat field by field under the numbers its contract declares; a zero, false or
    /// null value and an empty list write nothing.
    /// </summary>
    private static void Write(global::proto.PbGameHeroStat a, global::ProtoBuf.ProtoWriter b) {
      if (a.GetType() != typeof (global::proto.PbGameHeroStat)) {
        global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof (global::proto.PbGameHeroStat), a.GetType());
      }
      uint id_ = a.id;
      if (id_ != 0) {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, b);
        global::ProtoBuf.ProtoWriter.WriteUInt32(id_, b);
      }
      int played_rounds_ = a.played_rounds;
      if (played_rounds_ != 0) {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(100, global::ProtoBuf.WireType.Variant, b);
        global::ProtoBuf.ProtoWriter.WriteInt32(played_rounds_, b);
      }
      int won_rounds_ = a.won_rounds;
      if (won_rounds_ != 0) {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(101, global::ProtoBuf.WireType.Variant, b);
        global::ProtoBuf.ProtoWriter.WriteInt32(won_rounds_, b);
      }
      int last_game_result_ = a.last_game_result;
      if (last_game_result_ != 0) {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(200, global::ProtoBuf.WireType.Variant, b);
        global::ProtoBuf.ProtoWriter.WriteInt32(last_game_result_, b);
      }
      int win_streak_ = a.win_streak;
      if (win_streak_ != 0) {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(201, global::ProtoBuf.WireType.Variant, b);
        global::ProtoBuf.ProtoWriter.WriteInt32(win_streak_, b);
      }
      int top_win_streak_ = a.top_win_streak;
      if (top_win_streak_ != 0) {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(202, global::ProtoBuf.WireType.Variant, b);
        global::ProtoBuf.ProtoWriter.WriteInt32(top_win_streak_, b);
      }
      global::ProtoBuf.ProtoWriter.AppendExtensionData(a, b);
    }
    /// <summary>
    /// Merges fields into a, or into a new PbGameHeroStat when a is null; unknown fields are kept as
    /// extension data.
    /// </summary>
    private static global::proto.PbGameHeroStat Read(global::proto.PbGameHeroStat a, global::ProtoBuf.ProtoReader b) {
      if (a == null) {
        a = new global::proto.PbGameHeroStat();
        global::ProtoBuf.ProtoReader.NoteObject(a, b);
      }
      for (int c; (c = b.ReadFieldHeader()) > 0; ) {
        if (c == 1) {
          a.id = b.ReadUInt32();
        } else if (c == 100) {
          a.played_rounds = b.ReadInt32();
        } else if (c == 101) {
          a.won_rounds = b.ReadInt32();
        } else if (c == 200) {
          a.last_game_result = b.ReadInt32();
        } else if (c == 201) {
          a.win_streak = b.ReadInt32();
        } else if (c == 202) {
          a.top_win_streak = b.ReadInt32();
        } else {
          b.AppendExtensionData(a);
        }
      }
      return a;
    }
    /// <summary>
    /// Writes PbActivity7days field by field under the numbers its contract declares; a zero, false or
    /// null value and an empty list write nothing.
    /// </summary>
    private static void Write(global::proto.PbActivity7days a, global::ProtoBuf.ProtoWriter b) {
      if (a.GetType() != typeof (global::proto.PbActivity7days)) {
        global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof (global::proto.PbActivity7days), a.GetType());
      }
      global::ProtoBuf.ProtoWriter.AppendExtensionData(a, b);
    }
    /// <summary>
    /// Merges fields into a, or into a new PbActivity7days when a is null; unknown fields are kept as
    /// extension data.
    /// </summary>
    private static global::proto.PbActivity7days Read(global::proto.PbActivity7days a, global::ProtoBuf.ProtoReader b) {
      if (a == null) {
        a = new global::proto.PbActivity7days();
        global::ProtoBuf.ProtoReader.NoteObject(a, b);
      }
      for (int c; (c = b.ReadFieldHeader()) > 0; ) {
        b.AppendExtensionData(a);
      }
      return a;
    }
    /// <summary>
    /// Writes PbActivityDaily field by field under the numbers its contract declares; a zero, false or
    /// null value and an empty list write nothing.
    /// </summary>
    private static void Write(global::proto.PbActivityDaily a, global::ProtoBuf.ProtoWriter b) {
      if (a.GetType() != typeof (global::proto.PbActivityDaily)) {
        global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof (global::proto.PbActivityDaily), a.GetType());
      }
      global::ProtoBuf.ProtoWriter.AppendExtensionData(a, b);
    }
    /// <summary>
    /// Merges fields into a, or into a new PbActivityDaily when a is null; unknown fields are kept as
    /// extension data.
    /// </summary>
    private static global::proto.PbActivityDaily Read(global::proto.PbActivityDaily a, global::ProtoBuf.ProtoReader b) {
      if (a == null) {
        a = new global::proto.PbActivityDaily();
        global::ProtoBuf.ProtoReader.NoteObject(a, b);
      }
      for (int c; (c = b.ReadFieldHeader()) > 0; ) {
        b.AppendExtensionData(a);
      }
      return a;
    }
    /// <summary>
    /// Writes PbGrowthFundInfo field by field under the numbers its contract declares; a zero, false or
    /// null value and an empty list write nothing.
    /// </summary>
    private static void Write(global::proto.PbGrowthFundInfo a, global::ProtoBuf.ProtoWriter b) {
      if (a.GetType() != typeof (global::proto.PbGrowthFundInfo)) {
        global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof (global::proto.PbGrowthFundInfo), a.GetType());
      }
      global::ProtoBuf.ProtoWriter.AppendExtensionData(a, b);
    }
    /// <summary>
    /// Merges fields into a, or into a new PbGrowthFundInfo when a is null; unknown fields are kept as
    /// extension data.
    /// </summary>
    private static global::proto.PbGrowthFundInfo Read(global::proto.PbGrowthFundInfo a, global::ProtoBuf.ProtoReader b) {
      if (a == null) {
        a = new global::proto.PbGrowthFundInfo();
        global::ProtoBuf.ProtoReader.NoteObject(a, b);
      }
      for (int c; (c = b.ReadFieldHeader()) > 0; ) {
        b.AppendExtensionData(a);
      }
      return a;
    }
    /// <summary>
    /// Writes PbBattleCard field by field under the numbers its contract declares; a zero, false or
    /// null value and an empty list write nothing.
    /// </summary>
    private static void Write(global::proto.PbBattleCard a, global::ProtoBuf.ProtoWriter b) {
      if (a.GetType() != typeof (global::proto.PbBattleCard)) {
        global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof (global::proto.PbBattleCard), a.GetType());
      }
      global::ProtoBuf.ProtoWriter.AppendExtensionData(a, b);
    }
    /// <summary>
    /// Merges fields into a, or into a new PbBattleCard when a is null; unknown fields are kept as
    /// extension data.
    /// </summary>
    private static global::proto.PbBattleCard Read(global::proto.PbBattleCard a, global::ProtoBuf.ProtoReader b) {
      if (a == null) {
        a = new global::proto.PbBattleCard();
        global::ProtoBuf.ProtoReader.NoteObject(a, b);
      }
      for (int c; (c = b.ReadFieldHeader()) > 0; ) {
        b.AppendExtensionData(a);
      }
      return a;
    }
    /// <summary>
    /// Writes PbChallenge field by field under the numbers its contract declares; a zero, false or
    /// null value and an empty list write nothing.
    /// </summary>
    private static void Write(global::proto.PbChallenge a, global::ProtoBuf.ProtoWriter b) {
      if (a.GetType() != typeof (global::proto.PbChallenge)) {
        global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof (global::proto.PbChallenge), a.GetType());
      }
      int get_rewards_state_ = a.get_rewards_state;
      if (get_rewards_state_ != 0) {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, b);
        global::ProtoBuf.ProtoWriter.WriteInt32(get_rewards_state_, b);
      }
      if (a.mission_list != null) {
        foreach (global::proto.PbRoleMission c in a.mission_list) {
          global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, b);
          global::ProtoBuf.SubItemToken d = global::ProtoBuf.ProtoWriter.StartSubItem(c, b);
          global::client.serializer.Write(c, b);
          global::ProtoBuf.ProtoWriter.EndSubItem(d, b);
        }
      }
      global::ProtoBuf.ProtoWriter.AppendExtensionData(a, b);
    }
    /// <summary>
    /// Merges fields into a, or into a new PbChallenge when a is null; unknown fields are kept as
    /// extension data.
    /// </summary>
    private static global::proto.PbChallenge Read(global::proto.PbChallenge a, global::ProtoBuf.ProtoReader b) {
      if (a == null) {
        a = new global::proto.PbChallenge();
        global::ProtoBuf.ProtoReader.NoteObject(a, b);
      }
      for (int c; (c = b.ReadFieldHeader()) > 0; ) {
        if (c == 1) {
          a.get_rewards_state = b.ReadInt32();
        } else if (c == 2) {
          global::ProtoBuf.SubItemToken d = global::ProtoBuf.ProtoReader.StartSubItem(b);
          a.mission_list.Add(global::client.serializer.Read((global::proto.PbRoleMission)null, b));
          global::ProtoBuf.ProtoReader.EndSubItem(d, b);
        } else {
          b.AppendExtensionData(a);
        }
      }
      return a;
    }
    /// <summary>
    /// Writes PbRoleMission field by field under the numbers its contract declares; a zero, false or
    /// null value and an empty list write nothing.
    /// </summary>
    private static void Write(global::proto.PbRoleMission a, global::ProtoBuf.ProtoWriter b) {
      if (a.GetType() != typeof (global::proto.PbRoleMission)) {
        global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof (global::proto.PbRoleMission), a.GetType());
      }
      uint id_ = a.id;
      if (id_ != 0) {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, b);
        global::ProtoBuf.ProtoWriter.WriteUInt32(id_, b);
      }
      uint state_ = a.state;
      if (state_ != 0) {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, b);
        global::ProtoBuf.ProtoWriter.WriteUInt32(state_, b);
      }
      uint progress_ = a.progress;
      if (progress_ != 0) {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, b);
        global::ProtoBuf.ProtoWriter.WriteUInt32(progress_, b);
      }
      global::ProtoBuf.ProtoWriter.AppendExtensionData(a, b);
    }
    /// <summary>
    /// Merges fields into a, or into a new PbRoleMission when a is null; unknown fields are kept as
    /// extension data.
    /// </summary>
    private static global::proto.PbRoleMission Read(global::proto.PbRoleMission a, global::ProtoBuf.ProtoReader b) {
      if (a == null) {
        a = new global::proto.PbRoleMission();
        global::ProtoBuf.ProtoReader.NoteObject(a, b);
      }
      for (int c; (c = b.ReadFieldHeader()) > 0; ) {
        if (c == 1) {
          a.id = b.ReadUInt32();
        } else if (c == 2) {
          a.state = b.ReadUInt32();
        } else if (c == 3) {
          a.progress = b.ReadUInt32();
        } else {
          b.AppendExtensionData(a);
        }
      }
      return a;
    }
    /// <summary>
    /// Writes PbRoleBattleCard field by field under the numbers its contract declares; a zero, false or
    /// null value and an empty list write nothing.
    /// </summary>
    private static void Write(global::proto.PbRoleBattleCard a, global::ProtoBuf.ProtoWriter b) {
      if (a.GetType() != typeof (global::proto.PbRoleBattleCard)) {
        global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof (global::proto.PbRoleBattleCard), a.GetType());
      }
      int season_id_ = a.season_id;
      if (season_id_ != 0) {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, b);
        global::ProtoBuf.ProtoWriter.WriteInt32(season_id_, b);
      }
      int level_ = a.level;
      if (level_ != 0) {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, b);
        global::ProtoBuf.ProtoWriter.WriteInt32(level_, b);
      }
      int exp_ = a.exp;
      if (exp_ != 0) {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, b);
        global::ProtoBuf.ProtoWriter.WriteInt32(exp_, b);
      }
      bool has_specially_card_ = a.has_specially_card;
      if (has_specially_card_ != false) {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, b);
        global::ProtoBuf.ProtoWriter.WriteBoolean(has_specially_card_, b);
      }
      bool can_discount_purchase_ = a.can_discount_purchase;
      if (can_discount_purchase_ != false) {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, b);
        global::ProtoBuf.ProtoWriter.WriteBoolean(can_discount_purchase_, b);
      }
      bool is_purchased_discount_ = a.is_purchased_discount;
      if (is_purchased_discount_ != false) {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Variant, b);
        global::ProtoBuf.ProtoWriter.WriteBoolean(is_purchased_discount_, b);
      }
      if (a.plain_rewards_state != null) {
        foreach (int c in a.plain_rewards_state) {
          global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.Variant, b);
          global::ProtoBuf.ProtoWriter.WriteInt32(c, b);
        }
      }
      if (a.specially_rewards_state != null) {
        foreach (int c in a.specially_rewards_state) {
          global::ProtoBuf.ProtoWriter.WriteFieldHeader(8, global::ProtoBuf.WireType.Variant, b);
          global::ProtoBuf.ProtoWriter.WriteInt32(c, b);
        }
      }
      if (a.challenge_list != null) {
        foreach (global::proto.PbChallenge c in a.challenge_list) {
          global::ProtoBuf.ProtoWriter.WriteFieldHeader(9, global::ProtoBuf.WireType.String, b);
          global::ProtoBuf.SubItemToken d = global::ProtoBuf.ProtoWriter.StartSubItem(c, b);
          global::client.serializer.Write(c, b);
          global::ProtoBuf.ProtoWriter.EndSubItem(d, b);
        }
      }
      global::ProtoBuf.ProtoWriter.AppendExtensionData(a, b);
    }
    /// <summary>
    /// Merges fields into a, or into a new PbRoleBattleCard when a is null; unknown fields are kept as
    /// extension data.
    /// </summary>
    private static global::proto.PbRoleBattleCard Read(global::proto.PbRoleBattleCard a, global::ProtoBuf.ProtoReader b) {
      if (a == null) {
        a = new global::proto.PbRoleBattleCard();
        global::ProtoBuf.ProtoReader.NoteObject(a, b);
      }
      for (int c; (c = b.ReadFieldHeader()) > 0; ) {
        if (c == 1) {
          a.season_id = b.ReadInt32();
        } else if (c == 2) {
          a.level = b.ReadInt32();
        } else if (c == 3) {
          a.exp = b.ReadInt32();
        } else if (c == 4) {
          a.has_specially_card = b.ReadBoolean();
        } else if (c == 5) {
          a.can_discount_purchase = b.ReadBoolean();
        } else if (c == 6) {
          a.is_purchased_discount = b.ReadBoolean();
        } else if (c == 7) {
          if (b.WireType == global::ProtoBuf.WireType.String) {
            // A packed run: one length-delimited field holding every value.
            global::ProtoBuf.SubItemToken d = global::ProtoBuf.ProtoReader.StartSubItem(b);
            while (global::ProtoBuf.ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, b)) {
              a.plain_rewards_state.Add(b.ReadInt32());
            }
            global::ProtoBuf.ProtoReader.EndSubItem(d, b);
          } else {
            a.plain_rewards_state.Add(b.ReadInt32());
          }
        } else if (c == 8) {
          if (b.WireType == global::ProtoBuf.WireType.String) {
            // A packed run: one length-delimited field holding every value.
            global::ProtoBuf.SubItemToken d = global::ProtoBuf.ProtoReader.StartSubItem(b);
            while (global::ProtoBuf.ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, b)) {
              a.specially_rewards_state.Add(b.ReadInt32());
            }
            global::ProtoBuf.ProtoReader.EndSubItem(d, b);
          } else {
            a.specially_rewards_state.Add(b.ReadInt32());
          }
        } else if (c == 9) {
          global::ProtoBuf.SubItemToken d = global::ProtoBuf.ProtoReader.StartSubItem(b);
          a.challenge_list.Add(global::client.serializer.Read((global::proto.PbChallenge)null, b));
          global::ProtoBuf.ProtoReader.EndSubItem(d, b);
        } else {
          b.AppendExtensionData(a);
        }
      }
      return a;
    }
  }
}
