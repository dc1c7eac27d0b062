/*
 * Declares the enumerations that protobuf-net serializes: item kinds, kick-off causes, languages,
 * mail, mall, matchmaking robots, missions, mystery boxes, operating systems, payments, head
 * types, punishments, rank score reasons, resource-change reasons, red-point and role-section bit
 * values, and king selection. Each type carries ProtoContract with its schema name, and each
 * member carries ProtoEnum with a name and a number. The number, not the member's position in the
 * listing, decides what a message holds. The types share no state and have no methods; each one
 * only fixes a mapping between names and integers that every reader and writer of a message must
 * agree on.
 */
using ProtoBuf;

namespace proto
{
    /// <summary>
    /// Item kinds numbered 1 through 42 with no gaps. No member is 0, so default(EItemType), which
    /// a field holds until it is assigned, matches none of the named kinds. Every value is at most
    /// 127, so each one encodes as a one-byte varint on the wire.
    /// </summary>
    [ProtoContractAttribute(Name = @"EItemType")]
    public enum EItemType
    {

        /// <summary>
        /// The Value argument and the member's own constant are written separately here and on
        /// every member below. Keep the two equal, as every shown member does, so the number in the
        /// attribute and the number C# code compares against cannot disagree.
        /// </summary>
        [ProtoEnum(Name = @"E_ITEM_TYPE_GOLD", Value = 1)]
        E_ITEM_TYPE_GOLD = 1,

        [ProtoEnum(Name = @"E_ITEM_TYPE_DIAMOND", Value = 2)]
        E_ITEM_TYPE_DIAMOND = 2,

        [ProtoEnum(Name = @"E_ITEM_TYPE_COUPON", Value = 3)]
        E_ITEM_TYPE_COUPON = 3,

        [ProtoEnum(Name = @"E_ITEM_TYPE_SPEAKER", Value = 4)]
        E_ITEM_TYPE_SPEAKER = 4,

        [ProtoEnum(Name = @"E_ITEM_TYPE_DOUBLE_EXP", Value = 5)]
        E_ITEM_TYPE_DOUBLE_EXP = 5,

        [ProtoEnum(Name = @"E_ITEM_TYPE_DOUBLE_GOLD", Value = 6)]
        E_ITEM_TYPE_DOUBLE_GOLD = 6,

        [ProtoEnum(Name = @"E_ITEM_TYPE_TRAIL_HERO", Value = 7)]
        E_ITEM_TYPE_TRAIL_HERO = 7,

        [ProtoEnum(Name = @"E_ITEM_TYPE_NORMAL", Value = 8)]
        E_ITEM_TYPE_NORMAL = 8,

        [ProtoEnum(Name = @"E_ITEM_TYPE_BOX", Value = 9)]
        E_ITEM_TYPE_BOX = 9,

        [ProtoEnum(Name = @"E_ITEM_TYPE_CARD", Value = 10)]
        E_ITEM_TYPE_CARD = 10,

        [ProtoEnum(Name = @"E_ITEM_TYPE_SKIN", Value = 11)]
        E_ITEM_TYPE_SKIN = 11,

        [ProtoEnum(Name = @"E_ITEM_TYPE_EXP", Value = 12)]
        E_ITEM_TYPE_EXP = 12,

        [ProtoEnum(Name = @"E_ITEM_TYPE_CHIP", Value = 13)]
        E_ITEM_TYPE_CHIP = 13,

        [ProtoEnum(Name = @"E_ITEM_TYPE_ACTIVITY", Value = 14)]
        E_ITEM_TYPE_ACTIVITY = 14,

        [ProtoEnum(Name = @"E_ITEM_TYPE_RUNE", Value = 15)]
        E_ITEM_TYPE_RUNE = 15,

        [ProtoEnum(Name = @"E_ITEM_TYPE_TRAIL_SKIN", Value = 16)]
        E_ITEM_TYPE_TRAIL_SKIN = 16,

        [ProtoEnum(Name = @"E_ITEM_TYPE_CHEST", Value = 17)]
        E_ITEM_TYPE_CHEST = 17,

        [ProtoEnum(Name = @"E_ITEM_TYPE_HERO", Value = 18)]
        E_ITEM_TYPE_HERO = 18,

        [ProtoEnum(Name = @"E_ITEM_TYPE_IMAGE", Value = 19)]
        E_ITEM_TYPE_IMAGE = 19,

        [ProtoEnum(Name = @"E_ITEM_TYPE_NAME_CHANGE_CARD", Value = 20)]
        E_ITEM_TYPE_NAME_CHANGE_CARD = 20,

        [ProtoEnum(Name = @"E_ITEM_TYPE_RUNE2", Value = 21)]
        E_ITEM_TYPE_RUNE2 = 21,

