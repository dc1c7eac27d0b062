/*
 * Protobuf-net serialization for four message types: PbRankHistoryItem, PbRankRewardSeasonInfo,
 * PbRoleActivityInfo and PbRoleBasicInfo. A writer for PbRoleBasicInfo is included, but no reader.
 * Each Write overload emits the known fields in ascending field-number order and skips a scalar
 * that is zero or false, or a reference that is null. It then re-emits any stored unknown fields.
 * Each Read overload loops over field headers until the current message or sub-item ends, creating
 * the target object on first need. Nested and repeated messages call the matching Read or Write
 * overload of this serializer, so the overloads call each other recursively through the message
 * tree.
 */
using System;
using System.Collections.Generic;
using ProtoBuf.Meta;
using ProtoBuf;
namespace client {
  public sealed partial class serializer: global::ProtoBuf.Meta.TypeModel {
    /// <summary>
    /// Writes the fields of a PbRankHistoryItem to dest. The caller is responsible for any
    /// enclosing header and length prefix, as the nested writes in this class do with StartSubItem
    /// and EndSubItem.
    /// </summary>
    private static void Write(global::proto.PbRankHistoryItem value, global::ProtoBuf.ProtoWriter dest) {
      // Only the exact type is accepted, because a derived type's extra members would be silently
      // dropped by this fixed field list. A subclass instance therefore throws instead of being
      // partly written.
      if (value.GetType() != typeof (global::proto.PbRankHistoryItem)) {
        global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof (global::proto.PbRankHistoryItem), value.GetType());
      }
      // A zero season writes nothing, so the reader never touches the field and keeps whatever the
      // target object holds. For season 5, the output is the header byte 0x08 ((1 << 3) | Variant
      // 0) followed by the varint 0x05.
      int season_ = value.season;
      if (season_ != 0) {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32(season_, dest);
      }
      int rank_level_ = value.rank_level;
      if (rank_level_ != 0) {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32(rank_level_, dest);
      }
      int rank_max_level_ = value.rank_max_level;
      if (rank_max_level_ != 0) {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32(rank_max_level_, dest);
      }
      int played_rounds_ = value.played_rounds;
      if (played_rounds_ != 0) {
        // Field numbers above 15 need a two-byte header. For field 100 the key is (100 << 3) | 0 =
        // 800, which varint-encodes as 0xA0 0x06.
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(100, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32(played_rounds_, dest);
      }
      int won_rounds_ = value.won_rounds;
      if (won_rounds_ != 0) {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(101, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32(won_rounds_, dest);
      }
      int top_win_streak_ = value.top_win_streak;
      if (top_win_streak_ != 0) {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(102, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32(top_win_streak_, dest);
      }
      // A null list and an empty list both produce no output, so the reader cannot tell them
      // apart. Each element gets its own field-200 header rather than one packed block.
      if (value.heros != null) {
        foreach (global::proto.PbGameHeroStat item in value.heros) {
          // WireType.String marks a length-delimited field. Here the key is (200 << 3) | 2 = 1602,
          // encoded as 0xC2 0x0C.
          global::ProtoBuf.ProtoWriter.WriteFieldHeader(200, global::ProtoBuf.WireType.String, dest);
          // StartSubItem prepares the length prefix and returns a token. The matching EndSubItem
          // below must receive this same token after the element's fields are written, so that the
          // prefix covers exactly those bytes.
          global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(item, dest);
          // Dispatches to the PbGameHeroStat overload by static type. Nesting recurses through the
          // same writer, and every level pairs its own StartSubItem and EndSubItem.
          global::client.serializer.Write(item, dest);
          global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
        }
      }
      // Unknown fields kept by a previous Read are written back after the known ones. A message
      // that was read and then rewritten therefore keeps fields this code does not understand.
      global::ProtoBuf.ProtoWriter.AppendExtensionData(value, dest);
    }
    /// <summary>
    /// Merges fields into value, or into a new item when value is null. The item is created lazily on the
    /// first field and once more after the loop, so an empty message still yields a non-null
    /// object.
    /// </summary>
    private static global::proto.PbRankHistoryItem Read(global::proto.PbRankHistoryItem value, global::ProtoBuf.ProtoReader source) {
      // ReadFieldHeader returns 0 at the end of the input, or at the end of the current
      // length-delimited sub-item when this Read is nested. That return value is what stops a
      // nested Read at its parent's boundary.
      for (int field; (field = source.ReadFieldHeader()) > 0; ) {
        // Every branch repeats the same create-if-null step before touching value. The object is
        // built only once a field actually arrives, and NoteObject registers it with the reader as
        // soon as it exists.
        if (field == 1) {
          if (value == null) {
            global::proto.PbRankHistoryItem created = new global::proto.PbRankHistoryItem();
            global::ProtoBuf.ProtoReader.NoteObject(created, source);
            value = created;
          }
          // If field 1 appears several times, each ReadInt32 overwrites the previous value, so the
          // last occurrence wins.
          value.season = source.ReadInt32();
        } else {
          if (field == 2) {
            if (value == null) {
              global::proto.PbRankHistoryItem created = new global::proto.PbRankHistoryItem();
              global::ProtoBuf.ProtoReader.NoteObject(created, source);
              value = created;
            }
            value.rank_level = source.ReadInt32();
          } else {
            if (field == 3) {
              if (value == null) {
                global::proto.PbRankHistoryItem created = new global::proto.PbRankHistoryItem();
                global::ProtoBuf.ProtoReader.NoteObject(created, source);
                value = created;
              }
              value.rank_max_level = source.ReadInt32();
            } else {
              if (field == 100) {
                if (value == null) {
                  global::proto.PbRankHistoryItem created = new global::proto.PbRankHistoryItem();
                  global::ProtoBuf.ProtoReader.NoteObject(created, source);
                  value = created;
                }
                value.played_rounds = source.ReadInt32();
              } else {
                if (field == 101) {
                  if (value == null) {
                    global::proto.PbRankHistoryItem created = new global::proto.PbRankHistoryItem();
                    global::ProtoBuf.ProtoReader.NoteObject(created, source);
                    value = created;
                  }
                  value.won_rounds = source.ReadInt32();
                } else {
                  if (field == 102) {
                    if (value == null) {
                      global::proto.PbRankHistoryItem created = new global::proto.PbRankHistoryItem();
                      global::ProtoBuf.ProtoReader.NoteObject(created, source);
                      value = created;
                    }
                    value.top_win_streak = source.ReadInt32();
                  } else {
                    if (field == 200) {
                      if (value == null) {
                        global::proto.PbRankHistoryItem created = new global::proto.PbRankHistoryItem();
                        global::ProtoBuf.ProtoReader.NoteObject(created, source);
                        value = created;
                      }
                      // The elements read below are added to the list obtained here, either the
                      // existing value.heros or a fresh list when that is null.
                      global::System.Collections.Generic.List<global::proto.PbGameHeroStat> list = value.heros;
                      if (list == null) {
                        list = new global::System.Collections.Generic.List<global::proto.PbGameHeroStat>();
                      }
                      // The current field number is captured so that TryReadFieldHeader consumes
                      // the next header only if it repeats this same field. Any other field number
                      // is left unread for the outer loop to dispatch.
                      int fieldNumber = source.FieldNumber;
                      do {
                        global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                        // Each element is read into a brand-new object (null target) rather than
                        // merged. Three consecutive field-200 entries therefore add three separate
                        // elements.
                        global::proto.PbGameHeroStat element = global::client.serializer.Read((global::proto.PbGameHeroStat)null, source);
                        global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                        list.Add(element);
                      } while (source.TryReadFieldHeader(fieldNumber));
                    } else {
                      // Even an unrecognised field forces the object into existence, because the
                      // extension data needs an instance to attach to.
                      if (value == null) {
                        global::proto.PbRankHistoryItem created = new global::proto.PbRankHistoryItem();
                        global::ProtoBuf.ProtoReader.NoteObject(created, source);
                        value = created;
                      }
                      // Stores the raw field with value, and the matching Write replays it through
                      // ProtoWriter.AppendExtensionData.
                      source.AppendExtensionData(value);
                    }
                  }
                }
              }
            }
          }
        }
      }
      if (value == null) {
        global::proto.PbRankHistoryItem created = new global::proto.PbRankHistoryItem();
        global::ProtoBuf.ProtoReader.NoteObject(created, source);
        value = created;
      }
      return value;
    }
    /// <summary>
    /// Writes a PbRankRewardSeasonInfo, which has two unsigned varint fields. Zero means absent,
    /// and a uint never takes the 10-byte encoding that negative Int32 values use.
    /// </summary>
    private static void Write(global::proto.PbRankRewardSeasonInfo value, global::ProtoBuf.ProtoWriter dest) {
      if (value.GetType() != typeof (global::proto.PbRankRewardSeasonInfo)) {
        global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof (global::proto.PbRankRewardSeasonInfo), value.GetType());
      }
      uint season_id_ = value.season_id;
      if (season_id_ != 0) {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteUInt32(season_id_, dest);
      }
      uint reward_level_ = value.reward_level;
      if (reward_level_ != 0) {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteUInt32(reward_level_, dest);
      }
      global::ProtoBuf.ProtoWriter.AppendExtensionData(value, dest);
    }
    /// <summary>
    /// Reads a PbRankRewardSeasonInfo with the same lazy-creation pattern as the other readers.
    /// Field 1 fills season_id and field 2 fills reward_level.
    /// </summary>
    private static global::proto.PbRankRewardSeasonInfo Read(global::proto.PbRankRewardSeasonInfo value, global::ProtoBuf.ProtoReader source) {
      for (int field; (field = source.ReadFieldHeader()) > 0; ) {
        if (field == 1) {
          if (value == null) {
            global::proto.PbRankRewardSeasonInfo created = new global::proto.PbRankRewardSeasonInfo();
            global::ProtoBuf.ProtoReader.NoteObject(created, source);
            value = created;
          }
          value.season_id = source.ReadUInt32();
        } else {
          if (field == 2) {
            if (value == null) {
              global::proto.PbRankRewardSeasonInfo created = new global::proto.PbRankRewardSeasonInfo();
              global::ProtoBuf.ProtoReader.NoteObject(created, source);
              value = created;
            }
            value.reward_level = source.ReadUInt32();
          } else {
            // Any field other than 1 or 2 goes to extension data rather than being discarded, so
            // it survives a later Write of this object.
            if (value == null) {
              global::proto.PbRankRewardSeasonInfo created = new global::proto.PbRankRewardSeasonInfo();
              global::ProtoBuf.ProtoReader.NoteObject(created, source);
              value = created;
            }
            source.AppendExtensionData(value);
          }
        }
      }
      // With no fields at all, which is a zero-length sub-item or empty input, the loop body never
      // runs. This final check still returns a fresh, registered object.
      if (value == null) {
        global::proto.PbRankRewardSeasonInfo created = new global::proto.PbRankRewardSeasonInfo();
        global::ProtoBuf.ProtoReader.NoteObject(created, source);
        value = created;
      }
      return value;
    }
    /// <summary>
    /// Writes a PbRoleActivityInfo. It mixes single nested messages (fields 1, 2, 4 and 6),
    /// repeated nested messages (fields 5, 7 and 9) and unsigned scalars (fields 3, 8 and 10), in
    /// ascending field order.
    /// </summary>
    private static void Write(global::proto.PbRoleActivityInfo value, global::ProtoBuf.ProtoWriter dest) {
      if (value.GetType() != typeof (global::proto.PbRoleActivityInfo)) {
        global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof (global::proto.PbRoleActivityInfo), value.GetType());
      }
      global::proto.PbActivity7days activity_7days_ = value.activity_7days;
      // A null sub-message is omitted entirely. A non-null one always yields at least its header
      // and length prefix, so the reader sees the field and sets the member.
      if (activity_7days_ != null) {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
        global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(activity_7days_, dest);
        global::client.serializer.Write(activity_7days_, dest);
        global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
      }
      global::proto.PbActivityDaily activity_daily_ = value.activity_daily;
      if (activity_daily_ != null) {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
        global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(activity_daily_, dest);
        global::client.serializer.Write(activity_daily_, dest);
        global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
      }
      uint red_point_ = value.red_point;
      if (red_point_ != 0) {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteUInt32(red_point_, dest);
      }
      global::proto.PbGrowthFundInfo activity_growthfund_ = value.activity_growthfund;
      if (activity_growthfund_ != null) {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.String, dest);
        global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(activity_growthfund_, dest);
        global::client.serializer.Write(activity_growthfund_, dest);
        global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
      }
      if (value.activity_operation != null) {
        // activity_operation (field 5) and activity_operation_ex (field 9) hold the same element
        // type but are separate fields. Their elements never mix on the wire.
        foreach (global::proto.PbRoleMission item in value.activity_operation) {
          global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.String, dest);
          global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(item, dest);
          global::client.serializer.Write(item, dest);
          global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
        }
      }
      global::proto.PbRoleBattleCard battle_card_ = value.battle_card;
      if (battle_card_ != null) {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.String, dest);
        global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(battle_card_, dest);
        global::client.serializer.Write(battle_card_, dest);
        global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
      }
      if (value.battle_card_list != null) {
        foreach (global::proto.PbBattleCard item in value.battle_card_list) {
          global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.String, dest);
          global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(item, dest);
          global::client.serializer.Write(item, dest);
          global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
        }
      }
      // A 64-bit unsigned varint can take up to 10 bytes. A value of 0 is skipped just like the
      // 32-bit fields.
      ulong activity_operation_red_point_ = value.activity_operation_red_point;
      if (activity_operation_red_point_ != 0) {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(8, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteUInt64(activity_operation_red_point_, dest);
      }
      if (value.activity_operation_ex != null) {
        foreach (global::proto.PbRoleMission item in value.activity_operation_ex) {
          global::ProtoBuf.ProtoWriter.WriteFieldHeader(9, global::ProtoBuf.WireType.String, dest);
          global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(item, dest);
          global::client.serializer.Write(item, dest);
          global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
        }
      }
      ulong activity_operation_ex_red_point_ = value.activity_operation_ex_red_point;
      if (activity_operation_ex_red_point_ != 0) {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(10, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteUInt64(activity_operation_ex_red_point_, dest);
      }
      // Extension data comes last here too, after field 10.
      global::ProtoBuf.ProtoWriter.AppendExtensionData(value, dest);
    }
    /// <summary>
    /// Reads a PbRoleActivityInfo. Single sub-messages are merged into what the target already
    /// holds, while repeated ones are read element by element into lists.
    /// </summary>
    private static global::proto.PbRoleActivityInfo Read(global::proto.PbRoleActivityInfo value, global::ProtoBuf.ProtoReader source) {
      for (int field; (field = source.ReadFieldHeader()) > 0; ) {
        if (field == 1) {
          if (value == null) {
            global::proto.PbRoleActivityInfo created = new global::proto.PbRoleActivityInfo();
            global::ProtoBuf.ProtoReader.NoteObject(created, source);
            value = created;
          }
          // The existing sub-object is passed into the nested Read so that its fields are merged
          // rather than replaced. If field 1 appears twice, the second occurrence updates the
          // object built by the first.
          global::proto.PbActivity7days existing = value.activity_7days;
          // The token bounds the nested Read to this field's length. EndSubItem must follow with
          // the same token before the outer loop reads the next header.
          global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
          global::proto.PbActivity7days merged = global::client.serializer.Read(existing, source);
          global::ProtoBuf.ProtoReader.EndSubItem(token, source);
          // The member is overwritten only when the nested Read returns an object, so a null
          // result leaves the current activity_7days unchanged.
          if (merged != null) {
            value.activity_7days = merged;
          }
        } else {
          if (field == 2) {
            if (value == null) {
              global::proto.PbRoleActivityInfo created = new global::proto.PbRoleActivityInfo();
              global::ProtoBuf.ProtoReader.NoteObject(created, source);
              value = created;
            }
            // Same merge-into-existing pattern as field 1, applied to activity_daily.
            global::proto.PbActivityDaily existing = value.activity_daily;
            global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
            global::proto.PbActivityDaily merged = global::client.serializer.Read(existing, source);
            global::ProtoBuf.ProtoReader.EndSubItem(token, source);
            if (merged != null) {
              value.activity_daily = merged;
            }
          } else {
            if (field == 3) {
              if (value == null) {
                global::proto.PbRoleActivityInfo created = new global::proto.PbRoleActivityInfo();
                global::ProtoBuf.ProtoReader.NoteObject(created, source);
                value = created;
              }
              value.red_point = source.ReadUInt32();
            } else {
              if (field == 4) {
                if (value == null) {
                  global::proto.PbRoleActivityInfo created = new global::proto.PbRoleActivityInfo();
                  global::ProtoBuf.ProtoReader.NoteObject(created, source);
                  value = created;
                }
                // Same merge pattern for activity_growthfund, which is field 4.
                global::proto.PbGrowthFundInfo existing = value.activity_growthfund;
                global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                global::proto.PbGrowthFundInfo merged = global::client.serializer.Read(existing, source);
                global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                if (merged != null) {
                  value.activity_growthfund = merged;
                }
              } else {
                if (field == 5) {
                  if (value == null) {
                    global::proto.PbRoleActivityInfo created = new global::proto.PbRoleActivityInfo();
                    global::ProtoBuf.ProtoReader.NoteObject(created, source);
                    value = created;
                  }
                  // Repeated field 5 is read in one pass over consecutive entries. A later,
                  // non-adjacent run of field 5 re-enters this branch and starts from
                  // value.activity_operation again.
                  global::System.Collections.Generic.List<global::proto.PbRoleMission> list = value.activity_operation;
                  if (list == null) {
                    list = new global::System.Collections.Generic.List<global::proto.PbRoleMission>();
                  }
                  // Captured so that the loop stops as soon as the next header carries a different
                  // field number.
                  int fieldNumber = source.FieldNumber;
                  do {
                    global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                    global::proto.PbRoleMission element = global::client.serializer.Read((global::proto.PbRoleMission)null, source);
                    global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                    list.Add(element);
                  } while (source.TryReadFieldHeader(fieldNumber));
                } else {
                  if (field == 6) {
                    if (value == null) {
                      global::proto.PbRoleActivityInfo created = new global::proto.PbRoleActivityInfo();
                      global::ProtoBuf.ProtoReader.NoteObject(created, source);
                      value = created;
                    }
                    // Field 6 is a single PbRoleBattleCard merged into the existing battle_card,
                    // unlike field 7, which is a list of PbBattleCard elements.
                    global::proto.PbRoleBattleCard existing = value.battle_card;
                    global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                    global::proto.PbRoleBattleCard merged = global::client.serializer.Read(existing, source);
                    global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                    if (merged != null) {
                      value.battle_card = merged;
                    }
                  } else {
                    if (field == 7) {
                      if (value == null) {
                        global::proto.PbRoleActivityInfo created = new global::proto.PbRoleActivityInfo();
                        global::ProtoBuf.ProtoReader.NoteObject(created, source);
                        value = created;
                      }
                      // Each field-7 entry becomes a new PbBattleCard element, read with a null
                      // target.
                      global::System.Collections.Generic.List<global::proto.PbBattleCard> list = value.battle_card_list;
                      if (list == null) {
                        list = new global::System.Collections.Generic.List<global::proto.PbBattleCard>();
                      }
                      int fieldNumber = source.FieldNumber;
                      do {
                        global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                        global::proto.PbBattleCard element = global::client.serializer.Read((global::proto.PbBattleCard)null, source);
                        global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                        list.Add(element);
                      } while (source.TryReadFieldHeader(fieldNumber));
                    } else {
                      if (field == 8) {
                        if (value == null) {
                          global::proto.PbRoleActivityInfo created = new global::proto.PbRoleActivityInfo();
                          global::ProtoBuf.ProtoReader.NoteObject(created, source);
                          value = created;
                        }
                        // Reads the full 64-bit value, matching the WriteUInt64 used for field 8.
                        value.activity_operation_red_point = source.ReadUInt64();
                      } else {
                        if (field == 9) {
                          if (value == null) {
                            global::proto.PbRoleActivityInfo created = new global::proto.PbRoleActivityInfo();
                            global::ProtoBuf.ProtoReader.NoteObject(created, source);
                            value = created;
                          }
                          // Field 9 uses the same element type and reading pattern as field 5, but
                          // it targets activity_operation_ex.
                          global::System.Collections.Generic.List<global::proto.PbRoleMission> list = value.activity_operation_ex;
                          if (list == null) {
                            list = new global::System.Collections.Generic.List<global::proto.PbRoleMission>();
                          }
                          int fieldNumber = source.FieldNumber;
                          do {
                            global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                            global::proto.PbRoleMission element = global::client.serializer.Read((global::proto.PbRoleMission)null, source);
                            global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                            list.Add(element);
                          } while (source.TryReadFieldHeader(fieldNumber));
                        } else {
                          if (field == 10) {
                            if (value == null) {
                              global::proto.PbRoleActivityInfo created = new global::proto.PbRoleActivityInfo();
                              global::ProtoBuf.ProtoReader.NoteObject(created, source);
                              value = created;
                            }
                            // Reads the 64-bit value of field 10, the counterpart of
                            // activity_operation_red_point for the ex list.
                            value.activity_operation_ex_red_point = source.ReadUInt64();
                          } else {
                            // Unknown fields are preserved as extension data on the possibly
                            // just-created object.
                            if (value == null) {
                              global::proto.PbRoleActivityInfo created = new global::proto.PbRoleActivityInfo();
                              global::ProtoBuf.ProtoReader.NoteObject(created, source);
                              value = created;
                            }
                            source.AppendExtensionData(value);
                          }
                        }
                      }
                    }
                  }
                }
              }
            }
          }
        }
      }
      // An empty message still produces a registered instance, so callers, including the nested
      // merges above, receive a non-null result.
      if (value == null) {
        global::proto.PbRoleActivityInfo created = new global::proto.PbRoleActivityInfo();
        global::ProtoBuf.ProtoReader.NoteObject(created, source);
        value = created;
      }
      return value;
    }
    /// <summary>
    /// Writes a PbRoleBasicInfo. Field numbers are not contiguous (1 to 3, 6 to 11, 50 to 51, 100
    /// to 106, 200), and each one is written only when its value is non-zero or true.
    /// </summary>
    private static void Write(global::proto.PbRoleBasicInfo value, global::ProtoBuf.ProtoWriter dest) {
      if (value.GetType() != typeof (global::proto.PbRoleBasicInfo)) {
        global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof (global::proto.PbRoleBasicInfo), value.GetType());
      }
      // Negative Int32 values are encoded by WriteInt32 as 10-byte varints. For example, gold = -1
      // costs 1 header byte plus 10 value bytes, while gold = 1 costs 2 bytes in total.
      int gold_ = value.gold;
      if (gold_ != 0) {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32(gold_, dest);
      }
      int diamond_ = value.diamond;
      if (diamond_ != 0) {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32(diamond_, dest);
      }
      int coupon_ = value.coupon;
      if (coupon_ != 0) {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32(coupon_, dest);
      }
      int level_ = value.level;
      if (level_ != 0) {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32(level_, dest);
      }
      int exp_ = value.exp;
      if (exp_ != 0) {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32(exp_, dest);
      }
      // Fields 8 to 11 are unsigned. They use WriteUInt32, so a value such as 300 encodes as the
      // two bytes 0xAC 0x02 after its header.
      uint default_zone_ = value.default_zone;
      if (default_zone_ != 0) {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(8, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteUInt32(default_zone_, dest);
      }
      uint language_ = value.language;
      if (language_ != 0) {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(9, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteUInt32(language_, dest);
      }
      uint cur_action_ = value.cur_action;
      if (cur_action_ != 0) {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(10, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteUInt32(cur_action_, dest);
      }
      uint last_match_action_time_ = value.last_match_action_time;
      if (last_match_action_time_ != 0) {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(11, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteUInt32(last_match_action_time_, dest);
      }
      bool reject_friend_ = value.reject_friend;
      // A bool is written only when true, as a varint 1 under key (50 << 3) | 0 = 400, which takes
      // the two header bytes 0x90 0x03. A false value leaves the field absent.
      if (reject_friend_) {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(50, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteBoolean(reject_friend_, dest);
      }
      int friend_count_ = value.friend_count;
      if (friend_count_ != 0) {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(51, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32(friend_count_, dest);
      }
      // Fields 100 to 106 each need a two-byte header, as with field 100 in PbRankHistoryItem.
      int rune_chip_ = value.rune_chip;
      if (rune_chip_ != 0) {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(100, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32(rune_chip_, dest);
      }
      int rune2_rainbow_token_ = value.rune2_rainbow_token;
      if (rune2_rainbow_token_ != 0) {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(101, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32(rune2_rainbow_token_, dest);
      }
      int silver_key_ = value.silver_key;
      if (silver_key_ != 0) {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(102, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32(silver_key_, dest);
      }
      int gold_key_ = value.gold_key;
      if (gold_key_ != 0) {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(103, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32(gold_key_, dest);
      }
      int essence_ = value.essence;
      if (essence_ != 0) {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(104, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32(essence_, dest);
      }
      int energy_ = value.energy;
      if (energy_ != 0) {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(105, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32(energy_, dest);
      }
      int universal_runes_token_ = value.universal_runes_token;
      if (universal_runes_token_ != 0) {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(106, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32(universal_runes_token_, dest);
      }
      // Field 200 uses the Variant wire type here, so its key is (200 << 3) | 0 = 1600, encoded as
      // 0xC0 0x0C. This differs from the length-delimited field 200 in PbRankHistoryItem.
      int data_version_ = value.data_version;
      if (data_version_ != 0) {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(200, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32(data_version_, dest);
      }
      // Unknown fields stored on this object are emitted after data_version, as in every other
      // writer here.
      global::ProtoBuf.ProtoWriter.AppendExtensionData(value, dest);
    }
  }
}
