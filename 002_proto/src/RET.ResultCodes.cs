/*
 * Defines the numeric result codes used by this program as protobuf-net enums: a general outcome
 * set (Ret) and one error set per area, all nested inside the serializable RET message type. Each
 * nested enum takes its own band of integers, and the bands do not overlap, so any single int code
 * matches at most one member across every enum here. Zero is the only success value, and every
 * other code is negative. The outer RET class declares no fields of its own; its only state is the
 * protobuf-net extension buffer, which keeps fields read from the wire that this type does not
 * declare.
 */
namespace proto 
{
    /// <summary>
    /// Marked for both .NET serialization and protobuf-net. The contract Name sets the message name
    /// used in schemas to RET, whatever the C# namespace is. Because RET declares no ProtoMember
    /// fields, an instance serializes as an empty message plus any unknown fields its extension
    /// object has kept.
    /// </summary>
    [global::System.Serializable, ProtoBuf.ProtoContract(Name=@"RET")]
    public class RET : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Starts as null and is filled lazily through the IExtensible method below. protobuf-net
        /// stores fields it met while deserializing but could not map in this buffer, so they are
        /// written back when the object is serialized again instead of being dropped.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// This is an explicit interface implementation, so callers must go through IExtensible.
        /// Extensible.GetExtensionObject creates the buffer in extensionObject when createIfMissing
        /// is true and the field is still null. With false it returns the current value, which may
        /// be null. The field is passed by ref so the helper can store a newly created buffer back
        /// on this instance.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

        /// <summary>
        /// General outcomes, from 0 down to -3. SUCCESS is 0, so by C# default a Ret field that was
        /// never assigned reads as SUCCESS, and any failure has to be set explicitly. SysError
        /// starts at -10, which leaves -4 to -9 unused between the two enums.
        /// </summary>
        [global::ProtoBuf.ProtoContract(Name=@"Ret")]
        public enum Ret
        {
            /// <summary>
            /// This is the only zero member in the file. As a protobuf varint, 0 takes one byte.
            /// Each negative code takes ten bytes, because an int32 below zero is sign-extended to
            /// 64 bits before varint encoding.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name=@"SUCCESS", Value=0)]
            SUCCESS = 0,
            /// <summary>
            /// -1 is the first failure value. As a negative int32 it takes the same ten bytes on
            /// the wire as the much larger codes below, so keeping a code's magnitude small saves
            /// nothing.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name=@"ERROR", Value=-1)]
            ERROR = -1,
            [global::ProtoBuf.ProtoEnum(Name=@"TIMEOUT", Value=-2)]
            TIMEOUT = -2,
            /// <summary>
            /// This is the last member of Ret. A new general outcome would take -4, which still
            /// stays above SysError's first value of -10.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name=@"DB_WAITING", Value=-3)]
            DB_WAITING = -3
        }
    
        /// <summary>
        /// Has two sub-bands: -4000 to -4014 for the members prefixed ERR_DB_, and -4100 to -4104
        /// for those prefixed ERR_MYSQL_. No member is 0, so default(DBError) is an unnamed value
        /// and Enum.IsDefined returns false for it. Code reading a DBError must not treat 0 as one
        /// of these members.
        /// </summary>
        [global::ProtoBuf.ProtoContract(Name=@"DBError")]
        public enum DBError
        {
            /// <summary>
            /// Heads the first sub-band. Each later ERR_DB_ member is exactly one lower, down to
            /// -4014, so a member added at the end of this run would take -4015.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_DB_ERROR", Value=-4000)]
            ERR_DB_ERROR = -4000,
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_DB_INSTANCE_NOT_INIT_OR_EXIST", Value=-4001)]
            ERR_DB_INSTANCE_NOT_INIT_OR_EXIST = -4001,
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_DB_REDIS_GET_ERROR", Value=-4002)]
            ERR_DB_REDIS_GET_ERROR = -4002,
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_DB_REDIS_SET_ERROR", Value=-4003)]
            ERR_DB_REDIS_SET_ERROR = -4003,
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_DB_DATA_NOT_EXIST", Value=-4004)]
            ERR_DB_DATA_NOT_EXIST = -4004,
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_DB_REDIS_MGET_ERROR", Value=-4005)]
            ERR_DB_REDIS_MGET_ERROR = -4005,
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_DB_REDIS_INCR_ERROR", Value=-4006)]
            ERR_DB_REDIS_INCR_ERROR = -4006,
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_DB_REDIS_REPLY_ERROR", Value=-4007)]
            ERR_DB_REDIS_REPLY_ERROR = -4007,
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_DB_REDIS_DATA_EXISTS", Value=-4008)]
            ERR_DB_REDIS_DATA_EXISTS = -4008,
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_DB_REDIS_ZSCORE_ERROR", Value=-4009)]
            ERR_DB_REDIS_ZSCORE_ERROR = -4009,
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_DB_REDIS_RENAMENX_ERROR", Value=-4010)]
            ERR_DB_REDIS_RENAMENX_ERROR = -4010,
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_DB_REDIS_GET_OBJECT_IDLETIME_ERROR", Value=-4011)]
            ERR_DB_REDIS_GET_OBJECT_IDLETIME_ERROR = -4011,
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_DB_REDIS_SCAN_ERROR", Value=-4012)]
            ERR_DB_REDIS_SCAN_ERROR = -4012,
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_DB_REDIS_REANME_NEWKEY_EXIST_ERROR", Value=-4013)]
            ERR_DB_REDIS_REANME_NEWKEY_EXIST_ERROR = -4013,
            /// <summary>
            /// Closes the first sub-band. Values -4015 to -4099 are unused before -4100 opens the
            /// second.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_DB_REDIS_CMD_BATCH_ERROR", Value=-4014)]
            ERR_DB_REDIS_CMD_BATCH_ERROR = -4014,
            /// <summary>
            /// The second sub-band starts at -4100 and runs with no gaps to -4104. -4105 would be
            /// the next value after it.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_MYSQL_ERROR", Value=-4100)]
            ERR_MYSQL_ERROR = -4100,
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_MYSQL_INSTANCE_NOT_EXIST", Value=-4101)]
            ERR_MYSQL_INSTANCE_NOT_EXIST = -4101,
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_MYSQL_SEARCH_ERROR", Value=-4102)]
            ERR_MYSQL_SEARCH_ERROR = -4102,
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_MYSQL_ERROR_DUPLICATE_ENTRY", Value=-4103)]
            ERR_MYSQL_ERROR_DUPLICATE_ENTRY = -4103,
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_MYSQL_SEARCH_NULL", Value=-4104)]
            ERR_MYSQL_SEARCH_NULL = -4104
        }
    