        [ProtoEnum(Name = @"E_ITEM_TYPE_GROWTH_FUND", Value = 22)]
        E_ITEM_TYPE_GROWTH_FUND = 22,

        [ProtoEnum(Name = @"E_ITEM_TYPE_BATTLE_EXP", Value = 23)]
        E_ITEM_TYPE_BATTLE_EXP = 23,

        [ProtoEnum(Name = @"E_ITEM_TYPE_BATTLE_EXP_BUFF_ADD", Value = 24)]
        E_ITEM_TYPE_BATTLE_EXP_BUFF_ADD = 24,

        [ProtoEnum(Name = @"E_ITEM_TYPE_BATTLE_EXP_BUFF_TEAM_ADD", Value = 25)]
        E_ITEM_TYPE_BATTLE_EXP_BUFF_TEAM_ADD = 25,

        [ProtoEnum(Name = @"E_ITEM_TYPE_BATTLE_LEVEL", Value = 26)]
        E_ITEM_TYPE_BATTLE_LEVEL = 26,

        [ProtoEnum(Name = @"E_ITEM_TYPE_BATTLE_CARD", Value = 27)]
        E_ITEM_TYPE_BATTLE_CARD = 27,

        [ProtoEnum(Name = @"E_ITEM_TYPE_EFFECT", Value = 28)]
        E_ITEM_TYPE_EFFECT = 28,

        [ProtoEnum(Name = @"E_ITEM_TYPE_RUNE_V3_TOKEN", Value = 29)]
        E_ITEM_TYPE_RUNE_V3_TOKEN = 29,

        [ProtoEnum(Name = @"E_ITEM_TYPE_DOUBLE_SILVER_KEY", Value = 30)]
        E_ITEM_TYPE_DOUBLE_SILVER_KEY = 30,
        /// <summary>
        /// From this member on, the prefix becomes EIT_TYPE_, and later plain words are used. Each
        /// ProtoEnum Name still repeats its C# identifier exactly, so schema names follow the
        /// member's own spelling, and numbering continues at 31 without a gap.
        /// </summary>
        [ProtoEnum(Name = @"EIT_TYPE_SCORE", Value = 31)]
        EIT_TYPE_SCORE = 31,
        [ProtoEnum(Name = @"EIT_TYPE_ENERGY", Value = 32)]
        EIT_TYPE_ENERGY = 32,
        [ProtoEnum(Name = @"EIT_TYPE_HONOR", Value = 33)]
        EIT_TYPE_HONOR = 33,
        [ProtoEnum(Name = @"EIT_TYPE_SCORE_EXCHANGE_ITEM", Value = 34)]
        EIT_TYPE_SCORE_EXCHANGE_ITEM = 34,
        [ProtoEnum(Name = @"EIT_TYPE_GPOD_TOKEN", Value = 35)]
        EIT_TYPE_GPOD_TOKEN = 35,
        [ProtoEnum(Name = @"EIT_TYPE_CARD_TIME", Value = 36)]
        EIT_TYPE_CARD_TIME = 36,
        /// <summary>
        /// Members 37 to 42 use short names. Renaming one of them in both the identifier and Name
        /// changes how it appears in a schema, but a message still carries only its number.
        /// </summary>
        [ProtoEnum(Name = @"Letter", Value = 37)]
        Letter = 37,
        [ProtoEnum(Name = @"PetEgg", Value = 38)]
        PetEgg = 38,
        [ProtoEnum(Name = @"HeroEgg", Value = 39)]
        HeroEgg = 39,
        [ProtoEnum(Name = @"EquipEgg", Value = 40)]
        EquipEgg = 40,
        [ProtoEnum(Name = @"Pet", Value = 41)]
        Pet = 41,
        [ProtoEnum(Name = @"Hunt", Value = 42)]
        Hunt = 42,
    }

    /// <summary>
    /// Three causes numbered 1 to 3. With no member at 0, a field left at its default holds none of
    /// them, so reading code cannot assume one of the three is always present.
    /// </summary>
    [ProtoContractAttribute(Name = @"EKickOffType")]
    public enum EKickOffType
    {
        [ProtoEnum(Name = @"E_KICK_OFF_LOGIN_ON_OTHER_DEVICE", Value = 1)]
        E_KICK_OFF_LOGIN_ON_OTHER_DEVICE = 1,

        [ProtoEnum(Name = @"E_KICK_OFF_BAN", Value = 2)]
        E_KICK_OFF_BAN = 2,

        [ProtoEnum(Name = @"E_KICK_OFF_SERVICE_STOP", Value = 3)]
        E_KICK_OFF_SERVICE_STOP = 3
    }

