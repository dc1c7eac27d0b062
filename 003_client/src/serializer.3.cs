using System;
using System.Collections.Generic;
using ProtoBuf.Meta;
using ProtoBuf;
namespace client {
  public sealed partial class serializer: global::ProtoBuf.Meta.TypeModel {
    /// <summary>
    /// Serializes a rank history item as protobuf fields 1-3, 100-102 and 200; the field numbers
    /// are the wire contract and must match the reader below and the peer's schema, so renumbering
    /// one breaks decoding on the other side.
    /// </summary>
    private static void Write(global::proto.PbRankHistoryItem a, global::ProtoBuf.ProtoWriter b) {
      // Only the exact type is accepted, because this writer knows only these fields and a
      // subclass's extra members would be dropped silently; a subtype throws instead.
      if (a.GetType() != typeof (global::proto.PbRankHistoryItem)) {
        global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof (global::proto.PbRankHistoryItem), a.GetType());
      }
      // Zero is the proto3 default and is omitted from the stream, so a reader cannot tell an
      // explicit 0 from an absent field; both come back as 0.
      int c = a.season;
      if (c != 0) {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, b);
        global::ProtoBuf.ProtoWriter.WriteInt32(c, b);
      }
      int d = a.rank_level;
      if (d != 0) {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, b);
        global::ProtoBuf.ProtoWriter.WriteInt32(d, b);
      }
      int e = a.rank_max_level;
      if (e != 0) {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, b);
        global::ProtoBuf.ProtoWriter.WriteInt32(e, b);
      }
      int f = a.played_rounds;
      if (f != 0) {
        // Field numbers 16 and above take a two-byte header instead of one, so field 100 costs an
        // extra byte per message.
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(100, global::ProtoBuf.WireType.Variant, b);
        global::ProtoBuf.ProtoWriter.WriteInt32(f, b);
      }
      int g = a.won_rounds;
      if (g != 0) {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(101, global::ProtoBuf.WireType.Variant, b);
        global::ProtoBuf.ProtoWriter.WriteInt32(g, b);
      }
      int h = a.top_win_streak;
      if (h != 0) {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(102, global::ProtoBuf.WireType.Variant, b);
        global::ProtoBuf.ProtoWriter.WriteInt32(h, b);
      }
      // A null list and an empty list both write nothing, and each reads back as the default the
      // constructor gives, not necessarily null.
      if (a.heros != null) {
        // Each element is written as its own length-delimited field 200 rather than as one packed
        // block, which is the only form allowed for message elements.
        foreach (global::proto.PbGameHeroStat j in a.heros) {
          global::ProtoBuf.ProtoWriter.WriteFieldHeader(200, global::ProtoBuf.WireType.String, b);
          // The start token must be passed to the matching end call so the writer can back-fill
          // this element's length prefix; a mismatched or skipped end call corrupts every byte
          // after it.
          global::ProtoBuf.SubItemToken k = global::ProtoBuf.ProtoWriter.StartSubItem(j, b);
          global::client.serializer.Write(j, b);
          global::ProtoBuf.ProtoWriter.EndSubItem(k, b);
        }
      }
      // Fields kept from an earlier read that this build did not recognize are written back out
      // last, so a round trip through an older client keeps newer fields.
      global::ProtoBuf.ProtoWriter.AppendExtensionData(a, b);
    }
    /// <summary>
    /// Merges fields into a, or into a new item when a is null. The item is created lazily on the
    /// first field and once more after the loop, so an empty message still yields a non-null
    /// object.
    /// </summary>
    private static global::proto.PbRankHistoryItem Read(global::proto.PbRankHistoryItem a, global::ProtoBuf.ProtoReader b) {
      // ReadFieldHeader returns 0 at the end of the current message or sub-item, which ends the
      // loop.
      for (int c; (c = b.ReadFieldHeader()) > 0; ) {
        if (c == 1) {
          if (a == null) {
            global::proto.PbRankHistoryItem d = new global::proto.PbRankHistoryItem();
            // The new object is registered with the reader before any fields are filled, which
            // keeps reference tracking consistent for objects met later in the stream.
            global::ProtoBuf.ProtoReader.NoteObject(d, b);
            a = d;
          }
          // A later occurrence of the same field overwrites an earlier one, following protobuf's
          // last-value-wins rule for scalars.
          a.season = b.ReadInt32();
        } else {
          if (c == 2) {
            if (a == null) {
              global::proto.PbRankHistoryItem d = new global::proto.PbRankHistoryItem();
              global::ProtoBuf.ProtoReader.NoteObject(d, b);
              a = d;
            }
            a.rank_level = b.ReadInt32();
          } else {
            if (c == 3) {
              if (a == null) {
                global::proto.PbRankHistoryItem d = new global::proto.PbRankHistoryItem();
                global::ProtoBuf.ProtoReader.NoteObject(d, b);
                a = d;
              }
              a.rank_max_level = b.ReadInt32();
            } else {
              if (c == 100) {
                if (a == null) {
                  global::proto.PbRankHistoryItem d = new global::proto.PbRankHistoryItem();
                  global::ProtoBuf.ProtoReader.NoteObject(d, b);
                  a = d;
                }
                a.played_rounds = b.ReadInt32();
              } else {
                if (c == 101) {
                  if (a == null) {
                    global::proto.PbRankHistoryItem d = new global::proto.PbRankHistoryItem();
                    global::ProtoBuf.ProtoReader.NoteObject(d, b);
                    a = d;
                  }
                  a.won_rounds = b.ReadInt32();
                } else {
                  if (c == 102) {
                    if (a == null) {
                      global::proto.PbRankHistoryItem d = new global::proto.PbRankHistoryItem();
                      global::ProtoBuf.ProtoReader.NoteObject(d, b);
                      a = d;
                    }
                    a.top_win_streak = b.ReadInt32();
                  } else {
                    if (c == 200) {
                      if (a == null) {
                        global::proto.PbRankHistoryItem d = new global::proto.PbRankHistoryItem();
                        global::ProtoBuf.ProtoReader.NoteObject(d, b);
                        a = d;
                      }
                      // Elements are appended to any existing list, so merging into an object that
                      // already holds heros adds to them instead of replacing them.
                      global::System.Collections.Generic.List<global::proto.PbGameHeroStat> n = a.heros;
                      if (n == null) {
                        n = new global::System.Collections.Generic.List<global::proto.PbGameHeroStat>();
                      }
                      // Runs of the same repeated field are consumed here in one loop;
                      // TryReadFieldHeader only advances when the next header has this same
                      // number, otherwise it leaves the header for the outer loop.
                      int o = b.FieldNumber;
                      do {
                        global::ProtoBuf.SubItemToken q = global::ProtoBuf.ProtoReader.StartSubItem(b);
                        // Each element is read into a fresh object because null is passed, so
                        // elements are never merged with earlier ones.
                        global::proto.PbGameHeroStat r = global::client.serializer.Read((global::proto.PbGameHeroStat)null, b);
                        global::ProtoBuf.ProtoReader.EndSubItem(q, b);
                        n.Add(r);
                      } while (b.TryReadFieldHeader(o));
                    } else {
                      // An unknown field number is kept as extension data instead of being
                      // skipped, so the writer above can emit it again.
                      if (a == null) {
                        global::proto.PbRankHistoryItem d = new global::proto.PbRankHistoryItem();
                        global::ProtoBuf.ProtoReader.NoteObject(d, b);
                        a = d;
                      }
                      b.AppendExtensionData(a);
                    }
                  }
                }
              }
            }
          }
        }
      }
      if (a == null) {
        global::proto.PbRankHistoryItem d = new global::proto.PbRankHistoryItem();
        global::ProtoBuf.ProtoReader.NoteObject(d, b);
        a = d;
      }
      return a;
    }
    /// <summary>
    /// Writes the season id and reward level as unsigned varints, fields 1 and 2, each omitted when
    /// zero.
    /// </summary>
    private static void Write(global::proto.PbRankRewardSeasonInfo a, global::ProtoBuf.ProtoWriter b) {
      if (a.GetType() != typeof (global::proto.PbRankRewardSeasonInfo)) {
        global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof (global::proto.PbRankRewardSeasonInfo), a.GetType());
      }
      uint c = a.season_id;
      if (c != 0) {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, b);
        global::ProtoBuf.ProtoWriter.WriteUInt32(c, b);
      }
      uint d = a.reward_level;
      if (d != 0) {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, b);
        global::ProtoBuf.ProtoWriter.WriteUInt32(d, b);
      }
      global::ProtoBuf.ProtoWriter.AppendExtensionData(a, b);
    }
    /// <summary>
    /// Same lazy-create and merge pattern as the rank history reader; unknown fields go to
    /// extension data.
    /// </summary>
    private static global::proto.PbRankRewardSeasonInfo Read(global::proto.PbRankRewardSeasonInfo a, global::ProtoBuf.ProtoReader b) {
      for (int c; (c = b.ReadFieldHeader()) > 0; ) {
        if (c == 1) {
          if (a == null) {
            global::proto.PbRankRewardSeasonInfo d = new global::proto.PbRankRewardSeasonInfo();
            global::ProtoBuf.ProtoReader.NoteObject(d, b);
            a = d;
          }
          a.season_id = b.ReadUInt32();
        } else {
          if (c == 2) {
            if (a == null) {
              global::proto.PbRankRewardSeasonInfo d = new global::proto.PbRankRewardSeasonInfo();
              global::ProtoBuf.ProtoReader.NoteObject(d, b);
              a = d;
            }
            a.reward_level = b.ReadUInt32();
          } else {
            if (a == null) {
              global::proto.PbRankRewardSeasonInfo d = new global::proto.PbRankRewardSeasonInfo();
              global::ProtoBuf.ProtoReader.NoteObject(d, b);
              a = d;
            }
            b.AppendExtensionData(a);
          }
        }
      }
      if (a == null) {
        global::proto.PbRankRewardSeasonInfo d = new global::proto.PbRankRewardSeasonInfo();
        global::ProtoBuf.ProtoReader.NoteObject(d, b);
        a = d;
      }
      return a;
    }
    /// <summary>
    /// Writes the activity container. Nested messages are omitted when null and repeated lists
    /// write one length-delimited field per element.
    /// </summary>
    private static void Write(global::proto.PbRoleActivityInfo a, global::ProtoBuf.ProtoWriter b) {
      if (a.GetType() != typeof (global::proto.PbRoleActivityInfo)) {
        global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof (global::proto.PbRoleActivityInfo), a.GetType());
      }
      global::proto.PbActivity7days c = a.activity_7days;
      if (c != null) {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, b);
        global::ProtoBuf.SubItemToken d = global::ProtoBuf.ProtoWriter.StartSubItem(c, b);
        global::client.serializer.Write(c, b);
        global::ProtoBuf.ProtoWriter.EndSubItem(d, b);
      }
      global::proto.PbActivityDaily e = a.activity_daily;
      if (e != null) {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, b);
        global::ProtoBuf.SubItemToken f = global::ProtoBuf.ProtoWriter.StartSubItem(e, b);
        global::client.serializer.Write(e, b);
        global::ProtoBuf.ProtoWriter.EndSubItem(f, b);
      }
      // The red-point values are plain unsigned varints; 64-bit fields 8 and 10 can take up to ten
      // bytes each when large.
      uint g = a.red_point;
      if (g != 0) {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, b);
        global::ProtoBuf.ProtoWriter.WriteUInt32(g, b);
      }
      global::proto.PbGrowthFundInfo h = a.activity_growthfund;
      if (h != null) {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.String, b);
        global::ProtoBuf.SubItemToken i = global::ProtoBuf.ProtoWriter.StartSubItem(h, b);
        global::client.serializer.Write(h, b);
        global::ProtoBuf.ProtoWriter.EndSubItem(i, b);
      }
      if (a.activity_operation != null) {
        foreach (global::proto.PbRoleMission k in a.activity_operation) {
          global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.String, b);
          global::ProtoBuf.SubItemToken l = global::ProtoBuf.ProtoWriter.StartSubItem(k, b);
          global::client.serializer.Write(k, b);
          global::ProtoBuf.ProtoWriter.EndSubItem(l, b);
        }
      }
      global::proto.PbRoleBattleCard m = a.battle_card;
      if (m != null) {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.String, b);
        global::ProtoBuf.SubItemToken n = global::ProtoBuf.ProtoWriter.StartSubItem(m, b);
        global::client.serializer.Write(m, b);
        global::ProtoBuf.ProtoWriter.EndSubItem(n, b);
      }
      if (a.battle_card_list != null) {
        foreach (global::proto.PbBattleCard p in a.battle_card_list) {
          global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.String, b);
          global::ProtoBuf.SubItemToken q = global::ProtoBuf.ProtoWriter.StartSubItem(p, b);
          global::client.serializer.Write(p, b);
          global::ProtoBuf.ProtoWriter.EndSubItem(q, b);
        }
      }
      ulong r = a.activity_operation_red_point;
      if (r != 0) {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(8, global::ProtoBuf.WireType.Variant, b);
        global::ProtoBuf.ProtoWriter.WriteUInt64(r, b);
      }
      if (a.activity_operation_ex != null) {
        foreach (global::proto.PbRoleMission t in a.activity_operation_ex) {
          global::ProtoBuf.ProtoWriter.WriteFieldHeader(9, global::ProtoBuf.WireType.String, b);
          global::ProtoBuf.SubItemToken u = global::ProtoBuf.ProtoWriter.StartSubItem(t, b);
          global::client.serializer.Write(t, b);
          global::ProtoBuf.ProtoWriter.EndSubItem(u, b);
        }
      }
      ulong v = a.activity_operation_ex_red_point;
      if (v != 0) {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(10, global::ProtoBuf.WireType.Variant, b);
        global::ProtoBuf.ProtoWriter.WriteUInt64(v, b);
      }
      global::ProtoBuf.ProtoWriter.AppendExtensionData(a, b);
    }
    /// <summary>
    /// Singular nested messages are merged into the existing instance: the current value is passed
    /// into Read, so fields missing from the stream keep their old contents.
    /// </summary>
    private static global::proto.PbRoleActivityInfo Read(global::proto.PbRoleActivityInfo a, global::ProtoBuf.ProtoReader b) {
      for (int c; (c = b.ReadFieldHeader()) > 0; ) {
        if (c == 1) {
          if (a == null) {
            global::proto.PbRoleActivityInfo d = new global::proto.PbRoleActivityInfo();
            global::ProtoBuf.ProtoReader.NoteObject(d, b);
            a = d;
          }
          global::proto.PbActivity7days e = a.activity_7days;
          global::ProtoBuf.SubItemToken f = global::ProtoBuf.ProtoReader.StartSubItem(b);
          global::proto.PbActivity7days g = global::client.serializer.Read(e, b);
          global::ProtoBuf.ProtoReader.EndSubItem(f, b);
          // The result replaces the property only when non-null, so an existing child is never
          // cleared by this path.
          if (g != null) {
            a.activity_7days = g;
          }
        } else {
          if (c == 2) {
            if (a == null) {
              global::proto.PbRoleActivityInfo d = new global::proto.PbRoleActivityInfo();
              global::ProtoBuf.ProtoReader.NoteObject(d, b);
              a = d;
            }
            global::proto.PbActivityDaily h = a.activity_daily;
            global::ProtoBuf.SubItemToken i = global::ProtoBuf.ProtoReader.StartSubItem(b);
            global::proto.PbActivityDaily j = global::client.serializer.Read(h, b);
            global::ProtoBuf.ProtoReader.EndSubItem(i, b);
            if (j != null) {
              a.activity_daily = j;
            }
          } else {
            if (c == 3) {
              if (a == null) {
                global::proto.PbRoleActivityInfo d = new global::proto.PbRoleActivityInfo();
                global::ProtoBuf.ProtoReader.NoteObject(d, b);
                a = d;
              }
              a.red_point = b.ReadUInt32();
            } else {
              if (c == 4) {
                if (a == null) {
                  global::proto.PbRoleActivityInfo d = new global::proto.PbRoleActivityInfo();
                  global::ProtoBuf.ProtoReader.NoteObject(d, b);
                  a = d;
                }
                global::proto.PbGrowthFundInfo l = a.activity_growthfund;
                global::ProtoBuf.SubItemToken m = global::ProtoBuf.ProtoReader.StartSubItem(b);
                global::proto.PbGrowthFundInfo n = global::client.serializer.Read(l, b);
                global::ProtoBuf.ProtoReader.EndSubItem(m, b);
                if (n != null) {
                  a.activity_growthfund = n;
                }
              } else {
                if (c == 5) {
                  if (a == null) {
                    global::proto.PbRoleActivityInfo d = new global::proto.PbRoleActivityInfo();
                    global::ProtoBuf.ProtoReader.NoteObject(d, b);
                    a = d;
                  }
                  // Fields 5 and 9 both hold PbRoleMission elements but go to separate lists;
                  // mixing up their numbers would move missions between the two lists without any
                  // error.
                  global::System.Collections.Generic.List<global::proto.PbRoleMission> o = a.activity_operation;
                  if (o == null) {
                    o = new global::System.Collections.Generic.List<global::proto.PbRoleMission>();
                  }
                  int p = b.FieldNumber;
                  do {
                    global::ProtoBuf.SubItemToken r = global::ProtoBuf.ProtoReader.StartSubItem(b);
                    global::proto.PbRoleMission s = global::client.serializer.Read((global::proto.PbRoleMission)null, b);
                    global::ProtoBuf.ProtoReader.EndSubItem(r, b);
                    o.Add(s);
                  } while (b.TryReadFieldHeader(p));
                } else {
                  if (c == 6) {
                    if (a == null) {
                      global::proto.PbRoleActivityInfo d = new global::proto.PbRoleActivityInfo();
                      global::ProtoBuf.ProtoReader.NoteObject(d, b);
                      a = d;
                    }
                    global::proto.PbRoleBattleCard t = a.battle_card;
                    global::ProtoBuf.SubItemToken u = global::ProtoBuf.ProtoReader.StartSubItem(b);
                    global::proto.PbRoleBattleCard v = global::client.serializer.Read(t, b);
                    global::ProtoBuf.ProtoReader.EndSubItem(u, b);
                    if (v != null) {
                      a.battle_card = v;
                    }
                  } else {
                    if (c == 7) {
                      if (a == null) {
                        global::proto.PbRoleActivityInfo d = new global::proto.PbRoleActivityInfo();
                        global::ProtoBuf.ProtoReader.NoteObject(d, b);
                        a = d;
                      }
                      global::System.Collections.Generic.List<global::proto.PbBattleCard> w = a.battle_card_list;
                      if (w == null) {
                        w = new global::System.Collections.Generic.List<global::proto.PbBattleCard>();
                      }
                      int x = b.FieldNumber;
                      do {
                        global::ProtoBuf.SubItemToken z = global::ProtoBuf.ProtoReader.StartSubItem(b);
                        global::proto.PbBattleCard aa = global::client.serializer.Read((global::proto.PbBattleCard)null, b);
                        global::ProtoBuf.ProtoReader.EndSubItem(z, b);
                        w.Add(aa);
                      } while (b.TryReadFieldHeader(x));
                    } else {
                      if (c == 8) {
                        if (a == null) {
                          global::proto.PbRoleActivityInfo d = new global::proto.PbRoleActivityInfo();
                          global::ProtoBuf.ProtoReader.NoteObject(d, b);
                          a = d;
                        }
                        a.activity_operation_red_point = b.ReadUInt64();
                      } else {
                        if (c == 9) {
                          if (a == null) {
                            global::proto.PbRoleActivityInfo d = new global::proto.PbRoleActivityInfo();
                            global::ProtoBuf.ProtoReader.NoteObject(d, b);
                            a = d;
                          }
                          global::System.Collections.Generic.List<global::proto.PbRoleMission> ab = a.activity_operation_ex;
                          if (ab == null) {
                            ab = new global::System.Collections.Generic.List<global::proto.PbRoleMission>();
                          }
                          int ac = b.FieldNumber;
                          do {
                            global::ProtoBuf.SubItemToken ae = global::ProtoBuf.ProtoReader.StartSubItem(b);
                            global::proto.PbRoleMission af = global::client.serializer.Read((global::proto.PbRoleMission)null, b);
                            global::ProtoBuf.ProtoReader.EndSubItem(ae, b);
                            ab.Add(af);
                          } while (b.TryReadFieldHeader(ac));
                        } else {
                          if (c == 10) {
                            if (a == null) {
                              global::proto.PbRoleActivityInfo d = new global::proto.PbRoleActivityInfo();
                              global::ProtoBuf.ProtoReader.NoteObject(d, b);
                              a = d;
                            }
                            a.activity_operation_ex_red_point = b.ReadUInt64();
                          } else {
                            if (a == null) {
                              global::proto.PbRoleActivityInfo d = new global::proto.PbRoleActivityInfo();
                              global::ProtoBuf.ProtoReader.NoteObject(d, b);
                              a = d;
                            }
                            b.AppendExtensionData(a);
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
      if (a == null) {
        global::proto.PbRoleActivityInfo d = new global::proto.PbRoleActivityInfo();
        global::ProtoBuf.ProtoReader.NoteObject(d, b);
        a = d;
      }
      return a;
    }
    /// <summary>
    /// Writes account data. Field numbers skip 4 and 5 and jump to 50, 100 and 200; those gaps are
    /// part of the wire format, so new fields must avoid numbers a peer may still decode as
    /// something else.
    /// </summary>
    private static void Write(global::proto.PbRoleBasicInfo a, global::ProtoBuf.ProtoWriter b) {
      if (a.GetType() != typeof (global::proto.PbRoleBasicInfo)) {
        global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof (global::proto.PbRoleBasicInfo), a.GetType());
      }
      // Signed int32 values are written as plain varints, not zigzag, so a negative balance takes
      // ten bytes on the wire; for example, -1 encodes as ten 0xFF-style bytes instead of one.
      int c = a.gold;
      if (c != 0) {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, b);
        global::ProtoBuf.ProtoWriter.WriteInt32(c, b);
      }
      int d = a.diamond;
      if (d != 0) {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, b);
        global::ProtoBuf.ProtoWriter.WriteInt32(d, b);
      }
      int e = a.coupon;
      if (e != 0) {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, b);
        global::ProtoBuf.ProtoWriter.WriteInt32(e, b);
      }
      int f = a.level;
      if (f != 0) {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Variant, b);
        global::ProtoBuf.ProtoWriter.WriteInt32(f, b);
      }
      int g = a.exp;
      if (g != 0) {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.Variant, b);
        global::ProtoBuf.ProtoWriter.WriteInt32(g, b);
      }
      uint h = a.default_zone;
      if (h != 0) {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(8, global::ProtoBuf.WireType.Variant, b);
        global::ProtoBuf.ProtoWriter.WriteUInt32(h, b);
      }
      uint i = a.language;
      if (i != 0) {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(9, global::ProtoBuf.WireType.Variant, b);
        global::ProtoBuf.ProtoWriter.WriteUInt32(i, b);
      }
      uint j = a.cur_action;
      if (j != 0) {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(10, global::ProtoBuf.WireType.Variant, b);
        global::ProtoBuf.ProtoWriter.WriteUInt32(j, b);
      }
      uint k = a.last_match_action_time;
      if (k != 0) {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(11, global::ProtoBuf.WireType.Variant, b);
        global::ProtoBuf.ProtoWriter.WriteUInt32(k, b);
      }
      // Only true is written, because false is the default and a reader treats an absent field as
      // false.
      bool l = a.reject_friend;
      if (l) {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(50, global::ProtoBuf.WireType.Variant, b);
        global::ProtoBuf.ProtoWriter.WriteBoolean(l, b);
      }
      int m = a.friend_count;
      if (m != 0) {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(51, global::ProtoBuf.WireType.Variant, b);
        global::ProtoBuf.ProtoWriter.WriteInt32(m, b);
      }
      int n = a.rune_chip;
      if (n != 0) {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(100, global::ProtoBuf.WireType.Variant, b);
        global::ProtoBuf.ProtoWriter.WriteInt32(n, b);
      }
      int o = a.rune2_rainbow_token;
      if (o != 0) {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(101, global::ProtoBuf.WireType.Variant, b);
        global::ProtoBuf.ProtoWriter.WriteInt32(o, b);
      }
      int p = a.silver_key;
      if (p != 0) {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(102, global::ProtoBuf.WireType.Variant, b);
        global::ProtoBuf.ProtoWriter.WriteInt32(p, b);
      }
      int q = a.gold_key;
      if (q != 0) {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(103, global::ProtoBuf.WireType.Variant, b);
        global::ProtoBuf.ProtoWriter.WriteInt32(q, b);
      }
      int r = a.essence;
      if (r != 0) {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(104, global::ProtoBuf.WireType.Variant, b);
        global::ProtoBuf.ProtoWriter.WriteInt32(r, b);
      }
      int s = a.energy;
      if (s != 0) {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(105, global::ProtoBuf.WireType.Variant, b);
        global::ProtoBuf.ProtoWriter.WriteInt32(s, b);
      }
      int t = a.universal_runes_token;
      if (t != 0) {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(106, global::ProtoBuf.WireType.Variant, b);
        global::ProtoBuf.ProtoWriter.WriteInt32(t, b);
      }
      int u = a.data_version;
      if (u != 0) {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(200, global::ProtoBuf.WireType.Variant, b);
        global::ProtoBuf.ProtoWriter.WriteInt32(u, b);
      }
      global::ProtoBuf.ProtoWriter.AppendExtensionData(a, b);
    }
  }
}
