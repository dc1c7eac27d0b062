/*
 * Command numbers for game sessions, grouped into three enums nested in a message class that has
 * no fields of its own and only namespaces them and keeps unknown fields. CmdGameControl covers
 * session flow from touch and heartbeat through hero selection, loading, preparation, play,
 * ending, logging and chat; CmdGameOp lists in-game operations; CmdGameStatusSync covers reload,
 * status reports, frame fetches and checks. ProtoEnum values are the numbers sent on the wire, so
 * each constant's value, not its name or place in the list, is what must stay fixed. Several names
 * with NOTIFY or RSP sit 10000 above a related request, such as GAME_END 1006 and
 * GAME_NOTIFY_GAME_END 11006.
 */
using System;
using ProtoBuf;

namespace proto
{
    [Serializable, ProtoContract(Name = @"CMD_GAME")]

    public class CMD_GAME : IExtensible
    {
        /// <summary>
        /// Holds unknown wire fields for this otherwise empty message; serializing a bare instance
        /// writes nothing else.
        /// </summary>
        private IExtension extensionObject;

        /// <summary>
        /// Values are sparse and out of declaration order, for example 11002 follows 1002. In C#
        /// casting a received number that is not listed here to this enum does not throw, so use
        /// Enum.IsDefined where an unknown command must be rejected.
        /// </summary>
        [ProtoContract(Name = @"CmdGameControl")]
        public enum CmdGameControl
        {

            [ProtoEnum(Name = @"GAME_TOUCH", Value = 999)]
            GAME_TOUCH = 999,

            [ProtoEnum(Name = @"GAME_HEART_BEAT", Value = 1000)]
            GAME_HEART_BEAT = 1000,

            [ProtoEnum(Name = @"GAME_SELECT_HERO", Value = 1001)]
            GAME_SELECT_HERO = 1001,

            [ProtoEnum(Name = @"GAME_SELECT_HERO_CONFIRM", Value = 1002)]
            GAME_SELECT_HERO_CONFIRM = 1002,

            /// <summary>
            /// Declared between 1002 and 1003 but valued 11002; code that groups commands must
            /// compare values, not rely on the declaration order.
            /// </summary>
            [ProtoEnum(Name = @"GAME_NOTIFY_LOAD_BEGIN", Value = 11002)]
            GAME_NOTIFY_LOAD_BEGIN = 11002,

            [ProtoEnum(Name = @"GAME_LOAD_PROCESS", Value = 1003)]
            GAME_LOAD_PROCESS = 1003,

            [ProtoEnum(Name = @"GAME_LOAD_FINISH", Value = 1004)]
            GAME_LOAD_FINISH = 1004,

            [ProtoEnum(Name = @"GAME_NOTIFY_GAME_BEGIN", Value = 11004)]
            GAME_NOTIFY_GAME_BEGIN = 11004,

            [ProtoEnum(Name = @"GAME_CHECK_INFO_REPORT", Value = 1005)]
            GAME_CHECK_INFO_REPORT = 1005,

            [ProtoEnum(Name = @"GAME_END", Value = 1006)]
            GAME_END = 1006,

            [ProtoEnum(Name = @"GAME_NOTIFY_GAME_END", Value = 11006)]
            GAME_NOTIFY_GAME_END = 11006,

            [ProtoEnum(Name = @"GAME_FORCE_LEAVE", Value = 1008)]
            GAME_FORCE_LEAVE = 1008,

            [ProtoEnum(Name = @"GAME_CLOSE", Value = 1009)]
            GAME_CLOSE = 1009,

            [ProtoEnum(Name = @"GAME_END_REPORT", Value = 1010)]
            GAME_END_REPORT = 1010,

            [ProtoEnum(Name = @"GAME_TCP_CLIENT_ACTION", Value = 1011)]
            GAME_TCP_CLIENT_ACTION = 1011,

            [ProtoEnum(Name = @"GAME_TCP_FRAME_PUSH", Value = 11011)]
            GAME_TCP_FRAME_PUSH = 11011,

            [ProtoEnum(Name = @"GAME_NOTIFY_HERO_SELECTED", Value = 11012)]
            GAME_NOTIFY_HERO_SELECTED = 11012,