        /// <summary>
        /// Covers -9000 and -9001 and sits between RankError's -8000s and ChatError's -11001. The
        /// whole file relies on the bands staying disjoint, which holds only while new members
        /// avoid every number already used in another enum.
        /// </summary>
        [global::ProtoBuf.ProtoContract(Name=@"DirError")]
        public enum DirError
        {
            /// <summary>
            /// Heads the band at the round value -9000. The one other member is one lower.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_DIR_ERROR", Value=-9000)]
            ERR_DIR_ERROR = -9000,
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_INCR_ZONE_INFO_ERROR", Value=-9001)]
            ERR_INCR_ZONE_INFO_ERROR = -9001
        }
    
        /// <summary>
        /// Covers -7000 to -7004 with no gaps, below MatchError's -6000s and above RankError's
        /// -8000s.
        /// </summary>
        [global::ProtoBuf.ProtoContract(Name=@"GameError")]
        public enum GameError
        {
            /// <summary>
            /// Round band head. The next member added here would take -7005.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_GAMESVR_ERROR", Value=-7000)]
            ERR_GAMESVR_ERROR = -7000,
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_CREATE_ROOM_ERROR", Value=-7001)]
            ERR_CREATE_ROOM_ERROR = -7001,
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_ADD_ROLE_TO_ROOM_ERROR", Value=-7002)]
            ERR_ADD_ROLE_TO_ROOM_ERROR = -7002,
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_GAME_NOT_EXIST", Value=-7003)]
            ERR_GAME_NOT_EXIST = -7003,
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_GAME_IS_END", Value=-7004)]
            ERR_GAME_IS_END = -7004
        }
    
        /// <summary>
        /// Uses six-digit codes, -101000 to -101008, which lie far below every other band in the
        /// file. They still fit easily in int32, whose minimum is -2147483648. On the wire they
        /// cost the same ten bytes as any other negative code.
        /// </summary>
        [global::ProtoBuf.ProtoContract(Name=@"GmError")]
        public enum GmError
        {
            /// <summary>
            /// Band head. Members then step down by one, with no gaps, to -101008.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_GM_LOAD_USER_DATA_ERROR", Value=-101000)]
            ERR_GM_LOAD_USER_DATA_ERROR = -101000,
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_GM_FIND_USER_NAME_FAILED", Value=-101001)]
            ERR_GM_FIND_USER_NAME_FAILED = -101001,
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_GM_ITEM_ID_NOT_EXIST", Value=-101002)]
            ERR_GM_ITEM_ID_NOT_EXIST = -101002,
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_GM_ITEM_COUNT_OUT_OF_RANGE", Value=-101003)]
            ERR_GM_ITEM_COUNT_OUT_OF_RANGE = -101003,
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_GM_ITEM_ADD_FAILED", Value=-101004)]
            ERR_GM_ITEM_ADD_FAILED = -101004,
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_GM_ITEM_REDUCE_FAILED", Value=-101005)]
            ERR_GM_ITEM_REDUCE_FAILED = -101005,
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_GM_IS_NOT_A_ACHIEVEMENT_ID", Value=-101006)]
            ERR_GM_IS_NOT_A_ACHIEVEMENT_ID = -101006,
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_GM_ACTIVATE_ACHIEVEMENT_FAILED", Value=-101007)]
            ERR_GM_ACTIVATE_ACHIEVEMENT_FAILED = -101007,
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_GM_ITEM_COUNT_IS_ZERO", Value=-101008)]
            ERR_GM_ITEM_COUNT_IS_ZERO = -101008
        }
    
