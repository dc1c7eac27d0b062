/*
 * Declares a protobuf-net response message: a Ret under tag 1, win-team and lost-team figures
 * under tags 5 to 14, and repeated fields under tags 20 to 22 holding one int list and two float
 * lists. Repeated fields are written unpacked, one key per element. They are appended to on read,
 * because the lists are readonly and have no setter. Single members left at null or 0 are omitted,
 * and undeclared tags such as 2 to 4 or 15 to 19 go to extension storage.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace proto
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GMGetStatGameSummonsRsp")]
    public partial class GMGetStatGameSummonsRsp : global::ProtoBuf.IExtensible
    {
        private proto.Ret _ret = null;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"ret", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(proto.Ret))]
        public proto.Ret ret
        {
            get { return _ret; }
            set { _ret = value; }
        }

        /// <summary>
        /// Declared near the top but numbered 20. Each element carries its own two-byte key 0xA0
        /// 0x01 (20&lt;&lt;3 | 0 = 160) followed by the varint value, so 30 is written as A0 01 1E.
        /// Elements equal to 0 are still written, since defaults apply only to single members.
        /// </summary>
        private readonly global::System.Collections.Generic.List<int> _occupty_duration = new global::System.Collections.Generic.List<int>();
        [global::ProtoBuf.ProtoMember(20, Name=@"occupty_duration", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<int> occupty_duration
        {
            get { return _occupty_duration; }
        }

        /// <summary>
        /// Key 0x2D (5&lt;&lt;3 | 5) plus four bytes. At exactly 0 the field is skipped and a
        /// reader sees 0 anyway.
        /// </summary>
        private float _win_team_supply_use_times = default(float);
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"win_team_supply_use_times", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        [global::System.ComponentModel.DefaultValue(default(float))]
        public float win_team_supply_use_times
        {
            get { return _win_team_supply_use_times; }
            set { _win_team_supply_use_times = value; }
        }

        private float _lost_team_supply_use_times = default(float);
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"lost_team_supply_use_times", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        [global::System.ComponentModel.DefaultValue(default(float))]
        public float lost_team_supply_use_times
        {
            get { return _lost_team_supply_use_times; }
            set { _lost_team_supply_use_times = value; }
        }

        private float _win_team_destroyed = default(float);
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"win_team_destroyed", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        [global::System.ComponentModel.DefaultValue(default(float))]
        public float win_team_destroyed
        {
            get { return _win_team_destroyed; }
            set { _win_team_destroyed = value; }
        }

        private float _lost_team_destroyed = default(float);
        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"lost_team_destroyed", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        [global::System.ComponentModel.DefaultValue(default(float))]
        public float lost_team_destroyed
        {
            get { return _lost_team_destroyed; }
            set { _lost_team_destroyed = value; }
        }

        private float _win_team_summon_times = default(float);
        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"win_team_summon_times", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        [global::System.ComponentModel.DefaultValue(default(float))]
        public float win_team_summon_times
        {
            get { return _win_team_summon_times; }
            set { _win_team_summon_times = value; }
        }

        private float _lost_team_summon_times = default(float);
        [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"lost_team_summon_times", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        [global::System.ComponentModel.DefaultValue(default(float))]
        public float lost_team_summon_times
        {
            get { return _lost_team_summon_times; }
            set { _lost_team_summon_times = value; }
        }

        /// <summary>
        /// Varint int under key 0x58 (11&lt;&lt;3 | 0). A negative value would take ten bytes,
        /// since TwosComplement sign-extends it.
        /// </summary>
        private int _win_team_tower_damaged = default(int);
        [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"win_team_tower_damaged", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int win_team_tower_damaged
        {
            get { return _win_team_tower_damaged; }
            set { _win_team_tower_damaged = value; }
        }

        private int _lost_team_tower_damaged = default(int);
        [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"lost_team_tower_damaged", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int lost_team_tower_damaged
        {
            get { return _lost_team_tower_damaged; }
            set { _lost_team_tower_damaged = value; }
        }

        /// <summary>
        /// A separate figure from win_team_tower_damaged; nothing here links the two values or
        /// checks one against the other.
        /// </summary>
        private int _win_team_tower_damaged_by_player = default(int);
        [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name=@"win_team_tower_damaged_by_player", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int win_team_tower_damaged_by_player
        {
            get { return _win_team_tower_damaged_by_player; }
            set { _win_team_tower_damaged_by_player = value; }
        }

        private int _lost_team_tower_damaged_by_player = default(int);
        [global::ProtoBuf.ProtoMember(14, IsRequired = false, Name=@"lost_team_tower_damaged_by_player", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int lost_team_tower_damaged_by_player
        {
            get { return _lost_team_tower_damaged_by_player; }
            set { _lost_team_tower_damaged_by_player = value; }
        }

        /// <summary>
        /// Each element is written as key 0xAD 0x01 (21&lt;&lt;3 | 5 = 173) plus four bytes, so a
        /// list of three floats costs 18 bytes.
        /// </summary>
        private readonly global::System.Collections.Generic.List<float> _win_team_occupty_progress = new global::System.Collections.Generic.List<float>();
        [global::ProtoBuf.ProtoMember(21, Name=@"win_team_occupty_progress", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        public global::System.Collections.Generic.List<float> win_team_occupty_progress
        {
            get { return _win_team_occupty_progress; }
        }

        /// <summary>
        /// Nothing here ties this list's length to win_team_occupty_progress or occupty_duration.
        /// Each list is read on its own, so code pairing them by index must compare counts first.
        /// </summary>
        private readonly global::System.Collections.Generic.List<float> _lost_team_occupty_progress = new global::System.Collections.Generic.List<float>();
        [global::ProtoBuf.ProtoMember(22, Name=@"lost_team_occupty_progress", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        public global::System.Collections.Generic.List<float> lost_team_occupty_progress
        {
            get { return _lost_team_occupty_progress; }
        }
        /// <summary>
        /// Null until an undeclared tag arrives or protobuf-net asks for storage to be created.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