            [ProtoEnum(Name = @"GAME_SURRENDER", Value = 1012)]
            GAME_SURRENDER = 1012,

            [ProtoEnum(Name = @"GAME_SELECT_SKIN", Value = 1013)]
            GAME_SELECT_SKIN = 1013,

            [ProtoEnum(Name = @"GAME_PREPARE", Value = 1020)]
            GAME_PREPARE = 1020,

            [ProtoEnum(Name = @"GAME_NOTIFY_PREPARE", Value = 11020)]
            GAME_NOTIFY_PREPARE = 11020,

            [ProtoEnum(Name = @"GAME_NOTIFY_ALL_PREPARE", Value = 11021)]
            GAME_NOTIFY_ALL_PREPARE = 11021,

            [ProtoEnum(Name = @"GAME_NOTIFY_PREPARE_TIMEOUT", Value = 11022)]
            GAME_NOTIFY_PREPARE_TIMEOUT = 11022,

            [ProtoEnum(Name = @"GAME_SELECT_KING", Value = 1023)]
            GAME_SELECT_KING = 1023,

            [ProtoEnum(Name = @"GAME_NOTIFY_FINAL_KING", Value = 11023)]
            GAME_NOTIFY_FINAL_KING = 11023,

            [ProtoEnum(Name = @"GAME_SELECT_RUNE_V3_PAGE", Value = 1024)]
            GAME_SELECT_RUNE_V3_PAGE = 1024,

            [ProtoEnum(Name = @"GAME_SELECT_HERO_V2", Value = 1025)]
            GAME_SELECT_HERO_V2 = 1025,

            [ProtoEnum(Name = @"GAME_SELECT_HERO_CONFIRM_V2", Value = 1026)]
            GAME_SELECT_HERO_CONFIRM_V2 = 1026,

            /// <summary>
            /// GAME_SELECT_HERO_UNCONFIRM_V2 takes the slot 10000 above 1026 although its name has
            /// no NOTIFY, while GAME_NOTIFY_HERO_SELECTED_V2 and GAME_NOTIFY_CARD_SELECTED_V2 sit
            /// in the low range at 1027 and 1029. The offset therefore cannot be used to derive one
            /// value from another.
            /// </summary>
            [ProtoEnum(Name = @"GAME_SELECT_HERO_UNCONFIRM_V2", Value = 11026)]
            GAME_SELECT_HERO_UNCONFIRM_V2 = 11026,

            [ProtoEnum(Name = @"GAME_NOTIFY_HERO_SELECTED_V2", Value = 1027)]
            GAME_NOTIFY_HERO_SELECTED_V2 = 1027,

            [ProtoEnum(Name = @"GAME_SELECT_CARD_V2", Value = 1028)]
            GAME_SELECT_CARD_V2 = 1028,

            [ProtoEnum(Name = @"GAME_NOTIFY_CARD_SELECTED_V2", Value = 1029)]
            GAME_NOTIFY_CARD_SELECTED_V2 = 1029,

            [ProtoEnum(Name = @"GAME_CANCEL_PREPARE", Value = 1030)]
            GAME_CANCEL_PREPARE = 1030,

            [ProtoEnum(Name = @"GAME_NOTIFY_CANCEL_PREPARE", Value = 11030)]
            GAME_NOTIFY_CANCEL_PREPARE = 11030,

            /// <summary>
            /// GAME_LOG 2000, GAME_ERROR 2001 and GAME_CHAT 3000 sit outside the 1000-series, so a
            /// check such as value below 2000 does not separate all requests from all other
            /// commands.
            /// </summary>
            [ProtoEnum(Name = @"GAME_LOG", Value = 2000)]
            GAME_LOG = 2000,

            [ProtoEnum(Name = @"GAME_ERROR", Value = 2001)]
            GAME_ERROR = 2001,

            [ProtoEnum(Name = @"GAME_CHAT", Value = 3000)]
            GAME_CHAT = 3000,

            [ProtoEnum(Name = @"GAME_NOTIFY_CHAT", Value = 13000)]
            GAME_NOTIFY_CHAT = 13000

        }

