/*
 * Defines a protobuf-net message made of a flat set of unsigned, signed and boolean fields under
 * tags 11 through 27, plus a repeated nested SkillStat list under tag 31. SkillStat has its own
 * scalar fields under tags 1 through 6. Every scalar is optional with a zero, false or empty
 * default, so protobuf-net writes only the non-default values, and a freshly constructed instance
 * serializes to zero bytes. Each class keeps unrecognized incoming fields in its own extension
 * object, which its explicit IExtensible method hands to the serializer.
 */
using proto;
namespace proto {
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"GameAllStatReport")]
    public class GameAllStatReport : global::ProtoBuf.IExtensible {
        /// <summary>
        /// Holds fields read from input whose tags match no member here, such as a tag 28, so that
        /// a decode-then-encode pass writes them back. It stays null until the serializer first
        /// asks for it with createIfMissing set.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;

        private uint _kill = 0;

        /// <summary>
        /// Tags 11 to 15 fit a one-byte key: tag 11 as a varint gives (11 &lt;&lt; 3) | 0 = 88, so
        /// kill = 5 goes out as the two bytes 0x58 0x05. kill = 0 is not written at all, because it
        /// equals the declared default.
        /// </summary>
        [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name = @"kill", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue((uint)0)]
        public uint kill {
            get {
                return _kill;
            }
            set {
                _kill = value;
            }
        }

        private uint _dead = 0;

        [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name = @"dead", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue((uint)0)]
        public uint dead {
            get {
                return _dead;
            }
            set {
                _dead = value;
            }
        }

        private uint _assist = 0;

        [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name = @"assist", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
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
        /// The total fields are unsigned varints, so a value of 300 encodes as 0xAC 0x02. Casting a
        /// negative int into one of them in an unchecked context wraps it, so -1 becomes
        /// 4294967295, which then takes five bytes.
        /// </summary>
        [global::ProtoBuf.ProtoMember(14, IsRequired = false, Name = @"total_damage", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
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

        [global::ProtoBuf.ProtoMember(15, IsRequired = false, Name = @"total_cure", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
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

        /// <summary>
        /// From tag 16 on, the key needs two bytes: 16 &lt;&lt; 3 = 128, which as a varint is 0x80
        /// 0x01.
        /// </summary>
        [global::ProtoBuf.ProtoMember(16, IsRequired = false, Name = @"total_damaged", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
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
        /// Nothing here limits the range of this value, and the full uint range round-trips
        /// unchanged.
        /// </summary>
        [global::ProtoBuf.ProtoMember(17, IsRequired = false, Name = @"join_battle_rate", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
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
        /// From here the counters switch to signed int with plain TwosComplement rather than ZigZag
        /// encoding. Small positive values stay short, but any negative value is sign-extended to
        /// 64 bits and costs ten bytes: -1 becomes nine 0xFF bytes followed by 0x01.
        /// </summary>
        [global::ProtoBuf.ProtoMember(18, IsRequired = false, Name = @"objective_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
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

        [global::ProtoBuf.ProtoMember(19, IsRequired = false, Name = @"professional_data", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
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

        [global::ProtoBuf.ProtoMember(20, IsRequired = false, Name = @"occupied", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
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

        [global::ProtoBuf.ProtoMember(21, IsRequired = false, Name = @"tower_destroyed", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(0)]
        public int tower_destroyed {
            get {
                return _tower_destroyed;
            }
            set {
                _tower_destroyed = value;
            }
        }

        private bool _is_mvp = false;

        /// <summary>
        /// A bool travels as a varint 0 or 1. Since false is the default, only true is written, as
        /// 0xB0 0x01 0x01 for tag 22.
        /// </summary>
        [global::ProtoBuf.ProtoMember(22, IsRequired = false, Name = @"is_mvp", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(false)]
        public bool is_mvp {
            get {
                return _is_mvp;
            }
            set {
                _is_mvp = value;
            }
        }

        private int _conti_kill = 0;

        [global::ProtoBuf.ProtoMember(23, IsRequired = false, Name = @"conti_kill", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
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
        /// Zero is both the default and an ordinary value, so a reader cannot tell an explicit 0
        /// from a field that was never set.
        /// </summary>
        private int _lowest_hp_on_kill = 0;

        [global::ProtoBuf.ProtoMember(24, IsRequired = false, Name = @"lowest_hp_on_kill", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(0)]
        public int lowest_hp_on_kill {
            get {
                return _lowest_hp_on_kill;
            }
            set {
                _lowest_hp_on_kill = value;
            }
        }

        private int _boss_summoned = 0;

        [global::ProtoBuf.ProtoMember(25, IsRequired = false, Name = @"boss_summoned", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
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

        [global::ProtoBuf.ProtoMember(26, IsRequired = false, Name = @"convoyed", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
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

        [global::ProtoBuf.ProtoMember(27, IsRequired = false, Name = @"supply_destroyed", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(0)]
        public int supply_destroyed {
            get {
                return _supply_destroyed;
            }
            set {
                _supply_destroyed = value;
            }
        }

        /// <summary>
        /// Created once and never replaced, so protobuf-net adds decoded SkillStat entries to this
        /// same list. Deserializing into an instance that already has entries therefore appends
        /// rather than overwrites, and reusing an instance needs an explicit Clear first.
        /// </summary>
        private readonly global::System.Collections.Generic.List<GameAllStatReport.SkillStat> _skill_stat_list = new global::System.Collections.Generic.List<GameAllStatReport.SkillStat>();

        /// <summary>
        /// Each entry goes out as its own length-delimited record under key (31 &lt;&lt; 3) | 2 =
        /// 250, written 0xFA 0x01, followed by the entry's byte length and body. An empty list
        /// writes nothing.
        /// </summary>
        [global::ProtoBuf.ProtoMember(31, Name = @"skill_stat_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<GameAllStatReport.SkillStat> skill_stat_list {
            get {
                return _skill_stat_list;
            }
        }

        /// <summary>
        /// This is an explicit interface implementation, so it is reachable only through an
        /// IExtensible reference. The library helper returns the stored extension, or creates one
        /// and stores it back through the ref when createIfMissing is true and none exists.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

        /// <summary>
        /// A nested message whose tag numbering starts again at 1, independent of the outer tags,
        /// and which has its own extension storage.
        /// </summary>
        [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"SkillStat")]
        public class SkillStat : global::ProtoBuf.IExtensible {
            private global::ProtoBuf.IExtension extensionObject;

            private uint _skill_id = 0;

            [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"skill_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            [global::System.ComponentModel.DefaultValue((uint)0)]
            public uint skill_id {
                get {
                    return _skill_id;
                }
                set {
                    _skill_id = value;
                }
            }

            /// <summary>
            /// Strings default to empty rather than null. An empty name is skipped on write, and a
            /// read that lacks tag 2 leaves the property as the empty string.
            /// </summary>
            private string _skill_name = "";

            [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"skill_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
            [global::System.ComponentModel.DefaultValue("")]
            public string skill_name {
                get {
                    return _skill_name;
                }
                set {
                    _skill_name = value;
                }
            }

            private uint _use_times = 0;

            [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"use_times", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            [global::System.ComponentModel.DefaultValue((uint)0)]
            public uint use_times {
                get {
                    return _use_times;
                }
                set {
                    _use_times = value;
                }
            }

            private uint _damage = 0;

            /// <summary>
            /// damage and cure are per-entry values, and nothing ties their sum to the outer
            /// total_damage or total_cure fields. Any agreement between them has to be kept by
            /// whoever fills both.
            /// </summary>
            [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"damage", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            [global::System.ComponentModel.DefaultValue((uint)0)]
            public uint damage {
                get {
                    return _damage;
                }
                set {
                    _damage = value;
                }
            }

            private uint _cure = 0;

            [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"cure", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            [global::System.ComponentModel.DefaultValue((uint)0)]
            public uint cure {
                get {
                    return _cure;
                }
                set {
                    _cure = value;
                }
            }

            private uint _hit_rate = 0;

            [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"hit_rate", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            [global::System.ComponentModel.DefaultValue((uint)0)]
            public uint hit_rate {
                get {
                    return _hit_rate;
                }
                set {
                    _hit_rate = value;
                }
            }

            /// <summary>
            /// This follows the same pattern as the outer message, but each SkillStat owns a
            /// separate extension slot, so unknown fields inside one entry stay with that entry.
            /// </summary>
            global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) {
                return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
            }
        }
    }
}