    /// <summary>
    /// Chinese is 0, which makes it default(ELANGUAGE). A language field that is never assigned
    /// therefore reads as Chinese rather than as a separate "unset" marker.
    /// </summary>
    [ProtoContractAttribute(Name = @"ELANGUAGE")]
    public enum ELANGUAGE
    {
        [ProtoEnum(Name = @"E_LANGUAGE_CHINESE", Value = 0)]
        E_LANGUAGE_CHINESE = 0,

        [ProtoEnum(Name = @"E_LANGUAGE_ENGLISH", Value = 1)]
        E_LANGUAGE_ENGLISH = 1
    }

    /// <summary>
    /// Mail kinds numbered 1 to 6. Value 0, the default, is not one of them.
    /// </summary>
    [ProtoContractAttribute(Name = @"EMailType")]
    public enum EMailType
    {
        [ProtoEnum(Name = @"E_MAIL_TYPE_SYSTEM", Value = 1)]
        E_MAIL_TYPE_SYSTEM = 1,

        [ProtoEnum(Name = @"E_MAIL_TYPE_USER_INVENTORY", Value = 2)]
        E_MAIL_TYPE_USER_INVENTORY = 2,

        [ProtoEnum(Name = @"E_MAIL_TYPE_GIFT", Value = 3)]
        E_MAIL_TYPE_GIFT = 3,

        [ProtoEnum(Name = @"E_MAIL_TYPE_RANK_SEASON", Value = 4)]
        E_MAIL_TYPE_RANK_SEASON = 4,

        [ProtoEnum(Name = @"E_MAIL_TYPE_USER_NO_TEMPLATE", Value = 5)]
        E_MAIL_TYPE_USER_NO_TEMPLATE = 5,

        [ProtoEnum(Name = @"E_MAIL_TYPE_BATTLE_CARD_UNCLAIMED_REWARDS", Value = 6)]
        E_MAIL_TYPE_BATTLE_CARD_UNCLAIMED_REWARDS = 6
    }

    /// <summary>
    /// Only value 1 is named. Any other integer cast to this type, including the default 0, is not
    /// a defined member, and Enum.IsDefined returns false for it.
    /// </summary>
    [ProtoContractAttribute(Name = @"EMallSpecialType")]
    public enum EMallSpecialType
    {

        [ProtoEnum(Name = @"E_MALL_SPECIAL_TYPE_PERIOD_MALL_ITEM", Value = 1)]
        E_MALL_SPECIAL_TYPE_PERIOD_MALL_ITEM = 1
    }

    /// <summary>
    /// Six values, 1 to 6. Each NORMAL_ name and its RANK_ counterpart are separate numbers, such
    /// as NORMAL_WAIT 1 and RANK_WAIT 3. A switch that treats such a pair alike must therefore list
    /// both cases.
    /// </summary>
    [ProtoContractAttribute(Name = @"EMatchRobotType")]
    public enum EMatchRobotType
    {

        [ProtoEnum(Name = @"NORMAL_WAIT", Value = 1)]
        NORMAL_WAIT = 1,

        [ProtoEnum(Name = @"NORMAL_PROTECT", Value = 2)]
        NORMAL_PROTECT = 2,

        [ProtoEnum(Name = @"RANK_WAIT", Value = 3)]
        RANK_WAIT = 3,

        [ProtoEnum(Name = @"RANK_PROTECT", Value = 4)]
        RANK_PROTECT = 4,

        [ProtoEnum(Name = @"NORMAL_LOVE", Value = 5)]
        NORMAL_LOVE = 5,

        [ProtoEnum(Name = @"RANK_LOVE", Value = 6)]
        RANK_LOVE = 6
    }

    /// <summary>
    /// Two mission kinds, 1 and 2. The default 0 names neither.
    /// </summary>
    [ProtoContractAttribute(Name = @"EMissionType")]
    public enum EMissionType
    {

        [ProtoEnum(Name = @"E_MISSION_ALL", Value = 1)]
        E_MISSION_ALL = 1,

        [ProtoEnum(Name = @"E_MISSION_ACHIEVEMENT", Value = 2)]
        E_MISSION_ACHIEVEMENT = 2,
    }

    /// <summary>
    /// Two counting rules, 1 and 2. The default 0 names neither.
    /// </summary>
    [ProtoContractAttribute(Name = @"EMysteryBoxFlowType")]
    public enum EMysteryBoxFlowType
    {

        [ProtoEnum(Name = @"E_COUNT_MYSTERY_BOX_PER_STEP", Value = 1)]
        E_COUNT_MYSTERY_BOX_PER_STEP = 1,