        /// <summary>
        /// Covers -13000 to -13009 with no gaps. MainError also defines ERR_MAIL_SEND_FAILED at
        /// -2533. Since the enums share no numbers, a mail failure reported through MainError never
        /// compares equal to any MailError member.
        /// </summary>
        [global::ProtoBuf.ProtoContract(Name=@"MailError")]
        public enum MailError
        {
            /// <summary>
            /// Round band head. The last member is -13009, so -13010 would be the next free value.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_MAIL_ERROR", Value=-13000)]
            ERR_MAIL_ERROR = -13000,
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_MAIL_FIND_ROLE_ERROR", Value=-13001)]
            ERR_MAIL_FIND_ROLE_ERROR = -13001,
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_MAIL_ADD_USER_ERROR", Value=-13002)]
            ERR_MAIL_ADD_USER_ERROR = -13002,
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_MAIL_ADD_SAVE_ERROR", Value=-13003)]
            ERR_MAIL_ADD_SAVE_ERROR = -13003,
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_MAIL_NOTHING_ATTACH", Value=-13004)]
            ERR_MAIL_NOTHING_ATTACH = -13004,
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_MAIL_ATTACH_FAILED", Value=-13005)]
            ERR_MAIL_ATTACH_FAILED = -13005,
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_MAIL_READ_ERROR", Value=-13006)]
            ERR_MAIL_READ_ERROR = -13006,
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_MAIL_REFRESH_SAVE_ERROR", Value=-13007)]
            ERR_MAIL_REFRESH_SAVE_ERROR = -13007,
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_MAIL_NOT_EXIST", Value=-13008)]
            ERR_MAIL_NOT_EXIST = -13008,
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_MAIL_ATTACH_ALREADY_GET", Value=-13009)]
            ERR_MAIL_ATTACH_ALREADY_GET = -13009
        }
    
        /// <summary>
        /// Covers -12000 to -12011, one step apart and with no gaps.
        /// </summary>
        [global::ProtoBuf.ProtoContract(Name=@"SocialError")]
        public enum SocialError
        {
            /// <summary>
            /// Round band head. It sits just below ChatError's -11001.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_SOCIAL_ERROR", Value=-12000)]
            ERR_SOCIAL_ERROR = -12000,
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_SOCIAL_GET_INFOSVR_TIMEOUT", Value=-12001)]
            ERR_SOCIAL_GET_INFOSVR_TIMEOUT = -12001,
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_SOCIAL_ALREADY_FRIEND", Value=-12002)]
            ERR_SOCIAL_ALREADY_FRIEND = -12002,
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_SOCIAL_FRIEND_NOT_EXIST", Value=-12003)]
            ERR_SOCIAL_FRIEND_NOT_EXIST = -12003,
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_SOCIAL_INVITATION_NOT_EXIST", Value=-12004)]
            ERR_SOCIAL_INVITATION_NOT_EXIST = -12004,
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_SOCIAL_INVITATION_EXIST", Value=-12005)]
            ERR_SOCIAL_INVITATION_EXIST = -12005,
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_SOCIAL_ALREADY_SHIELD", Value=-12006)]
            ERR_SOCIAL_ALREADY_SHIELD = -12006,
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_SOCIAL_NOT_IN_SHIELD_LIST", Value=-12007)]
            ERR_SOCIAL_NOT_IN_SHIELD_LIST = -12007,
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_SOCIAL_MAX_FRIEND_NUM", Value=-12008)]
            ERR_SOCIAL_MAX_FRIEND_NUM = -12008,
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_SOCIAL_MAX_INVITATION_NUM", Value=-12009)]
            ERR_SOCIAL_MAX_INVITATION_NUM = -12009,
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_SOCIAL_OTHER_MAX_FRIEND_NUM", Value=-12010)]
            ERR_SOCIAL_OTHER_MAX_FRIEND_NUM = -12010,
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_SOCIAL_OTHER_MAX_INVITATION_NUM", Value=-12011)]
            ERR_SOCIAL_OTHER_MAX_INVITATION_NUM = -12011
        }
    
        /// <summary>
        /// Holds a single member at -11001. Like MatchError, this band begins one below a round
        /// number, and nothing here is defined at -11000 itself.
        /// </summary>
        [global::ProtoBuf.ProtoContract(Name=@"ChatError")]
        public enum ChatError
        {
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_DIRTY_WORD", Value=-11001)]
            ERR_DIRTY_WORD = -11001
        }
    
