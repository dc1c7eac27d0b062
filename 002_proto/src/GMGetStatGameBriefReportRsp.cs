/*
 * Declares a protobuf-net response message holding a Ret under tag 1 and an ordered list of
 * per-mode entries under tag 2. Each entry is a nested message with a mode string and several
 * float figures. Every list element is written as its own tag-2 record (key 0x12, length, body),
 * so order is kept and an empty list adds no bytes. Members left at null, empty string or 0 are
 * skipped when writing and read back as that same default. Undeclared tags go into per-instance
 * extension storage.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace proto
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GMGetStatGameBriefReportRsp")]
    public partial class GMGetStatGameBriefReportRsp : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Null leaves tag 1 out of the output, and a reader that finds no tag 1 gets null here,
        /// not an empty Ret.
        /// </summary>
        private proto.Ret _ret = null;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"ret", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(proto.Ret))]
        public proto.Ret ret
        {
            get { return _ret; }
            set { _ret = value; }
        }

        /// <summary>
        /// Readonly with no setter, so deserializing adds entries to this existing list; merging
        /// data into an instance that already holds items appends rather than replaces.
        /// </summary>
        private readonly global::System.Collections.Generic.List<GameModeItem> _game_mode_item_list = new global::System.Collections.Generic.List<GameModeItem>();
        /// <summary>
        /// The entry count is simply how many tag-2 records arrive. An entry whose fields are all
        /// default still encodes as 0x12 0x00 and reads back as one item.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, Name=@"game_mode_item_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<GameModeItem> game_mode_item_list
        {
            get { return _game_mode_item_list; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

        [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GameModeItem")]
        public partial class GameModeItem : global::ProtoBuf.IExtensible
        {
            /// <summary>
            /// An empty string equals the DefaultValue and is not written, so a mode set to "" and
            /// a mode never set look the same after a round trip.
            /// </summary>
            private string _game_mode = "";
            [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"game_mode", DataFormat = global::ProtoBuf.DataFormat.Default)]
            [global::System.ComponentModel.DefaultValue("")]
            public string game_mode
            {
                get { return _game_mode; }
                set { _game_mode = value; }
            }

            /// <summary>
            /// FixedSize floats use wire type 5: key 0x15 (2&lt;&lt;3 | 5) plus exactly four bytes
            /// whatever the value, and a value of exactly 0 is skipped because it equals the
            /// default.
            /// </summary>
            private float _mode_amount = default(float);
            [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"mode_amount", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
            [global::System.ComponentModel.DefaultValue(default(float))]
            public float mode_amount
            {
                get { return _mode_amount; }
                set { _mode_amount = value; }
            }

            private float _percent = default(float);
            [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"percent", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
            [global::System.ComponentModel.DefaultValue(default(float))]
            public float percent
            {
                get { return _percent; }
                set { _percent = value; }
            }

            /// <summary>
            /// Tag 4 is not declared in this entry type, so an incoming tag-4 field is kept in
            /// extension storage instead of being bound to a property.
            /// </summary>
            private float _game_duration_avg = default(float);
            [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"game_duration_avg", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
            [global::System.ComponentModel.DefaultValue(default(float))]
            public float game_duration_avg
            {
                get { return _game_duration_avg; }
                set { _game_duration_avg = value; }
            }

            private float _win_side_hero_level_avg = default(float);
            [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"win_side_hero_level_avg", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
            [global::System.ComponentModel.DefaultValue(default(float))]
            public float win_side_hero_level_avg
            {
                get { return _win_side_hero_level_avg; }
                set { _win_side_hero_level_avg = value; }
            }

            private float _lost_side_hero_level_avg = default(float);
            [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"lost_side_hero_level_avg", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
            [global::System.ComponentModel.DefaultValue(default(float))]
            public float lost_side_hero_level_avg
            {
                get { return _lost_side_hero_level_avg; }
                set { _lost_side_hero_level_avg = value; }
            }

            private float _win_side_team_kills_avg = default(float);
            [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"win_side_team_kills_avg", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
            [global::System.ComponentModel.DefaultValue(default(float))]
            public float win_side_team_kills_avg
            {
                get { return _win_side_team_kills_avg; }
                set { _win_side_team_kills_avg = value; }
            }

            private float _lost_side_team_kills_avg = default(float);
            [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"lost_side_team_kills_avg", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
            [global::System.ComponentModel.DefaultValue(default(float))]
            public float lost_side_team_kills_avg
            {
                get { return _lost_side_team_kills_avg; }
                set { _lost_side_team_kills_avg = value; }
            }
            /// <summary>
            /// Stays null until protobuf-net needs it, so entries without unknown tags carry no
            /// extension storage.
            /// </summary>
            private global::ProtoBuf.IExtension extensionObject;
            /// <summary>
            /// Passing createIfMissing as true creates the storage on first use, for example when
            /// reading an unknown tag. With false it returns whatever exists, which may be null.
            /// </summary>
            global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            {
                return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
            }
        }

    }
}