        [ProtoEnum(Name = @"E_COUNT_EXHAUST_MYSTERY_BOX_TIMES_AND_BUY", Value = 2)]
        E_COUNT_EXHAUST_MYSTERY_BOX_TIMES_AND_BUY = 2
    }

    /// <summary>
    /// NONE is 1, not 0. default(EMysteryBoxType) is therefore 0 and not NONE, so comparing an
    /// unassigned field with NONE yields false.
    /// </summary>
    [ProtoContractAttribute(Name = @"EMysteryBoxType")]
    public enum EMysteryBoxType
    {
        [ProtoEnum(Name = @"NONE", Value = 1)]
        NONE = 1,

        [ProtoEnum(Name = @"REMOVE", Value = 2)]
        REMOVE = 2,

        [ProtoEnum(Name = @"LUCKY_DRAW", Value = 3)]
        LUCKY_DRAW = 3,

        [ProtoEnum(Name = @"LUCKY_BUY", Value = 4)]
        LUCKY_BUY = 4,

        [ProtoEnum(Name = @"OVER", Value = 5)]
        OVER = 5
    }

    /// <summary>
    /// OS_NOT_DEFINE at 0 is the default, so an unassigned OS field reads as not defined. The named
    /// platforms start at 1.
    /// </summary>
    [ProtoContractAttribute(Name = @"EOS")]
    public enum EOS
    {

        [ProtoEnum(Name = @"OS_NOT_DEFINE", Value = 0)]
        OS_NOT_DEFINE = 0,

        [ProtoEnum(Name = @"OS_IOS", Value = 1)]
        OS_IOS = 1,

        [ProtoEnum(Name = @"OS_ANDROID", Value = 2)]
        OS_ANDROID = 2,
        [ProtoEnum(Name = @"MACOSXEDITOR", Value = 3)]
        MACOSXEDITOR = 3,
    }

    /// <summary>
    /// Payment platforms numbered 1 to 4, with no member at 0, so a default-valued field names no
    /// platform.
    /// </summary>
    [ProtoContractAttribute(Name = @"EPayPlat")]
    public enum EPayPlat
    {
        [ProtoEnum(Name = @"PAY_PLAT_IOS", Value = 1)]
        PAY_PLAT_IOS = 1,

        [ProtoEnum(Name = @"PAY_PLAT_ANDROID", Value = 2)]
        PAY_PLAT_ANDROID = 2,

        [ProtoEnum(Name = @"PAY_PLAT_HUAWEI", Value = 3)]
        PAY_PLAT_HUAWEI = 3,

        [ProtoEnum(Name = @"PAY_PLAT_STEAM", Value = 4)]
        PAY_PLAT_STEAM = 4
    }

    /// <summary>
    /// Comparing states with &lt; or &gt; follows these numbers, for example PAID (3) &gt; FINISHED
    /// (2) &gt; PENDING (1). Inserting a member between existing numbers is not possible without
    /// renumbering, and renumbering would change what stored or sent values mean.
    /// </summary>
    [ProtoContractAttribute(Name = @"EPayRequestState")]
    public enum EPayRequestState
    {

        [ProtoEnum(Name = @"PAY_REQUEST_STATE_PENDING", Value = 1)]
        PAY_REQUEST_STATE_PENDING = 1,

        [ProtoEnum(Name = @"PAY_REQUEST_STATE_FINISHED", Value = 2)]
        PAY_REQUEST_STATE_FINISHED = 2,

        [ProtoEnum(Name = @"PAY_REQUEST_STATE_PAID", Value = 3)]
        PAY_REQUEST_STATE_PAID = 3
    }

    /// <summary>
    /// DISPATCHED is 0 and UNDISPATCHED is 1, so default(EPaymentRecordState) is DISPATCHED. A
    /// record whose state is never set reads as dispatched, not as undispatched.
    /// </summary>
    [ProtoContractAttribute(Name = @"EPaymentRecordState")]
    public enum EPaymentRecordState
    {

        [ProtoEnum(Name = @"PAYMENT_RECORD_STATE_DISPATCHED", Value = 0)]
        PAYMENT_RECORD_STATE_DISPATCHED = 0,

        [ProtoEnum(Name = @"PAYMENT_RECORD_STATE_UNDISPATCHED", Value = 1)]
        PAYMENT_RECORD_STATE_UNDISPATCHED = 1
    }

    /// <summary>
    /// Head types numbered 1 to 3; the default 0 names none of them.
    /// </summary>
    [ProtoContractAttribute(Name = @"EPlayerHeadType")]
    public enum EPlayerHeadType
    {

        [ProtoEnum(Name = @"E_PLAYER_HEAD_TYPE_DEFAULT", Value = 1)]
        E_PLAYER_HEAD_TYPE_DEFAULT = 1,

