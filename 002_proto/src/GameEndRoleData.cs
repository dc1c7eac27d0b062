/*
 * Defines a protobuf-net message of optional scalar fields and one repeated unsigned list, laid
 * out in tag bands: 1 and 3 through 11, 100 through 103, 200 through 221, and 300 through 305.
 * Every field is read and written independently and no member is derived from another, so values
 * such as kill_and_assist and the rank fields are whatever the producer stored. Defaults are zero,
 * false or empty, and protobuf-net leaves those off the wire. Tags outside these bands, including
 * 2, end up in the extension object. ConsistentData carries instances of this class in its tag 1
 * list.
 */
using proto;
namespace proto {
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"GameEndRoleData")]
    public class GameEndRoleData : global::ProtoBuf.IExtensible {
        /// <summary>
        /// Receives every field read from input whose tag matches no member, for example a tag 2
        /// value, so re-encoding the object reproduces it. It is null until first requested with
        /// createIfMissing true.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;

        /// <summary>
        /// uid is the only 64-bit field. As an unsigned varint it takes 1 byte for values below 128
        /// and up to 10 bytes near ulong.MaxValue.
        /// </summary>
        private ulong _uid = 0;

        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"uid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue((ulong)0)]
        public ulong uid {
            get {
                return _uid;
            }
            set {
                _uid = value;
            }
        }

        private int _medal = 0;

        /// <summary>
        /// medal sits at tag 3, whose key is (3 &lt;&lt; 3) | 0 = 24, the single byte 0x18. A zero
        /// medal is omitted.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"medal", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(0)]
        public int medal {
            get {
                return _medal;
            }
            set {
                _medal = value;
            }
        }

        private int _game_result = 0;

        /// <summary>
        /// game_result is a signed int with plain TwosComplement, so a result of 1 costs two bytes
        /// (0x20 0x01), while -1 costs eleven: a one-byte key plus a ten-byte sign-extended varint.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"game_result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(0)]
        public int game_result {
            get {
                return _game_result;
            }
            set {
                _game_result = value;
            }
        }

        private uint _team_id = 0;

        /// <summary>
        /// team_id, hero_id, skin_id, client_sid and card_id are bare unsigned values with no
        /// checks. Zero is both the default and the unset marker, so a stored 0 reads back
        /// identical to an absent field.
        /// </summary>
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"team_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue((uint)0)]
        public uint team_id {
            get {
                return _team_id;
            }
            set {
                _team_id = value;
            }
        }

        private uint _hero_id = 0;

        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"hero_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue((uint)0)]
        public uint hero_id {
            get {
                return _hero_id;
            }
            set {
                _hero_id = value;
            }
        }

        private uint _skin_id = 0;

        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"skin_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue((uint)0)]
        public uint skin_id {
            get {
                return _skin_id;
            }
            set {
                _skin_id = value;
            }
        }

        private uint _client_sid = 0;

        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name = @"client_sid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue((uint)0)]
        public uint client_sid {
            get {
                return _client_sid;
            }
            set {
                _client_sid = value;
            }
        }

        private uint _card_id = 0;

        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name = @"card_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue((uint)0)]
        public uint card_id {
            get {
                return _card_id;
            }
            set {
                _card_id = value;
            }
        }

        private uint _talent_level = 0;

        /// <summary>
        /// talent_level is stored independently of talent_list, and nothing ties the level to the
        /// list's length; level 3 with an empty list serializes as is.
        /// </summary>
        [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name = @"talent_level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue((uint)0)]
        public uint talent_level {
            get {
                return _talent_level;
            }
            set {
                _talent_level = value;
            }
        }

        /// <summary>
        /// A read-only backing list that protobuf-net fills in place, so decoding into a used
        /// instance appends to the existing values instead of replacing them.
        /// </summary>
        private readonly global::System.Collections.Generic.List<uint> _talent_list = new global::System.Collections.Generic.List<uint>();

        /// <summary>
        /// No IsPacked is set, so each element is written with its own key 0x58 (tag 11, varint).
        /// The list [1, 2] becomes 0x58 0x01 0x58 0x02, four bytes in total, and an empty list
        /// writes nothing.
        /// </summary>
        [global::ProtoBuf.ProtoMember(11, Name = @"talent_list", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<uint> talent_list {
            get {
                return _talent_list;
            }
        }

        private bool _is_slack = false;

        /// <summary>
        /// Tags 100 and up need a two-byte key: is_slack at tag 100 gives 100 &lt;&lt; 3 = 800,
        /// written 0xA0 0x06. Only a true value is sent, which adds the byte 0x01.
        /// </summary>
        [global::ProtoBuf.ProtoMember(100, IsRequired = false, Name = @"is_slack", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(false)]
        public bool is_slack {
            get {
                return _is_slack;
            }
            set {
                _is_slack = value;
            }
        }

        private bool _is_mvp = false;

        /// <summary>
        /// This is_mvp is separate from the is_mvp flag on GameAllStatReport. No code links the
        /// two, so each has to be set wherever they are meant to agree.
        /// </summary>
        [global::ProtoBuf.ProtoMember(101, IsRequired = false, Name = @"is_mvp", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(false)]
        public bool is_mvp {
            get {
                return _is_mvp;
            }
            set {
                _is_mvp = value;
            }
        }

        private int _mvp_rank = 0;

        /// <summary>
        /// mvp_rank and mvp_score are signed ints kept exactly as given. Neither is computed from
        /// the stat fields below, and a negative score takes ten value bytes.
        /// </summary>
        [global::ProtoBuf.ProtoMember(102, IsRequired = false, Name = @"mvp_rank", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(0)]
        public int mvp_rank {
            get {
                return _mvp_rank;
            }
            set {
                _mvp_rank = value;
            }
        }

        private int _mvp_score = 0;

        [global::ProtoBuf.ProtoMember(103, IsRequired = false, Name = @"mvp_score", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(0)]
        public int mvp_score {
            get {
                return _mvp_score;
            }
            set {
                _mvp_score = value;
            }
        }

        private uint _kill_and_assist = 0;

        /// <summary>
        /// kill_and_assist opens the 200 band with key 200 &lt;&lt; 3 = 1600, written 0xC0 0x0C.
        /// The class stores it alongside separate death and assist fields without checking it
        /// against either.
        /// </summary>
        [global::ProtoBuf.ProtoMember(200, IsRequired = false, Name = @"kill_and_assist", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue((uint)0)]
        public uint kill_and_assist {
            get {
                return _kill_and_assist;
            }
            set {
                _kill_and_assist = value;
            }
        }

        /// <summary>
        /// death is a uint here, while GameAllStatReport holds a field named dead at tag 12.
        /// Because the names and tags differ, copying between the two messages is done field by
        /// field.
        /// </summary>
        private uint _death = 0;

        [global::ProtoBuf.ProtoMember(201, IsRequired = false, Name = @"death", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue((uint)0)]
        public uint death {
            get {
                return _death;
            }
            set {
                _death = value;
            }
        }

        private uint _assist = 0;

        [global::ProtoBuf.ProtoMember(202, IsRequired = false, Name = @"assist", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue((uint)0)]
        public uint assist {
            get {
                return _assist;
            }
            set {
                _assist = value;
            }
        }

        private uint _total_damage = 0;

        /// <summary>
        /// These uint totals share names with fields in GameAllStatReport but sit at tags 203 to
        /// 205 instead of 14 to 16. The two messages are therefore not wire-compatible even where
        /// the field names match.
        /// </summary>
        [global::ProtoBuf.ProtoMember(203, IsRequired = false, Name = @"total_damage", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue((uint)0)]
        public uint total_damage {
            get {
                return _total_damage;
            }
            set {
                _total_damage = value;
            }
        }

        private uint _total_cure = 0;

        [global::ProtoBuf.ProtoMember(204, IsRequired = false, Name = @"total_cure", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue((uint)0)]
        public uint total_cure {
            get {
                return _total_cure;
            }
            set {
                _total_cure = value;
            }
        }

        private uint _total_damaged = 0;

        [global::ProtoBuf.ProtoMember(205, IsRequired = false, Name = @"total_damaged", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue((uint)0)]
        public uint total_damaged {
            get {
                return _total_damaged;
            }
            set {
                _total_damaged = value;
            }
        }

        private uint _join_battle_rate = 0;

        /// <summary>
        /// No range is enforced on join_battle_rate, and the full uint range round-trips unchanged.
        /// </summary>
        [global::ProtoBuf.ProtoMember(206, IsRequired = false, Name = @"join_battle_rate", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue((uint)0)]
        public uint join_battle_rate {
            get {
                return _join_battle_rate;
            }
            set {
                _join_battle_rate = value;
            }
        }

        private int _objective_time = 0;

        /// <summary>
        /// objective_time through tower_destroyed switch to signed int. A negative value is legal
        /// at the type level but costs a ten-byte varint.
        /// </summary>
        [global::ProtoBuf.ProtoMember(207, IsRequired = false, Name = @"objective_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(0)]
        public int objective_time {
            get {
                return _objective_time;
            }
            set {
                _objective_time = value;
            }
        }

        private int _professional_data = 0;

        [global::ProtoBuf.ProtoMember(208, IsRequired = false, Name = @"professional_data", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(0)]
        public int professional_data {
            get {
                return _professional_data;
            }
            set {
                _professional_data = value;
            }
        }

        private int _occupied = 0;

        [global::ProtoBuf.ProtoMember(209, IsRequired = false, Name = @"occupied", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(0)]
        public int occupied {
            get {
                return _occupied;
            }
            set {
                _occupied = value;
            }
        }

        private int _tower_destroyed = 0;

        [global::ProtoBuf.ProtoMember(210, IsRequired = false, Name = @"tower_destroyed", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(0)]
        public int tower_destroyed {
            get {
                return _tower_destroyed;
            }
            set {
                _tower_destroyed = value;
            }
        }

        private uint _cure_teammate = 0;

        /// <summary>
        /// cure_teammate is unsigned again, between signed neighbours. Assigning it from a signed
        /// source needs an explicit cast, and in an unchecked context -1 wraps to 4294967295.
        /// </summary>
        [global::ProtoBuf.ProtoMember(211, IsRequired = false, Name = @"cure_teammate", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue((uint)0)]
        public uint cure_teammate {
            get {
                return _cure_teammate;
            }
            set {
                _cure_teammate = value;
            }
        }

        private int _conti_kill = 0;

        [global::ProtoBuf.ProtoMember(212, IsRequired = false, Name = @"conti_kill", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(0)]
        public int conti_kill {
            get {
                return _conti_kill;
            }
            set {
                _conti_kill = value;
            }
        }

        /// <summary>
        /// hp_50_kill sits at tag 213, whose key is 1704, written 0xA8 0x0D. It stands apart from
        /// conti_kill, and no member derives one from the other.
        /// </summary>
        private int _hp_50_kill = 0;

        [global::ProtoBuf.ProtoMember(213, IsRequired = false, Name = @"hp_50_kill", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(0)]
        public int hp_50_kill {
            get {
                return _hp_50_kill;
            }
            set {
                _hp_50_kill = value;
            }
        }

        private int _boss_summoned = 0;

        /// <summary>
        /// boss_summoned, convoyed and supply_destroyed reuse the names of GameAllStatReport tags
        /// 25 to 27 but sit at tags 214 to 216, so data moves between the messages field by field,
        /// not by re-parsing.
        /// </summary>
        [global::ProtoBuf.ProtoMember(214, IsRequired = false, Name = @"boss_summoned", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(0)]
        public int boss_summoned {
            get {
                return _boss_summoned;
            }
            set {
                _boss_summoned = value;
            }
        }

        private int _convoyed = 0;

        [global::ProtoBuf.ProtoMember(215, IsRequired = false, Name = @"convoyed", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(0)]
        public int convoyed {
            get {
                return _convoyed;
            }
            set {
                _convoyed = value;
            }
        }

        private int _supply_destroyed = 0;

        [global::ProtoBuf.ProtoMember(216, IsRequired = false, Name = @"supply_destroyed", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(0)]
        public int supply_destroyed {
            get {
                return _supply_destroyed;
            }
            set {
                _supply_destroyed = value;
            }
        }

        private int _legendary = 0;

        /// <summary>
        /// legendary is a plain signed count at tag 217. Like its neighbours, zero is omitted on
        /// write and an absent field reads back as zero.
        /// </summary>
        [global::ProtoBuf.ProtoMember(217, IsRequired = false, Name = @"legendary", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(0)]
        public int legendary {
            get {
                return _legendary;
            }
            set {
                _legendary = value;
            }
        }

        private int _triple_kill = 0;

        /// <summary>
        /// triple_kill, quadra_kill and penta_kill are independent counters, and the class does not
        /// keep them consistent with conti_kill or with each other.
        /// </summary>
        [global::ProtoBuf.ProtoMember(218, IsRequired = false, Name = @"triple_kill", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(0)]
        public int triple_kill {
            get {
                return _triple_kill;
            }
            set {
                _triple_kill = value;
            }
        }

        private int _quadra_kill = 0;

        [global::ProtoBuf.ProtoMember(219, IsRequired = false, Name = @"quadra_kill", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(0)]
        public int quadra_kill {
            get {
                return _quadra_kill;
            }
            set {
                _quadra_kill = value;
            }
        }

        private int _penta_kill = 0;

        [global::ProtoBuf.ProtoMember(220, IsRequired = false, Name = @"penta_kill", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(0)]
        public int penta_kill {
            get {
                return _penta_kill;
            }
            set {
                _penta_kill = value;
            }
        }

        private int _damage_to_tower = 0;

        /// <summary>
        /// damage_to_tower is a signed int while total_damage is a uint, so adding the two in C#
        /// promotes the result to long. Any combined figure is computed by the caller.
        /// </summary>
        [global::ProtoBuf.ProtoMember(221, IsRequired = false, Name = @"damage_to_tower", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(0)]
        public int damage_to_tower {
            get {
                return _damage_to_tower;
            }
            set {
                _damage_to_tower = value;
            }
        }

        private int _rank_kill_and_assist = 0;

        /// <summary>
        /// The 300 band starts here with key 300 &lt;&lt; 3 = 2400, written 0xE0 0x12. These rank
        /// fields are stored values, not computed from the 200-band stats, and 0 serves as both the
        /// default and the unset rank.
        /// </summary>
        [global::ProtoBuf.ProtoMember(300, IsRequired = false, Name = @"rank_kill_and_assist", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(0)]
        public int rank_kill_and_assist {
            get {
                return _rank_kill_and_assist;
            }
            set {
                _rank_kill_and_assist = value;
            }
        }

        private int _rank_death = 0;

        [global::ProtoBuf.ProtoMember(301, IsRequired = false, Name = @"rank_death", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(0)]
        public int rank_death {
            get {
                return _rank_death;
            }
            set {
                _rank_death = value;
            }
        }

        private int _rank_damage = 0;

        [global::ProtoBuf.ProtoMember(302, IsRequired = false, Name = @"rank_damage", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(0)]
        public int rank_damage {
            get {
                return _rank_damage;
            }
            set {
                _rank_damage = value;
            }
        }

        private int _rank_damaged = 0;

        [global::ProtoBuf.ProtoMember(303, IsRequired = false, Name = @"rank_damaged", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(0)]
        public int rank_damaged {
            get {
                return _rank_damaged;
            }
            set {
                _rank_damaged = value;
            }
        }

        private int _rank_heal = 0;

        [global::ProtoBuf.ProtoMember(304, IsRequired = false, Name = @"rank_heal", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(0)]
        public int rank_heal {
            get {
                return _rank_heal;
            }
            set {
                _rank_heal = value;
            }
        }

        private bool _is_king = false;

        /// <summary>
        /// is_king holds the highest tag, 305, whose key 2440 still fits in two bytes (0x88 0x13).
        /// A true flag therefore costs three bytes: 0x88 0x13 0x01.
        /// </summary>
        [global::ProtoBuf.ProtoMember(305, IsRequired = false, Name = @"is_king", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(false)]
        public bool is_king {
            get {
                return _is_king;
            }
            set {
                _is_king = value;
            }
        }

        /// <summary>
        /// This is an explicit IExtensible member, so only the serializer or code holding an
        /// IExtensible reference reaches it. The helper creates an extension and stores it through
        /// the ref only when createIfMissing is true.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