        /// <summary>
        /// Covers -6001 to -6006. MainError has its own ERR_MATCH_ codes from -2100 to -2116, so a
        /// check for a match failure has to test against the enum that actually produced the code.
        /// </summary>
        [global::ProtoBuf.ProtoContract(Name=@"MatchError")]
        public enum MatchError
        {
            /// <summary>
            /// The band opens at -6001, not -6000. Nothing in the file uses -6000.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_PREPARE_ERROR", Value=-6001)]
            ERR_PREPARE_ERROR = -6001,
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_ROLE_NOT_IN_PREPARE_MATCH", Value=-6002)]
            ERR_ROLE_NOT_IN_PREPARE_MATCH = -6002,
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_ROLE_NOT_EXIST", Value=-6003)]
            ERR_ROLE_NOT_EXIST = -6003,
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_TOO_MANY_MEMBER_IN_TEAM", Value=-6004)]
            ERR_TOO_MANY_MEMBER_IN_TEAM = -6004,
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_GAME_MODE_NOT_OPEN", Value=-6005)]
            ERR_GAME_MODE_NOT_OPEN = -6005,
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_GAME_MODE_OPEN_IN_SPECIFIC_TIME", Value=-6006)]
            ERR_GAME_MODE_OPEN_IN_SPECIFIC_TIME = -6006
        }
    
        /// <summary>
        /// Covers -8000 and -8001. MainError's ERR_RANK_ members sit separately at -2530 to -2532,
        /// so the two rank groups never share a value.
        /// </summary>
        [global::ProtoBuf.ProtoContract(Name=@"RankError")]
        public enum RankError
        {
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_RANK_UNDER_MAINTENANCE", Value=-8000)]
            ERR_RANK_UNDER_MAINTENANCE = -8000,
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_RANK_SCORE_IS_OUT_OF_RANGE", Value=-8001)]
            ERR_RANK_SCORE_IS_OUT_OF_RANGE = -8001
        }
    
        /// <summary>
        /// Covers -15000 to -15009. ERR_ACCOUNT_NOT_IN_INVITEE_LIST at -15009 and MainError's
        /// ERR_NOT_IN_INVITEE_LIST at -2539 are two different numbers. Comparing a code against the
        /// wrong one of them fails.
        /// </summary>
        [global::ProtoBuf.ProtoContract(Name=@"AccountError")]
        public enum AccountError
        {
            /// <summary>
            /// Round band head. The members step down by one with no gaps.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_ACCOUNT_AUTH_FAILED", Value=-15000)]
            ERR_ACCOUNT_AUTH_FAILED = -15000,
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_ACCOUNT_AUTH_SERVICE_FAILED", Value=-15001)]
            ERR_ACCOUNT_AUTH_SERVICE_FAILED = -15001,
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_ACCOUNT_WHITELIST_ERROR", Value=-15002)]
            ERR_ACCOUNT_WHITELIST_ERROR = -15002,
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_ACCOUNT_WHITELIST_ALREADY_BIND", Value=-15003)]
            ERR_ACCOUNT_WHITELIST_ALREADY_BIND = -15003,
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_ACCOUNT_GUID_ERROR", Value=-15004)]
            ERR_ACCOUNT_GUID_ERROR = -15004,
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_ACCOUNT_CREATE_TOURIST_LATER", Value=-15005)]
            ERR_ACCOUNT_CREATE_TOURIST_LATER = -15005,
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_ACCOUNT_GET_CER_FAILED", Value=-15006)]
            ERR_ACCOUNT_GET_CER_FAILED = -15006,
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_ACCOUNT_AUTH_EXPIRED", Value=-15007)]
            ERR_ACCOUNT_AUTH_EXPIRED = -15007,
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_ACCOUNT_REACH_TOURIST_LIMIT", Value=-15008)]
            ERR_ACCOUNT_REACH_TOURIST_LIMIT = -15008,
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_ACCOUNT_NOT_IN_INVITEE_LIST", Value=-15009)]
            ERR_ACCOUNT_NOT_IN_INVITEE_LIST = -15009
        }

        /// <summary>
        /// Holds one member at -14000, between MailError's -13000s and AccountError's -15000s.
        /// </summary>
        [global::ProtoBuf.ProtoContract(Name=@"RecordError")]
        public enum RecordError
        {
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_RECORD_RECORD_NOT_EXIST", Value=-14000)]
            ERR_RECORD_RECORD_NOT_EXIST = -14000
        }
    
        /// <summary>
        /// Covers -16000 to -16004. MainError's ERR_RECEIPT_DECODE_ERROR at -2120 is separate from
        /// these and does not fall inside this band.
        /// </summary>
        [global::ProtoBuf.ProtoContract(Name=@"PayError")]
        public enum PayError
        {
            /// <summary>
            /// Round band head. -16005 would follow the last member.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_PAY_SERVER_UNAVAILABLE", Value=-16000)]
            ERR_PAY_SERVER_UNAVAILABLE = -16000,
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_PAY_SERVER_RET_ERROR", Value=-16001)]
            ERR_PAY_SERVER_RET_ERROR = -16001,
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_PAY_RECEIPT_UNAVALIABLE", Value=-16002)]
            ERR_PAY_RECEIPT_UNAVALIABLE = -16002,
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_PAY_ILLEGAL_ORDER", Value=-16003)]
            ERR_PAY_ILLEGAL_ORDER = -16003,
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_PAY_DISPATCHED_ORDER", Value=-16004)]
            ERR_PAY_DISPATCHED_ORDER = -16004
        }
    