        [ProtoEnum(Name = @"E_PLAYER_HEAD_TYPE_OTHER", Value = 2)]
        E_PLAYER_HEAD_TYPE_OTHER = 2,

        [ProtoEnum(Name = @"E_PLAYER_HEAD_TYPE_ACTIVITY", Value = 3)]
        E_PLAYER_HEAD_TYPE_ACTIVITY = 3
    }

    /// <summary>
    /// Five punishment kinds numbered 1 to 5, each described by its own comment. As elsewhere, 0 is
    /// not a member.
    /// </summary>
    [ProtoContractAttribute(Name = @"EPunishTpye")]
    public enum EPunishTpye
    {
        // 中途遁逃
        [ProtoEnum(Name = @"FLEE", Value = 1)]
        FLEE = 1,

        // 游戏早退
        [ProtoEnum(Name = @"SLACK", Value = 2)]
        SLACK = 2,

        // 消极游戏
        [ProtoEnum(Name = @"NEGATIVE_PALY", Value = 3)]
        NEGATIVE_PALY = 3,

        // 没有确定加入
        [ProtoEnum(Name = @"NOT_CONFIRM_JOIN", Value = 4)]
        NOT_CONFIRM_JOIN = 4,

        // 信用值低
        [ProtoEnum(Name = @"CREDIT_SCORE_LOW", Value = 5)]
        CREDIT_SCORE_LOW = 5
    }

    /// <summary>
    /// Reasons numbered 1 to 5. Only 2 and 3 carry comments; the default 0 is not a member.
    /// </summary>
    [ProtoContractAttribute(Name = @"ERankScoreChangReason")]
    public enum ERankScoreChangReason
    {
        [ProtoEnum(Name = @"E_RANK_SCORE_CHNAGE_REASON_ACTIVE", Value = 1)]
        E_RANK_SCORE_CHNAGE_REASON_ACTIVE = 1,

        // 连胜补偿 
        [ProtoEnum(Name = @"E_RANK_SCORE_CHNAGE_REASON_CONTINUOUS_WIN", Value = 2)]
        E_RANK_SCORE_CHNAGE_REASON_CONTINUOUS_WIN = 2,

        // 回合得分
        [ProtoEnum(Name = @"E_RANK_SCORE_CHNAGE_REASON_ROUND_RANK", Value = 3)]
        E_RANK_SCORE_CHNAGE_REASON_ROUND_RANK = 3,

        [ProtoEnum(Name = @"E_RANK_SCORE_CHNAGE_REASON_STRONG_RIVAL", Value = 4)]
        E_RANK_SCORE_CHNAGE_REASON_STRONG_RIVAL = 4,

        [ProtoEnum(Name = @"E_RANK_SCORE_CHNAGE_REASON_WITH_HONOR", Value = 5)]
        E_RANK_SCORE_CHNAGE_REASON_WITH_HONOR = 5
    }

    /// <summary>
    /// Reasons fall into three numeric ranges, 0 to 2, 1000 to 1048, and 2000, and the numbers
    /// between those ranges are unassigned. REASON_NONE at 0 is the default. Values 0 to 127 take
    /// one varint byte, while every value from 1000 upward takes two.
    /// </summary>
    [ProtoContractAttribute(Name = @"EReason")]
    public enum EReason
    {
        /// <summary>
        /// Being 0, this is the value any EReason field holds before assignment.
        /// </summary>
        [ProtoEnum(Name = @"REASON_NONE", Value = 0)]
        REASON_NONE = 0,

        [ProtoEnum(Name = @"REASON_ROLE_INIT", Value = 1)]
        REASON_ROLE_INIT = 1,

        [ProtoEnum(Name = @"REASON_GM", Value = 2)]
        REASON_GM = 2,

        /// <summary>
        /// First value of the 1000 range. As a varint, 1000 = 7 × 128 + 104, so it is written as
        /// 104 with the continuation bit set, followed by 7: two bytes.
        /// </summary>
        [ProtoEnum(Name = @"REASON_BUY", Value = 1000)]
        REASON_BUY = 1000,

        [ProtoEnum(Name = @"REASON_SYSTEAM_MAIL", Value = 1001)]
        REASON_SYSTEAM_MAIL = 1001,

        [ProtoEnum(Name = @"REASON_USER_MAIL", Value = 1002)]
        REASON_USER_MAIL = 1002,

        [ProtoEnum(Name = @"REASON_GAME_REWARD", Value = 1003)]
        REASON_GAME_REWARD = 1003,

        [ProtoEnum(Name = @"REASON_INVENTORY_USE", Value = 1004)]
        REASON_INVENTORY_USE = 1004,

        [ProtoEnum(Name = @"REASON_INVENTORY_SALE", Value = 1005)]
        REASON_INVENTORY_SALE = 1005,

