/*
 * Declares a protobuf-net response message: a Ret under tag 1, then figures under tags 5 to 13
 * that mix varint integers with four-byte floats. Tags 2 to 4 are not declared, so incoming fields
 * with those numbers land in extension storage. Any member left at null or 0 is omitted when
 * writing and reads back as that default, so a 0 sent by the server cannot be told apart from a
 * field never set.
 */
using System;
using ProtoBuf;

namespace proto
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GMGetStatGamePayloadRsp")]
    public partial class GMGetStatGamePayloadRsp : global::ProtoBuf.IExtensible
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
        /// TwosComplement writes the int as a plain varint: 90 encodes as key 0x28 (5&lt;&lt;3 | 0)
        /// then 0x5A, and 300 as 0x28 0xAC 0x02. A negative value takes ten bytes because it is
        /// sign-extended to 64 bits.
        /// </summary>
        private int _first_occupy_duration = default(int);
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"first_occupy_duration", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int first_occupy_duration
        {
            get { return _first_occupy_duration; }
            set { _first_occupy_duration = value; }
        }

        /// <summary>
        /// FixedSize float: key 0x35 (6&lt;&lt;3 | 5) plus four bytes, so each non-zero float in
        /// this message costs five bytes.
        /// </summary>
        private float _first_occupy_win_team_progress = default(float);
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"first_occupy_win_team_progress", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        [global::System.ComponentModel.DefaultValue(default(float))]
        public float first_occupy_win_team_progress
        {
            get { return _first_occupy_win_team_progress; }
            set { _first_occupy_win_team_progress = value; }
        }

        private float _first_occupy_lost_team_progress = default(float);
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"first_occupy_lost_team_progress", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        [global::System.ComponentModel.DefaultValue(default(float))]
        public float first_occupy_lost_team_progress
        {
            get { return _first_occupy_lost_team_progress; }
            set { _first_occupy_lost_team_progress = value; }
        }

        /// <summary>
        /// Follows the same varint rules as first_occupy_duration, with key byte 0x40 (8&lt;&lt;3 |
        /// 0).
        /// </summary>
        private int _second_occupy_duration = default(int);
        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"second_occupy_duration", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int second_occupy_duration
        {
            get { return _second_occupy_duration; }
            set { _second_occupy_duration = value; }
        }

        private float _second_occupy_win_team_progress = default(float);
        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"second_occupy_win_team_progress", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        [global::System.ComponentModel.DefaultValue(default(float))]
        public float second_occupy_win_team_progress
        {
            get { return _second_occupy_win_team_progress; }
            set { _second_occupy_win_team_progress = value; }
        }

        private float _second_occupy_lost_team_progress = default(float);
        [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"second_occupy_lost_team_progress", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        [global::System.ComponentModel.DefaultValue(default(float))]
        public float second_occupy_lost_team_progress
        {
            get { return _second_occupy_lost_team_progress; }
            set { _second_occupy_lost_team_progress = value; }
        }

        /// <summary>
        /// Every tag in this message stays below 16, so each key fits in one byte; this one is 0x5D
        /// (11&lt;&lt;3 | 5).
        /// </summary>
        private float _occupy_success_percent = default(float);
        [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"occupy_success_percent", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        [global::System.ComponentModel.DefaultValue(default(float))]
        public float occupy_success_percent
        {
            get { return _occupy_success_percent; }
            set { _occupy_success_percent = value; }
        }

        /// <summary>
        /// Typed int, so a fractional value needs an explicit cast before it can be stored here;
        /// the C# cast drops the fraction, turning 12.7 into 12.
        /// </summary>
        private int _occupy_success_duration_avg = default(int);
        [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"occupy_success_duration_avg", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int occupy_success_duration_avg
        {
            get { return _occupy_success_duration_avg; }
            set { _occupy_success_duration_avg = value; }
        }

        /// <summary>
        /// Also an int, so the same truncating cast applies to any fractional progress figure
        /// assigned here.
        /// </summary>
        private int _occupy_defeated_progress_avg = default(int);
        [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name=@"occupy_defeated_progress_avg", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int occupy_defeated_progress_avg
        {
            get { return _occupy_defeated_progress_avg; }
            set { _occupy_defeated_progress_avg = value; }
        }
        /// <summary>
        /// Remains null until an undeclared tag such as 2, 3 or 4 arrives on read.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