        /// <summary>
        /// CmdGameOp starts at EMPTY = 0, so an op field left at zero reads as EMPTY;
        /// REQ_UDP_GET_FRAME and REQ_PING jump to 101 and 102, apart from the ops 1 to 4.
        /// </summary>
        [ProtoContract(Name = @"CmdGameOp")]
        public enum CmdGameOp
        {

            [ProtoEnum(Name = @"EMPTY", Value = 0)]
            EMPTY = 0,

            [ProtoEnum(Name = @"REQ_MOVE", Value = 1)]
            REQ_MOVE = 1,

            [ProtoEnum(Name = @"REQ_STOP", Value = 2)]
            REQ_STOP = 2,

            [ProtoEnum(Name = @"REQ_ATTACK", Value = 3)]
            REQ_ATTACK = 3,

            [ProtoEnum(Name = @"REQ_SYNC", Value = 4)]
            REQ_SYNC = 4,

            [ProtoEnum(Name = @"REQ_UDP_GET_FRAME", Value = 101)]
            REQ_UDP_GET_FRAME = 101,

            [ProtoEnum(Name = @"REQ_PING", Value = 102)]
            REQ_PING = 102

        }

        /// <summary>
        /// Only CmdGameOp defines zero; this enum and CmdGameControl have no zero member, so
        /// default(CmdGameStatusSync) is not a named value.
        /// </summary>
        [ProtoContract(Name = @"CmdGameStatusSync")]
        public enum CmdGameStatusSync
        {

            [ProtoEnum(Name = @"GAME_RELOAD", Value = 1100)]
            GAME_RELOAD = 1100,

            [ProtoEnum(Name = @"GAME_NOTIFY_CLIENT_REPORT_STATUS", Value = 11100)]
            GAME_NOTIFY_CLIENT_REPORT_STATUS = 11100,

            [ProtoEnum(Name = @"GAME_CLIENT_REPORT_STATUS", Value = 1101)]
            GAME_CLIENT_REPORT_STATUS = 1101,

            [ProtoEnum(Name = @"GAME_NOTIFY_SYNC_STATUS", Value = 11101)]
            GAME_NOTIFY_SYNC_STATUS = 11101,

            [ProtoEnum(Name = @"GAME_GET_FRAME", Value = 1102)]
            GAME_GET_FRAME = 1102,

            [ProtoEnum(Name = @"GAME_NOTIFY_SYNC_FRAME", Value = 11102)]
            GAME_NOTIFY_SYNC_FRAME = 11102,

            [ProtoEnum(Name = @"GAME_GET_INIT_INFO_REQ", Value = 1103)]
            GAME_GET_INIT_INFO_REQ = 1103,

            [ProtoEnum(Name = @"GAME_GET_INIT_INFO_RSP", Value = 11103)]
            GAME_GET_INIT_INFO_RSP = 11103,

            /// <summary>
            /// GAME_ALL_STAT_REPORT is 11004, outside the 1100-series around it and equal in value
            /// to CmdGameControl.GAME_NOTIFY_GAME_BEGIN; the bare number alone does not say which
            /// enum it belongs to.
            /// </summary>
            [ProtoEnum(Name = @"GAME_ALL_STAT_REPORT", Value = 11004)]
            GAME_ALL_STAT_REPORT = 11004,

            [ProtoEnum(Name = @"GAME_STATUS_CHECK_REQ", Value = 1107)]
            GAME_STATUS_CHECK_REQ = 1107,

            [ProtoEnum(Name = @"GAME_STATUS_CHECK_RSP", Value = 11107)]
            GAME_STATUS_CHECK_RSP = 11107,

            [ProtoEnum(Name = @"GAME_NOTIFY_UNSYNC", Value = 11108)]
            GAME_NOTIFY_UNSYNC = 11108,

            /// <summary>
            /// The king pair is consecutive, 11109 and 11110, rather than 10000 apart like the
            /// status check pair 1107 and 11107.
            /// </summary>
            [ProtoEnum(Name = @"GAME_STATUS_KING_REQ", Value = 11109)]
            GAME_STATUS_KING_REQ = 11109,

            [ProtoEnum(Name = @"GAME_STATUS_KING_RSP", Value = 11110)]
            GAME_STATUS_KING_RSP = 11110

        }

        /// <summary>
        /// Same lazy extension store as the other contracts.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