        [ProtoEnum(Name = @"REASON_OPEN_BOX", Value = 1006)]
        REASON_OPEN_BOX = 1006,

        [ProtoEnum(Name = @"REASON_MALL_BUY", Value = 1007)]
        REASON_MALL_BUY = 1007,

        [ProtoEnum(Name = @"REASON_DAILY_MISSION", Value = 1008)]
        REASON_DAILY_MISSION = 1008,

        [ProtoEnum(Name = @"REASON_DAILY_ACTIVITY", Value = 1009)]
        REASON_DAILY_ACTIVITY = 1009,

        [ProtoEnum(Name = @"REASON_NOVICE_GUIDE_REWARD", Value = 1010)]
        REASON_NOVICE_GUIDE_REWARD = 1010,

        [ProtoEnum(Name = @"REASON_SELL", Value = 1011)]
        REASON_SELL = 1011,

        [ProtoEnum(Name = @"REASON_ACTIVITY_REWARD", Value = 1012)]
        REASON_ACTIVITY_REWARD = 1012,

        [ProtoEnum(Name = @"REASON_BUY_RUNE_SLOT", Value = 1013)]
        REASON_BUY_RUNE_SLOT = 1013,

        [ProtoEnum(Name = @"REASON_BUY_RUNE_PAGE", Value = 1014)]
        REASON_BUY_RUNE_PAGE = 1014,

        [ProtoEnum(Name = @"REASON_FIRST_PAY_REWARD", Value = 1015)]
        REASON_FIRST_PAY_REWARD = 1015,

        [ProtoEnum(Name = @"REASON_BUY_DROP_BOX", Value = 1016)]
        REASON_BUY_DROP_BOX = 1016,

        [ProtoEnum(Name = @"REASON_OPEN_DROP_BOX", Value = 1017)]
        REASON_OPEN_DROP_BOX = 1017,

        [ProtoEnum(Name = @"REASON_RECHARGE", Value = 1018)]
        REASON_RECHARGE = 1018,

        [ProtoEnum(Name = @"REASON_RENAME", Value = 1019)]
        REASON_RENAME = 1019,

        /// <summary>
        /// Values in this range rise by one per member. A new reason appended after 1048 keeps the
        /// run contiguous and does not reuse any number already used in messages.
        /// </summary>
        [ProtoEnum(Name = @"REASON_MYSTERY_BOX", Value = 1020)]
        REASON_MYSTERY_BOX = 1020,

        // 官方赠送引导英雄
        [ProtoEnum(Name = @"REASON_FREE_HERO", Value = 1021)]
        REASON_FREE_HERO = 1021,
        
        // 符文2升级
        [ProtoEnum(Name = @"REASON_RUNE2_LEVEL_UP", Value = 1022)]
        REASON_RUNE2_LEVEL_UP = 1022,

        [ProtoEnum(Name = @"REASON_RANK_V2_SEASON_REWARD", Value = 1023)]
        REASON_RANK_V2_SEASON_REWARD = 1023,

        [ProtoEnum(Name = @"REASON_RANK_V2_SEASON_UNDERFILL", Value = 1024)]
        REASON_RANK_V2_SEASON_UNDERFILL = 1024,

        [ProtoEnum(Name = @"REASON_MALL_RESET_QUOTA", Value = 1025)]
        REASON_MALL_RESET_QUOTA = 1025,

        // 获得旧机制排位赛赛季奖励
        [ProtoEnum(Name = @"REASON_COMPENSATION_V1_RANK", Value = 1026)]
        REASON_COMPENSATION_V1_RANK = 1026,

        // 获得旧机制符文升级补偿
        [ProtoEnum(Name = @"REASON_COMPENSATION_V1_RUNE", Value = 1027)]
        REASON_COMPENSATION_V1_RUNE = 1027,

        // 获得旧机制符文宝箱奖励
        [ProtoEnum(Name = @"REASON_COMPENSATION_V1_RUNE_BOX", Value = 1028)]
        REASON_COMPENSATION_V1_RUNE_BOX = 1028,

        [ProtoEnum(Name = @"REASON_COMPENSATION_V1_MALL_BUY", Value = 1029)]
        REASON_COMPENSATION_V1_MALL_BUY = 1029,

        [ProtoEnum(Name = @"REASON_LUCKY_WHEEL", Value = 1030)]
        REASON_LUCKY_WHEEL = 1030,

        [ProtoEnum(Name = @"REASON_RAFFLE_ITEM", Value = 1031)]
        REASON_RAFFLE_ITEM = 1031,

        [ProtoEnum(Name = @"REASON_GROWTH_FUND", Value = 1032)]
        REASON_GROWTH_FUND = 1032,