        /// <summary>
        /// Spans -2001 to -2592 in runs grouped by member prefix: HERO at -2001 and -2002, CARD
        /// from -2010 to -2014, SKIN at -2020 and -2021, MATCH from -2100 to -2116, then -2120,
        /// INVENTORY from -2200 to -2202, -2210 to -2213, -2400, -2500 to -2502, -2510, -2520 to
        /// -2541 and -2570 to -2592. A new member may go in a gap only if its number is not already
        /// taken. Once serialized, two members with the same number cannot be told apart.
        /// </summary>
        [global::ProtoBuf.ProtoContract(Name=@"MainError")]
        public enum MainError
        {
            /// <summary>
            /// Starts at -2001 rather than -2000. Nothing in the file uses -2000.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_HERO_NOT_EXIST", Value=-2001)]
            ERR_HERO_NOT_EXIST = -2001,
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_HERO_ALREADY_EXIST", Value=-2002)]
            ERR_HERO_ALREADY_EXIST = -2002,
            /// <summary>
            /// The CARD run starts at -2010. That leaves -2003 to -2009 free after the two HERO
            /// codes.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_CARD_NOT_EXIST", Value=-2010)]
            ERR_CARD_NOT_EXIST = -2010,
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_CARD_GROUP_FULL", Value=-2011)]
            ERR_CARD_GROUP_FULL = -2011,
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_CARD_ALREADY_IN_GROUP", Value=-2012)]
            ERR_CARD_ALREADY_IN_GROUP = -2012,
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_CARD_ADD", Value=-2013)]
            ERR_CARD_ADD = -2013,
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_CARD_NOT_IN_GROUP", Value=-2014)]
            ERR_CARD_NOT_IN_GROUP = -2014,
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_SKIN_NOT_EXIST", Value=-2020)]
            ERR_SKIN_NOT_EXIST = -2020,
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_SKIN_ALREADY_EXIST", Value=-2021)]
            ERR_SKIN_ALREADY_EXIST = -2021,
            /// <summary>
            /// The MATCH run starts at -2100 and runs with no gaps to -2116. -2117 to -2119 are
            /// free before the single code at -2120.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_MATCH_TEAM_IS_FULL", Value=-2100)]
            ERR_MATCH_TEAM_IS_FULL = -2100,
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_MATCH_TEAM_USER_ALREADY_EXIST", Value=-2101)]
            ERR_MATCH_TEAM_USER_ALREADY_EXIST = -2101,
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_MATCH_TEAM_USER_NOT_EXIST", Value=-2102)]
            ERR_MATCH_TEAM_USER_NOT_EXIST = -2102,
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_MATCH_TEAM_USER_IN_BATTLE", Value=-2103)]
            ERR_MATCH_TEAM_USER_IN_BATTLE = -2103,
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_MATCH_TEAM_WRONG_LEADER", Value=-2104)]
            ERR_MATCH_TEAM_WRONG_LEADER = -2104,
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_MATCH_TEAM_NOT_IN_PANEL", Value=-2105)]
            ERR_MATCH_TEAM_NOT_IN_PANEL = -2105,
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_MATCH_TEAM_WRONG_TEAM_ID", Value=-2106)]
            ERR_MATCH_TEAM_WRONG_TEAM_ID = -2106,
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_MATCH_TEAM_LEADER_IN_BATTLE", Value=-2107)]
            ERR_MATCH_TEAM_LEADER_IN_BATTLE = -2107,
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_MATCH_TEAM_MATCHING", Value=-2108)]
            ERR_MATCH_TEAM_MATCHING = -2108,
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_MATCH_TEAM_NOT_EXIST", Value=-2109)]
            ERR_MATCH_TEAM_NOT_EXIST = -2109,
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_MATCH_TEAM_INVITER_OFFLINE", Value=-2110)]
            ERR_MATCH_TEAM_INVITER_OFFLINE = -2110,
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_MATCH_FLEE_PUNISHING", Value=-2111)]
            ERR_MATCH_FLEE_PUNISHING = -2111,
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_MATCH_TEAM_DISTURB", Value=-2112)]
            ERR_MATCH_TEAM_DISTURB = -2112,
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_MATCH_TEAM_USER_IN_MATCHING", Value=-2113)]
            ERR_MATCH_TEAM_USER_IN_MATCHING = -2113,
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_MATCH_TEAM_ALREADY_IN_TEAM", Value=-2114)]
            ERR_MATCH_TEAM_ALREADY_IN_TEAM = -2114,
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_MATCH_IN_PUNISH_TIME", Value=-2115)]
            ERR_MATCH_IN_PUNISH_TIME = -2115,
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_MATCH_WRONG_VERSION", Value=-2116)]
            ERR_MATCH_WRONG_VERSION = -2116,
            /// <summary>
            /// Stands alone at -2120, with nothing at -2121 through -2199.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_RECEIPT_DECODE_ERROR", Value=-2120)]
            ERR_RECEIPT_DECODE_ERROR = -2120,
            /// <summary>
            /// The INVENTORY run covers -2200 to -2202.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_INVENTORY_ITEM_NOT_EXIST", Value=-2200)]
            ERR_INVENTORY_ITEM_NOT_EXIST = -2200,
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_INVENTORY_CAN_NOT_SALE", Value=-2201)]
            ERR_INVENTORY_CAN_NOT_SALE = -2201,
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_INVENTORY_FULL", Value=-2202)]
            ERR_INVENTORY_FULL = -2202,
            /// <summary>
            /// This run covers -2210 to -2213.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_ALREADY_SET_GENDER", Value=-2210)]
            ERR_ALREADY_SET_GENDER = -2210,
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_ALREADY_SET_NAME", Value=-2211)]
            ERR_ALREADY_SET_NAME = -2211,
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_ILLEGAL_NAME", Value=-2212)]
            ERR_ILLEGAL_NAME = -2212,
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_IMAGE_NOT_EXIST", Value=-2213)]
            ERR_IMAGE_NOT_EXIST = -2213,
            /// <summary>
            /// Stands alone at -2400. -2214 to -2399 are unused.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_MALL_ITEM_EXPIRED", Value=-2400)]
            ERR_MALL_ITEM_EXPIRED = -2400,
            /// <summary>
            /// This run covers -2500 to -2502, and -2510 then stands alone.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_MISSION_NOT_COMPLETED", Value=-2500)]
            ERR_MISSION_NOT_COMPLETED = -2500,
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_REWARD_ALREADY_REDEEMED", Value=-2501)]
            ERR_REWARD_ALREADY_REDEEMED = -2501,
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_NOT_ENOUGH_ACTIVITY", Value=-2502)]
            ERR_NOT_ENOUGH_ACTIVITY = -2502,
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_ACTIVITY_NOT_OPEN", Value=-2510)]
            ERR_ACTIVITY_NOT_OPEN = -2510,
            /// <summary>
            /// Begins one unbroken block from -2520 to -2541. Members with several different
            /// prefixes share this block, so the prefix alone does not mark a sub-band here.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_RUNE_IN_USE", Value=-2520)]
            ERR_RUNE_IN_USE = -2520,
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_RUNE2_TOKEN_NOT_ENOUGH", Value=-2521)]
            ERR_RUNE2_TOKEN_NOT_ENOUGH = -2521,
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_RUNE2_COLOR_LEVEL_DIFF", Value=-2522)]
            ERR_RUNE2_COLOR_LEVEL_DIFF = -2522,
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_RUNE_V3_TOKEN_NOT_ENOUGH", Value=-2523)]
            ERR_RUNE_V3_TOKEN_NOT_ENOUGH = -2523,
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_RUNE_V3_LEVEL_MAX", Value=-2524)]
            ERR_RUNE_V3_LEVEL_MAX = -2524,
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_RUNE_V3_LEVEL_DIFFER_MAX", Value=-2525)]
            ERR_RUNE_V3_LEVEL_DIFFER_MAX = -2525,
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_RUNE_V3_ERROR_STAGE", Value=-2526)]
            ERR_RUNE_V3_ERROR_STAGE = -2526,
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_RUNE_V3_NO_REPLACE_RUNE", Value=-2527)]
            ERR_RUNE_V3_NO_REPLACE_RUNE = -2527,
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_RUNE_V3_PAGE_LOCK", Value=-2528)]
            ERR_RUNE_V3_PAGE_LOCK = -2528,
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_RUNE_V3_PAGE_MAX", Value=-2529)]
            ERR_RUNE_V3_PAGE_MAX = -2529,
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_RANK_LEVEL_NOT_ENOUGH", Value=-2530)]
            ERR_RANK_LEVEL_NOT_ENOUGH = -2530,
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_RANK_HERO_COUNT_NOT_ENOUGH", Value=-2531)]
            ERR_RANK_HERO_COUNT_NOT_ENOUGH = -2531,
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_RANK_DAN_NOT_IN_RANGE", Value=-2532)]
            ERR_RANK_DAN_NOT_IN_RANGE = -2532,
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_MAIL_SEND_FAILED", Value=-2533)]
            ERR_MAIL_SEND_FAILED = -2533,
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_MYSTERY_BOX_STATUS_REQUEST_ERROR", Value=-2534)]
            ERR_MYSTERY_BOX_STATUS_REQUEST_ERROR = -2534,
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_MYSTERY_BOX_REMOVE_SIZE_ERROR", Value=-2535)]
            ERR_MYSTERY_BOX_REMOVE_SIZE_ERROR = -2535,
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_MYSTERY_BOX_REMOVE_REPEAT_ERROR", Value=-2536)]
            ERR_MYSTERY_BOX_REMOVE_REPEAT_ERROR = -2536,
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_MYSTERY_BOX_BUY_ERROR", Value=-2537)]
            ERR_MYSTERY_BOX_BUY_ERROR = -2537,
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_MYSTERY_BOX_CONFIG_TIMEOUT", Value=-2538)]
            ERR_MYSTERY_BOX_CONFIG_TIMEOUT = -2538,
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_NOT_IN_INVITEE_LIST", Value=-2539)]
            ERR_NOT_IN_INVITEE_LIST = -2539,
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_SET_NAME_NOT_IN_CHAR_SET", Value=-2540)]
            ERR_SET_NAME_NOT_IN_CHAR_SET = -2540,
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_SET_NAME_CHAR_REPEATED_THREE_TIMES", Value=-2541)]
            ERR_SET_NAME_CHAR_REPEATED_THREE_TIMES = -2541,
            /// <summary>
            /// Begins the final unbroken block, -2570 to -2592. It leaves -2542 to -2569 unused
            /// between the two blocks.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_FREE_HERO_ACTIVITY_EXPIRE", Value=-2570)]
            ERR_FREE_HERO_ACTIVITY_EXPIRE = -2570,
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_FREE_HERO_NOT_ARRIVAL_NEXT_GET_TIME", Value=-2571)]
            ERR_FREE_HERO_NOT_ARRIVAL_NEXT_GET_TIME = -2571,
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_MALL_PURCHASE_QUOTA_RESET_REACH_MAX_COUNT", Value=-2572)]
            ERR_MALL_PURCHASE_QUOTA_RESET_REACH_MAX_COUNT = -2572,
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_RAFFLE_ITEM_GROUP_ID_DIFFERENT", Value=-2573)]
            ERR_RAFFLE_ITEM_GROUP_ID_DIFFERENT = -2573,
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_RAFFLE_ITEM_ACTIVITY_EXPIRE", Value=-2574)]
            ERR_RAFFLE_ITEM_ACTIVITY_EXPIRE = -2574,
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_RAFFLE_ITEM_NOT_ARRIVAL_NEXT_GET_TIME", Value=-2575)]
            ERR_RAFFLE_ITEM_NOT_ARRIVAL_NEXT_GET_TIME = -2575,
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_GROWTH_FUND_NOT_PAY", Value=-2576)]
            ERR_GROWTH_FUND_NOT_PAY = -2576,
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_GROWTH_FUND_RECEIVE_ALL", Value=-2577)]
            ERR_GROWTH_FUND_RECEIVE_ALL = -2577,
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_BATTLE_CARD_SEASON_ID_DIFFERENT", Value=-2578)]
            ERR_BATTLE_CARD_SEASON_ID_DIFFERENT = -2578,
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_BATTLE_CARD_REWARDS_IS_ALREADY_GET", Value=-2579)]
            ERR_BATTLE_CARD_REWARDS_IS_ALREADY_GET = -2579,
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_BATTLE_CARD_NO_SPECIAL_CARD", Value=-2580)]
            ERR_BATTLE_CARD_NO_SPECIAL_CARD = -2580,
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_BATTLE_CARD_CHALLENGE_NOT_COMPLETE", Value=-2581)]
            ERR_BATTLE_CARD_CHALLENGE_NOT_COMPLETE = -2581,
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_BATTLE_CARD_PURCHASED", Value=-2582)]
            ERR_BATTLE_CARD_PURCHASED = -2582,
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_BATTLE_CARD_IS_NOT_OPEN", Value=-2583)]
            ERR_BATTLE_CARD_IS_NOT_OPEN = -2583,
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_SILVER_KEY_NOT_ENOUGH", Value=-2584)]
            ERR_SILVER_KEY_NOT_ENOUGH = -2584,
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_GOLD_KEY_NOT_ENOUGH", Value=-2585)]
            ERR_GOLD_KEY_NOT_ENOUGH = -2585,
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_ESSENCE_NOT_ENOUGH", Value=-2586)]
            ERR_ESSENCE_NOT_ENOUGH = -2586,
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_ENERGY_NOT_ENOUGH", Value=-2587)]
            ERR_ENERGY_NOT_ENOUGH = -2587,
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_UNIVERSAL_RUNE_TOKEN_NOT_ENOUGH", Value=-2588)]
            ERR_UNIVERSAL_RUNE_TOKEN_NOT_ENOUGH = -2588,
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_ACTIVE_GAMEON_AGAIN", Value=-2589)]
            ERR_ACTIVE_GAMEON_AGAIN = -2589,
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_ACTIVE_GAMEON_FAIL", Value=-2590)]
            ERR_ACTIVE_GAMEON_FAIL = -2590,
            [global::ProtoBuf.ProtoEnum(Name=@"EER_NOT_LINK_TWITCH_ACCOUINT", Value=-2591)]
            EER_NOT_LINK_TWITCH_ACCOUINT = -2591,
            /// <summary>
            /// The lowest MainError value. A member appended here would take -2593.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_ACTIVITY_OVERDUE", Value=-2592)]
            ERR_ACTIVITY_OVERDUE = -2592
        }
    
