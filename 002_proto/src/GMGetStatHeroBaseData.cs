/*
 * Defines protobuf-net message contracts for a statistics query: a request whose only field is a
 * StatReqBase filter, and a response that returns a result value plus a list of per-hero records
 * of averages, rates and counts. StatReqBase is also the filter type carried by the skill and
 * talent requests in the other files, so changing its tags affects all three requests. Every
 * scalar field is optional and omitted when it equals its default, and each list is a repeated
 * field that the serializer fills by appending.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace proto
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GMGetStatHeroBaseDataReq")]
    public partial class GMGetStatHeroBaseDataReq : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Null by default with DefaultValue(null), so a request built without a filter sends no
        /// tag 1 and the receiver's property stays null rather than holding an empty StatReqBase.
        /// </summary>
        private global::proto.StatReqBase _stat_req_base = null;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"stat_req_base", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public global::proto.StatReqBase stat_req_base
        {
            get { return _stat_req_base; }
            set { _stat_req_base = value; }
        }
        /// <summary>
        /// Each contract class owns its own extension field, and GetExtensionObject is implemented
        /// explicitly, so it is reached only through the IExtensible interface.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GMGetStatHeroBaseDataRsp")]
    public partial class GMGetStatHeroBaseDataRsp : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Unlike the required ret of the shop response, this one is optional and starts null; if
        /// it is never set, tag 1 is omitted and a reader sees null.
        /// </summary>
        private global::proto.Ret _ret = null;
        private readonly global::System.Collections.Generic.List<StatHeroItem> _stat_hero_item_list = new global::System.Collections.Generic.List<StatHeroItem>();
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"ret", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public global::proto.Ret ret
        {
            get { return _ret; }
            set { _ret = value; }
        }
        /// <summary>
        /// Get-only list that the deserializer fills by appending each tag-2 submessage; callers
        /// add records with Add, and an empty list produces no bytes.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, Name=@"stat_hero_item_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<StatHeroItem> stat_hero_item_list
        {
            get { return _stat_hero_item_list; }
        }
  
        /// <summary>
        /// Retains fields with undeclared tags for round-tripping; the nested StatHeroItem below
        /// keeps its own separate extension store.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

        [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"StatHeroItem")]
        public partial class StatHeroItem : global::ProtoBuf.IExtensible
        {
            /// <summary>
            /// StatHeroItem is nested in the response, so other code names it
            /// GMGetStatHeroBaseDataRsp.StatHeroItem, while its contract name is just StatHeroItem.
            /// hero_id at tag 1 is a varint, and 0 is not sent.
            /// </summary>
            private int _hero_id = default(int);
            [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"hero_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            [global::System.ComponentModel.DefaultValue(default(int))]
            public int hero_id
            {
                get { return _hero_id; }
                set { _hero_id = value; }
            }
            private float _pick_rate = default(float);
            /// <summary>
            /// No member of this type uses tag 2; tags 3 to 14 and 16 are float fields written as
            /// 4-byte fixed32 values. Because the DefaultValue is 0, a value of 0 (or -0) is
            /// dropped, so an absent field and a zero value are indistinguishable to the reader.
            /// </summary>
            [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"pick_rate", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
            [global::System.ComponentModel.DefaultValue(default(float))]
            public float pick_rate
            {
                get { return _pick_rate; }
                set { _pick_rate = value; }
            }
            /// <summary>
            /// win_rate is a stored float, not computed from win_count and game_play_total; a
            /// sender can set them inconsistently and this class will not notice.
            /// </summary>
            private float _win_rate = default(float);
            [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"win_rate", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
            [global::System.ComponentModel.DefaultValue(default(float))]
            public float win_rate
            {
                get { return _win_rate; }
                set { _win_rate = value; }
            }
            private float _kill_avg = default(float);
            [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"kill_avg", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
            [global::System.ComponentModel.DefaultValue(default(float))]
            public float kill_avg
            {
                get { return _kill_avg; }
                set { _kill_avg = value; }
            }
            private float _death_avg = default(float);
            [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"death_avg", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
            [global::System.ComponentModel.DefaultValue(default(float))]
            public float death_avg
            {
                get { return _death_avg; }
                set { _death_avg = value; }
            }
            private float _assist_avg = default(float);
            [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"assist_avg", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
            [global::System.ComponentModel.DefaultValue(default(float))]
            public float assist_avg
            {
                get { return _assist_avg; }
                set { _assist_avg = value; }
            }
            private float _damage_avg = default(float);
            [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name = @"damage_avg", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
            [global::System.ComponentModel.DefaultValue(default(float))]
            public float damage_avg
            {
                get { return _damage_avg; }
                set { _damage_avg = value; }
            }
            private float _damaged_avg = default(float);
            [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name = @"damaged_avg", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
            [global::System.ComponentModel.DefaultValue(default(float))]
            public float damaged_avg
            {
                get { return _damaged_avg; }
                set { _damaged_avg = value; }
            }
            /// <summary>
            /// healed_avg at tag 10 and heal_avg at tag 12 are separate fields with close names;
            /// each reads and writes only its own tag, so swapping them moves values between wire
            /// fields without any error.
            /// </summary>
            private float _healed_avg = default(float);
            [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name = @"healed_avg", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
            [global::System.ComponentModel.DefaultValue(default(float))]
            public float healed_avg
            {
                get { return _healed_avg; }
                set { _healed_avg = value; }
            }

            /// <summary>
            /// mvp_avg at tag 11 and mvp_percent at tag 14 are distinct floats; nothing in this
            /// class derives one from the other, each holds whatever the sender set.
            /// </summary>
            private float _mvp_avg = default(float);
            [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name = @"mvp_avg", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
            [global::System.ComponentModel.DefaultValue(default(float))]
            public float mvp_avg
            {
                get { return _mvp_avg; }
                set { _mvp_avg = value; }
            }

            private float _heal_avg = default(float);
            [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name = @"heal_avg", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
            [global::System.ComponentModel.DefaultValue(default(float))]
            public float heal_avg
            {
                get { return _heal_avg; }
                set { _heal_avg = value; }
            }

            /// <summary>
            /// The name adk is used as it stands; it is one more optional 4-byte float, at tag 13.
            /// </summary>
            private float _adk = default(float);
            [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name = @"adk", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
            [global::System.ComponentModel.DefaultValue(default(float))]
            public float adk
            {
                get { return _adk; }
                set { _adk = value; }
            }

            private float _mvp_percent = default(float);
            [global::ProtoBuf.ProtoMember(14, IsRequired = false, Name = @"mvp_percent", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
            [global::System.ComponentModel.DefaultValue(default(float))]
            public float mvp_percent
            {
                get { return _mvp_percent; }
                set { _mvp_percent = value; }
            }

            /// <summary>
            /// win_count switches back to a varint int at tag 15, and game_play_total at tag 17 is
            /// one too, while hero_present_count between them at tag 16 is a float, so it is sent
            /// as 4 fixed bytes and can carry a fraction; a value of 3 costs one varint byte in the
            /// int fields but four bytes in the float.
            /// </summary>
            private int _win_count = default(int);
            [global::ProtoBuf.ProtoMember(15, IsRequired = false, Name = @"win_count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            [global::System.ComponentModel.DefaultValue(default(int))]
            public int win_count
            {
                get { return _win_count; }
                set { _win_count = value; }
            }

            private float _hero_present_count = default(float);
            [global::ProtoBuf.ProtoMember(16, IsRequired = false, Name = @"hero_present_count", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
            [global::System.ComponentModel.DefaultValue(default(float))]
            public float hero_present_count
            {
                get { return _hero_present_count; }
                set { _hero_present_count = value; }
            }

            private int _game_play_total = default(int);
            [global::ProtoBuf.ProtoMember(17, IsRequired = false, Name = @"game_play_total", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            [global::System.ComponentModel.DefaultValue(default(int))]
            public int game_play_total
            {
                get { return _game_play_total; }
                set { _game_play_total = value; }
            }

            private global::ProtoBuf.IExtension extensionObject;
            global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

        }
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"StatReqBase")]
    public partial class StatReqBase : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// StatReqBase tags start at 3 and jump from 20 to 40, so tags 1, 2 and 21 to 39 are free
        /// here; a field arriving under one of them is kept only in the extension object, not in
        /// any property. server and version default to empty strings and are omitted when empty.
        /// </summary>
        private string _server = "";
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"server", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string server
        {
            get { return _server; }
            set { _server = value; }
        }
        private string _version = "";
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"version", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string version
        {
            get { return _version; }
            set { _version = value; }
        }
        /// <summary>
        /// game_mode, game_type and match_mode are repeated uint fields with no IsPacked, so each
        /// element is written as its own tag-and-varint pair: a list [1, 2] under tag 5 becomes two
        /// separate tag-5 entries. An empty list writes nothing and reads back empty.
        /// </summary>
        private readonly global::System.Collections.Generic.List<uint> _game_mode = new global::System.Collections.Generic.List<uint>();
        [global::ProtoBuf.ProtoMember(5, Name = @"game_mode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<uint> game_mode
        {
            get { return _game_mode; }
        }

        private readonly global::System.Collections.Generic.List<uint> _game_type = new global::System.Collections.Generic.List<uint>();
        [global::ProtoBuf.ProtoMember(6, Name = @"game_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<uint> game_type
        {
            get { return _game_type; }
        }

        private readonly global::System.Collections.Generic.List<uint> _match_mode = new global::System.Collections.Generic.List<uint>();
        [global::ProtoBuf.ProtoMember(7, Name = @"match_mode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<uint> match_mode
        {
            get { return _match_mode; }
        }
  
        /// <summary>
        /// time_from and time_to are optional uints with default 0, so leaving either unset and
        /// setting it to 0 produce the same bytes; the receiver cannot tell the two cases apart.
        /// </summary>
        private uint _time_from = default(uint);
        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name = @"time_from", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint time_from
        {
            get { return _time_from; }
            set { _time_from = value; }
        }
        private uint _time_to = default(uint);
        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name = @"time_to", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint time_to
        {
            get { return _time_to; }
            set { _time_to = value; }
        }
        /// <summary>
        /// The bool flags default to false and are only written when true; level_from and level_to
        /// after it are uint like the time fields.
        /// </summary>
        private bool _level_only_flag = default(bool);
        [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name = @"level_only_flag", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(bool))]
        public bool level_only_flag
        {
            get { return _level_only_flag; }
            set { _level_only_flag = value; }
        }
        /// <summary>
        /// No check ties level_from to level_to; the properties accept any uint, including a from
        /// value larger than the to value.
        /// </summary>
        private uint _level_from = default(uint);
        [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name = @"level_from", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint level_from
        {
            get { return _level_from; }
            set { _level_from = value; }
        }
        private uint _level_to = default(uint);
        [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name = @"level_to", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint level_to
        {
            get { return _level_to; }
            set { _level_to = value; }
        }
        private bool _role_dan_only_flag = default(bool);
        [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name = @"role_dan_only_flag", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(bool))]
        public bool role_dan_only_flag
        {
            get { return _role_dan_only_flag; }
            set { _role_dan_only_flag = value; }
        }
        /// <summary>
        /// role_dan is another unpacked repeated uint, placed at tag 14 between the two bool flags
        /// at 13 and 15.
        /// </summary>
        private readonly global::System.Collections.Generic.List<uint> _role_dan = new global::System.Collections.Generic.List<uint>();
        [global::ProtoBuf.ProtoMember(14, Name = @"role_dan", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<uint> role_dan
        {
            get { return _role_dan; }
        }

        private bool _elo_only_flag = default(bool);
        [global::ProtoBuf.ProtoMember(15, IsRequired = false, Name = @"elo_only_flag", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(bool))]
        public bool elo_only_flag
        {
            get { return _elo_only_flag; }
            set { _elo_only_flag = value; }
        }
        /// <summary>
        /// elo_from and elo_to follow the same uint, zero-omitted pattern as the level and time
        /// bounds.
        /// </summary>
        private uint _elo_from = default(uint);
        [global::ProtoBuf.ProtoMember(16, IsRequired = false, Name = @"elo_from", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint elo_from
        {
            get { return _elo_from; }
            set { _elo_from = value; }
        }
        private uint _elo_to = default(uint);
        [global::ProtoBuf.ProtoMember(17, IsRequired = false, Name = @"elo_to", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint elo_to
        {
            get { return _elo_to; }
            set { _elo_to = value; }
        }
        /// <summary>
        /// These three distance fields are signed int, unlike the uint bounds above, so they accept
        /// negatives; under TwosComplement a value such as -1 is sent as a ten-byte varint.
        /// </summary>
        private int _distance_base_damaged_a_b = default(int);
        [global::ProtoBuf.ProtoMember(18, IsRequired = false, Name = @"distance_base_damaged_a_b", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int distance_base_damaged_a_b
        {
            get { return _distance_base_damaged_a_b; }
            set { _distance_base_damaged_a_b = value; }
        }
        private int _distance_score_a_b = default(int);
        [global::ProtoBuf.ProtoMember(19, IsRequired = false, Name = @"distance_score_a_b", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int distance_score_a_b
        {
            get { return _distance_score_a_b; }
            set { _distance_score_a_b = value; }
        }
        private int _distance_kills_a_b = default(int);
        [global::ProtoBuf.ProtoMember(20, IsRequired = false, Name = @"distance_kills_a_b", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int distance_kills_a_b
        {
            get { return _distance_kills_a_b; }
            set { _distance_kills_a_b = value; }
        }

        /// <summary>
        /// The three filter flags sit at tags 40 to 42, after the gap; like the other bools they
        /// are written only when true.
        /// </summary>
        private bool _is_filter_not_syn_data = default(bool);
        [global::ProtoBuf.ProtoMember(40, IsRequired = false, Name = @"is_filter_not_syn_data", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(bool))]
        public bool is_filter_not_syn_data
        {
            get { return _is_filter_not_syn_data; }
            set { _is_filter_not_syn_data = value; }
        }
        private bool _is_filter_ai_data = default(bool);
        [global::ProtoBuf.ProtoMember(41, IsRequired = false, Name = @"is_filter_ai_data", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(bool))]
        public bool is_filter_ai_data
        {
            get { return _is_filter_ai_data; }
            set { _is_filter_ai_data = value; }
        }
        private bool _is_filter_game_of_ai = default(bool);
        [global::ProtoBuf.ProtoMember(42, IsRequired = false, Name = @"is_filter_game_of_ai", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(bool))]
        public bool is_filter_game_of_ai
        {
            get { return _is_filter_game_of_ai; }
            set { _is_filter_game_of_ai = value; }
        }
        /// <summary>
        /// Keeps unknown-tag fields of the filter so they are written back out unchanged when the
        /// same object is serialized again.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

}