        [ProtoEnum(Name = @"REASON_ACTIVITY_OPERATION", Value = 1033)]
        REASON_ACTIVITY_OPERATION = 1033,

        [ProtoEnum(Name = @"REASON_HUAWEI_ONLY", Value = 1034)]
        REASON_HUAWEI_ONLY = 1034,

        [ProtoEnum(Name = @"REASON_BUY_BATTLE_LEVEL", Value = 1035)]
        REASON_BUY_BATTLE_LEVEL = 1035,

        [ProtoEnum(Name = @"REASON_BATTLE_CARD_REWARD", Value = 1036)]
        REASON_BATTLE_CARD_REWARD = 1036,

        [ProtoEnum(Name = @"REASON_DEFAULT_REBIRTH_EFFECT", Value = 1037)]
        REASON_DEFAULT_REBIRTH_EFFECT = 1037,

        // 神秘商店刷新
        [ProtoEnum(Name = @"REASON_MYSTERY_MALL_REFRESH", Value = 1038)]
        REASON_MYSTERY_MALL_REFRESH = 1038,

        // 神秘商店购买
        [ProtoEnum(Name = @"REASON_MYSTERY_MALL_BUY", Value = 1039)]
        REASON_MYSTERY_MALL_BUY = 1039,

        [ProtoEnum(Name = @"REASON_BATTLE_CARD_COMPENSATION_BUY", Value = 1040)]
        REASON_BATTLE_CARD_COMPENSATION_BUY = 1040,

        [ProtoEnum(Name = @"REASON_RANK_SEASON_REWARD", Value = 1041)]
        REASON_RANK_SEASON_REWARD = 1041,

        [ProtoEnum(Name = @"REASON_RANK_WEEK_REWARD", Value = 1042)]
        REASON_RANK_WEEK_REWARD = 1042,

        [ProtoEnum(Name = @"REASON_RUNE_V3_STAGE1_LEVELUP", Value = 1043)]
        REASON_RUNE_V3_STAGE1_LEVELUP = 1043,

        [ProtoEnum(Name = @"REASON_RUNE_V3_STAGE2_REFRESH", Value = 1044)]
        REASON_RUNE_V3_STAGE2_REFRESH = 1044,

        [ProtoEnum(Name = @"REASON_RUNE_V3_BUY_PAGE", Value = 1045)]
        REASON_RUNE_V3_BUY_PAGE = 1045,

        [ProtoEnum(Name = @"REASON_COMPENSATION_V2_RANK", Value = 1046)]
        REASON_COMPENSATION_V2_RANK = 1046,

        [ProtoEnum(Name = @"REASON_COMPENSATION_V2_GOLD_AND_DIAMOND", Value = 1047)]
        REASON_COMPENSATION_V2_GOLD_AND_DIAMOND = 1047,

        [ProtoEnum(Name = @"REASON_COMPENSATION_V2_RUNE", Value = 1048)]
        REASON_COMPENSATION_V2_RUNE = 1048,

        /// <summary>
        /// REASON_USE stands alone at 2000, past the 1000 range. 2000 = 15 × 128 + 80, so it still
        /// encodes in two varint bytes.
        /// </summary>
        [ProtoEnum(Name = @"REASON_USE", Value = 2000)]
        REASON_USE = 2000
    }

    /// <summary>
    /// Values 1, 2 and 4 are distinct powers of two, so each owns one bit and several can be OR-ed
    /// into one integer. For example, NEW|CHILD|UPGRADE = 7, and (mask &amp; 4) != 0 tests UPGRADE.
    /// The type has no [Flags] attribute, so ToString on a combined value such as 7 prints the
    /// number, not the names.
    /// </summary>
    [ProtoContractAttribute(Name = @"ERedPointFlag")]
    public enum ERedPointFlag
    {

        [ProtoEnum(Name = @"E_REDPOINT_NEW", Value = 1)]
        E_REDPOINT_NEW = 1,

        [ProtoEnum(Name = @"E_REDPOINT_CHILD", Value = 2)]
        E_REDPOINT_CHILD = 2,

        [ProtoEnum(Name = @"E_REDPOINT_UPGRADE", Value = 4)]
        E_REDPOINT_UPGRADE = 4
    }

    /// <summary>
    /// Every value is a single bit, from 1 (bit 0) up to 262144 (bit 18), and 256 (bit 8) is not
    /// assigned. OR-ing sections gives a mask; for example, REGISTER_INFO|LOGIN_INFO|BASIC_INFO = 1
    /// + 2 + 8 = 11. Like ERedPointFlag, this type has no [Flags] attribute.
    /// </summary>
    [ProtoContractAttribute(Name = @"ERoleSectionID")]
    public enum ERoleSectionID
    {