        /// <summary>
        /// Holds the codes nearest zero after Ret, in runs: -10 to -26, -50 to -52, -60 to -64, -70
        /// to -71, and -80. None of them reaches into MainError's range, which starts at -2001.
        /// </summary>
        [global::ProtoBuf.ProtoContract(Name=@"SysError")]
        public enum SysError
        {
            /// <summary>
            /// The first run starts at -10 and is unbroken down to -26.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_COMMON_DECODE_FAILED", Value=-10)]
            ERR_COMMON_DECODE_FAILED = -10,
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_COMMON_ARRAY_LENGTH", Value=-11)]
            ERR_COMMON_ARRAY_LENGTH = -11,
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_COMMON_ITEM_ALREADY_EXIST", Value=-12)]
            ERR_COMMON_ITEM_ALREADY_EXIST = -12,
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_COMMON_INDEX_ERROR", Value=-13)]
            ERR_COMMON_INDEX_ERROR = -13,
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_COMMON_ITEM_NOT_EXIST", Value=-14)]
            ERR_COMMON_ITEM_NOT_EXIST = -14,
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_COMMON_ITEM_NOT_ENOUGH", Value=-15)]
            ERR_COMMON_ITEM_NOT_ENOUGH = -15,
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_COMMON_ARGV", Value=-16)]
            ERR_COMMON_ARGV = -16,
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_COMMON_ROLE_NOT_ONLINE", Value=-17)]
            ERR_COMMON_ROLE_NOT_ONLINE = -17,
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_COMMON_STRING_LENGTH", Value=-18)]
            ERR_COMMON_STRING_LENGTH = -18,
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_COMMON_SVR_FULL", Value=-19)]
            ERR_COMMON_SVR_FULL = -19,
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_COMMON_GOLD_NOT_ENOUTH", Value=-20)]
            ERR_COMMON_GOLD_NOT_ENOUTH = -20,
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_COMMON_DIAMOND_NOT_ENOUGH", Value=-21)]
            ERR_COMMON_DIAMOND_NOT_ENOUGH = -21,
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_COMMON_COUPON_NOT_ENOUGH", Value=-22)]
            ERR_COMMON_COUPON_NOT_ENOUGH = -22,
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_COMMON_DEBRIS_NOT_ENOUGH", Value=-23)]
            ERR_COMMON_DEBRIS_NOT_ENOUGH = -23,
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_COMMON_RUNE_CHIP_NOT_ENOUGH", Value=-24)]
            ERR_COMMON_RUNE_CHIP_NOT_ENOUGH = -24,
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_COMMON_LEVEL_LIMIT", Value=-25)]
            ERR_COMMON_LEVEL_LIMIT = -25,
            /// <summary>
            /// Closes the first run. -27 to -49 are unused before -50.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_COMMON_RUNE_V3_NOT_ENOUGH", Value=-26)]
            ERR_COMMON_RUNE_V3_NOT_ENOUGH = -26,
            /// <summary>
            /// The run from -50 to -52 holds the members prefixed ERR_COMMON_CONF.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_COMMON_CONF", Value=-50)]
            ERR_COMMON_CONF = -50,
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_COMMON_CONF_NOT_EXIST", Value=-51)]
            ERR_COMMON_CONF_NOT_EXIST = -51,
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_COMMON_CONF_INCONSISTENT", Value=-52)]
            ERR_COMMON_CONF_INCONSISTENT = -52,
            /// <summary>
            /// The run from -60 to -64 follows, with -53 to -59 unused before it.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_COMMON_ITEM_NOT_OPENED", Value=-60)]
            ERR_COMMON_ITEM_NOT_OPENED = -60,
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_COMMON_ITEM_IS_FULL", Value=-61)]
            ERR_COMMON_ITEM_IS_FULL = -61,
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_COMMON_REACHED_QUOTA", Value=-62)]
            ERR_COMMON_REACHED_QUOTA = -62,
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_COMMON_ITEM_ALREADY_REDEEMED", Value=-63)]
            ERR_COMMON_ITEM_ALREADY_REDEEMED = -63,
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_COMMON_LACK_OF_CONDITIONS", Value=-64)]
            ERR_COMMON_LACK_OF_CONDITIONS = -64,
            /// <summary>
            /// This run holds two members, -70 and -71.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_COMMON_ACCOUNT_BAN", Value=-70)]
            ERR_COMMON_ACCOUNT_BAN = -70,
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_COMMON_ILLEGAL_UID", Value=-71)]
            ERR_COMMON_ILLEGAL_UID = -71,
            /// <summary>
            /// The lowest SysError value, standing alone at -80. -72 to -79 are unused.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name=@"ERR_COMMON_VERSION", Value=-80)]
            ERR_COMMON_VERSION = -80
        }
    }
}