        [ProtoEnum(Name = @"E_ROLE_SECTION_REGISTER_INFO", Value = 1)]
        E_ROLE_SECTION_REGISTER_INFO = 1,

        [ProtoEnum(Name = @"E_ROLE_SECTION_LOGIN_INFO", Value = 2)]
        E_ROLE_SECTION_LOGIN_INFO = 2,

        [ProtoEnum(Name = @"E_ROLE_SECTION_DESC_INFO", Value = 4)]
        E_ROLE_SECTION_DESC_INFO = 4,

        [ProtoEnum(Name = @"E_ROLE_SECTION_BASIC_INFO", Value = 8)]
        E_ROLE_SECTION_BASIC_INFO = 8,

        [ProtoEnum(Name = @"E_ROLE_SECTION_HERO_INFO", Value = 16)]
        E_ROLE_SECTION_HERO_INFO = 16,

        [ProtoEnum(Name = @"E_ROLE_SECTION_GAME_INFO", Value = 32)]
        E_ROLE_SECTION_GAME_INFO = 32,

        [ProtoEnum(Name = @"E_ROLE_SECTION_INVENTORY_INFO", Value = 64)]
        E_ROLE_SECTION_INVENTORY_INFO = 64,

        [ProtoEnum(Name = @"E_ROLE_SECTION_SETTING_INFO", Value = 128)]
        E_ROLE_SECTION_SETTING_INFO = 128,

        /// <summary>
        /// 512 follows 128 directly in this listing. A new section must take a bit that no member
        /// uses, so that masks built from existing members keep their meaning.
        /// </summary>
        [ProtoEnum(Name = @"E_ROLE_SECTION_BUFF_INFO", Value = 512)]
        E_ROLE_SECTION_BUFF_INFO = 512,

        [ProtoEnum(Name = @"E_ROLE_SECTION_MISSION_INFO", Value = 1024)]
        E_ROLE_SECTION_MISSION_INFO = 1024,

        [ProtoEnum(Name = @"E_ROLE_SECTION_EXTENDED_INFO", Value = 2048)]
        E_ROLE_SECTION_EXTENDED_INFO = 2048,

        [ProtoEnum(Name = @"E_ROLE_SECTION_RUNE_INFO", Value = 4096)]
        E_ROLE_SECTION_RUNE_INFO = 4096,

        [ProtoEnum(Name = @"E_ROLE_SECTION_ACTIVITY_INFO", Value = 8192)]
        E_ROLE_SECTION_ACTIVITY_INFO = 8192,

        /// <summary>
        /// From 16384 (2^14) on, a single value needs a three-byte varint, because two bytes hold
        /// at most 16383. The earlier values from 128 to 8192 take two bytes.
        /// </summary>
        [ProtoEnum(Name = @"E_ROLE_SECTION_PAY_INFO", Value = 16384)]
        E_ROLE_SECTION_PAY_INFO = 16384,

        [ProtoEnum(Name = @"E_ROLE_SECTION_RANK_INFO", Value = 32768)]
        E_ROLE_SECTION_RANK_INFO = 32768,

        [ProtoEnum(Name = @"E_ROLE_SECTION_MALL_INFO", Value = 65536)]
        E_ROLE_SECTION_MALL_INFO = 65536,

        [ProtoEnum(Name = @"E_ROLE_SECTION_MYSTERY_MALL_INFO", Value = 131072)]
        E_ROLE_SECTION_MYSTERY_MALL_INFO = 131072,

        /// <summary>
        /// 262144 is 2^18, the highest bit used. A mask with every listed section set is 2^19 − 1 −
        /// 256 = 524031, well inside int32.
        /// </summary>
        [ProtoEnum(Name = @"E_ROLE_SECTION_NEW_DAILY_MISSION_INFO", Value = 262144)]
        E_ROLE_SECTION_NEW_DAILY_MISSION_INFO = 262144
    }

    /// <summary>
    /// NONE at 0 is the default, so an unassigned selection reads as none. SELECTD at 1 and GIVEUP
    /// at 2 must be set explicitly.
    /// </summary>
    [ProtoContractAttribute(Name = @"ESelectKingType")]
    public enum ESelectKingType
    {

        [ProtoEnum(Name = @"E_SELECT_KING_NONE", Value = 0)]
        E_SELECT_KING_NONE = 0,

        [ProtoEnum(Name = @"E_SELECT_KING_SELECTD", Value = 1)]
        E_SELECT_KING_SELECTD = 1,

        [ProtoEnum(Name = @"E_SELECT_KING_GIVEUP", Value = 2)]
        E_SELECT_KING_GIVEUP = 2
    }
}
