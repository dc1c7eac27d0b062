#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace proto
{


    /// <summary>
    /// CMD declares no ProtoMember fields, so protobuf-net writes an instance only as the unknown
    /// fields held in its extension store. In practice the class acts as a container that scopes
    /// the nested enums as CMD.MainSvrCmd, CMD.DBSvrCmd and so on. Schema-based tools and other
    /// contract peers see the contract name CMD, so renaming it affects them even after every C#
    /// caller is updated.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"CMD")]
    [global::System.Serializable]
    public class CMD : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Holds unknown fields found during deserialization, so data from a peer with a wider
        /// contract survives a read-then-write round trip. It stays null until protobuf-net asks
        /// for storage with createIfMissing set to true.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// This is an explicit interface implementation, so it can be reached only through an
        /// IExtensible reference. Extensible.GetExtensionObject takes the field by ref so that it
        /// can create the store on first demand and write it back. When createIfMissing is false
        /// and nothing is stored yet, the call returns null, so code that reads extensions must
        /// handle null.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);

        /// <summary>
        /// This is the largest enum, spanning 131072 to 172371, entirely inside the band from 2 ×
        /// 65536 to 3 × 65536 − 1. It has three runs: 131072 to 131585, 135168 (131072 + 4096) to
        /// 135341, and 172032 (131072 + 40960) to 172371. A new code must take a number no other
        /// member uses, because two members with the same Value cannot be told apart once written.
        /// </summary>
        [global::ProtoBuf.ProtoContract(Name = @"MainSvrCmd")]
        public enum MainSvrCmd
        {

            /// <summary>
            /// This is the pair layout used through most of the file: the REQ value is even and its
            /// RSP is one higher, so request 131072 is answered by 131073. Adding one to a request
            /// gives the matching response for every REQ/RSP pair shown here.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_LOGIN_REQ", Value = 131072)]
            MAIN_LOGIN_REQ = 131072,
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_LOGIN_RSP", Value = 131073)]
            MAIN_LOGIN_RSP = 131073,
            /// <summary>
            /// The logout, heartbeat and user-info pairs follow without gaps, so the first eight
            /// values run 131072 to 131079 in unbroken order.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_LOGOUT_REQ", Value = 131074)]
            MAIN_LOGOUT_REQ = 131074,
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_LOGOUT_RSP", Value = 131075)]
            MAIN_LOGOUT_RSP = 131075,
            /// <summary>
            /// On every member of this file the identifier and the attribute Name agree.
            /// protobuf-net writes only the number, so renaming just the identifier leaves encoded
            /// data unchanged. Schema output and any lookup by name follow the Name string, so the
            /// two should be edited together.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_HEARTBEAT_REQ", Value = 131076)]
            MAIN_HEARTBEAT_REQ = 131076,
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_HEARTBEAT_RSP", Value = 131077)]
            MAIN_HEARTBEAT_RSP = 131077,
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_GET_USER_INFO_REQ", Value = 131078)]
            MAIN_GET_USER_INFO_REQ = 131078,
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_GET_USER_INFO_RSP", Value = 131079)]
            MAIN_GET_USER_INFO_RSP = 131079,
            /// <summary>
            /// Numbering jumps from 131079 to 131084 here. No member in the file uses 131080 to
            /// 131083, so a new pair placed there would not clash with an existing one.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_CARD_LEVEL_UP_REQ", Value = 131084)]
            MAIN_CARD_LEVEL_UP_REQ = 131084,
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_CARD_LEVEL_UP_RSP", Value = 131085)]
            MAIN_CARD_LEVEL_UP_RSP = 131085,
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_CARD_USE_GROUP_REQ", Value = 131086)]
            MAIN_CARD_USE_GROUP_REQ = 131086,
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_CARD_USE_GROUP_RSP", Value = 131087)]
            MAIN_CARD_USE_GROUP_RSP = 131087,
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_CARD_USE_CARD_REQ", Value = 131088)]
            MAIN_CARD_USE_CARD_REQ = 131088,
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_CARD_USE_CARD_RSP", Value = 131089)]
            MAIN_CARD_USE_CARD_RSP = 131089,
            /// <summary>
            /// The ProtoEnum Value and the C# constant hold the same number in two places. An edit
            /// that changes one without the other makes the C# value differ from the value
            /// protobuf-net maps to this member.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_BUY_REQ", Value = 131090)]
            MAIN_BUY_REQ = 131090,
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_BUY_RSP", Value = 131091)]
            MAIN_BUY_RSP = 131091,
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_HERO_USE_SKIN_REQ", Value = 131092)]
            MAIN_HERO_USE_SKIN_REQ = 131092,
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_HERO_USE_SKIN_RSP", Value = 131093)]
            MAIN_HERO_USE_SKIN_RSP = 131093,
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_SETTING_REQ", Value = 131094)]
            MAIN_SETTING_REQ = 131094,
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_SETTING_RSP", Value = 131095)]
            MAIN_SETTING_RSP = 131095,
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_TOUCH_REQ", Value = 131096)]
            MAIN_TOUCH_REQ = 131096,
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_TOUCH_RSP", Value = 131097)]
            MAIN_TOUCH_RSP = 131097,
            /// <summary>
            /// After 131097 the values resume at 131104, so 131098 to 131103 belong to no member.
            /// GAME_LOG_REPORT has no MAIN_ prefix but sits in the same run, so a name prefix does
            /// not decide which range a code falls in.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name = @"GAME_LOG_REPORT_REQ", Value = 131104)]
            GAME_LOG_REPORT_REQ = 131104,
            [global::ProtoBuf.ProtoEnum(Name = @"GAME_LOG_REPORT_RSP", Value = 131105)]
            GAME_LOG_REPORT_RSP = 131105,
            /// <summary>
            /// CLIENT_CRITICAL_LOG has no RSP partner, and 131107 is not assigned. A reply derived
            /// by adding one to this value would therefore find no member.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name = @"CLIENT_CRITICAL_LOG", Value = 131106)]
            CLIENT_CRITICAL_LOG = 131106,
            /// <summary>
            /// The inventory, mall, mission and novice-guide pairs start at 131120 and run without
            /// gaps to 131133. Values 131107 to 131119 are left free before them.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name = @"INVENTORY_USE_REQ", Value = 131120)]
            INVENTORY_USE_REQ = 131120,
            [global::ProtoBuf.ProtoEnum(Name = @"INVENTORY_USE_RSP", Value = 131121)]
            INVENTORY_USE_RSP = 131121,
            [global::ProtoBuf.ProtoEnum(Name = @"INVENTORY_SALE_REQ", Value = 131122)]
            INVENTORY_SALE_REQ = 131122,
            [global::ProtoBuf.ProtoEnum(Name = @"INVENTORY_SALE_RSP", Value = 131123)]
            INVENTORY_SALE_RSP = 131123,
            [global::ProtoBuf.ProtoEnum(Name = @"MALL_BUY_REQ", Value = 131124)]
            MALL_BUY_REQ = 131124,
            [global::ProtoBuf.ProtoEnum(Name = @"MALL_BUY_RSP", Value = 131125)]
            MALL_BUY_RSP = 131125,
            /// <summary>
            /// Mission reward redemption has a plain pair at 131126 and an activity pair at 131128.
            /// They are separate members and separate numbers, so a handler for one does not
            /// receive the other.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name = @"MISSION_REDEEM_REWARD_REQ", Value = 131126)]
            MISSION_REDEEM_REWARD_REQ = 131126,
            [global::ProtoBuf.ProtoEnum(Name = @"MISSION_REDEEM_REWARD_RSP", Value = 131127)]
            MISSION_REDEEM_REWARD_RSP = 131127,
            [global::ProtoBuf.ProtoEnum(Name = @"MISSION_REDEEM_ACTIVITY_REWARD_REQ", Value = 131128)]
            MISSION_REDEEM_ACTIVITY_REWARD_REQ = 131128,
            [global::ProtoBuf.ProtoEnum(Name = @"MISSION_REDEEM_ACTIVITY_REWARD_RSP", Value = 131129)]
            MISSION_REDEEM_ACTIVITY_REWARD_RSP = 131129,
            [global::ProtoBuf.ProtoEnum(Name = @"SET_NOVICE_GUIDE_REQ", Value = 131130)]
            SET_NOVICE_GUIDE_REQ = 131130,
            [global::ProtoBuf.ProtoEnum(Name = @"SET_NOVICE_GUIDE_RSP", Value = 131131)]
            SET_NOVICE_GUIDE_RSP = 131131,
            [global::ProtoBuf.ProtoEnum(Name = @"REDEEM_NOVICE_GUIDE_REWARD_REQ", Value = 131132)]
            REDEEM_NOVICE_GUIDE_REWARD_REQ = 131132,
            [global::ProtoBuf.ProtoEnum(Name = @"REDEEM_NOVICE_GUIDE_REWARD_RSP", Value = 131133)]
            REDEEM_NOVICE_GUIDE_REWARD_RSP = 131133,
            /// <summary>
            /// After 131133 the next value is 131154, a gap of twenty. The RUNE2 pair and the
            /// RUNE_V3 pairs sit side by side from 131154 to 131163, so the two level-up requests
            /// have different codes: 131154 and 131156.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name = @"RUNE2_LEVEL_UP_REQ", Value = 131154)]
            RUNE2_LEVEL_UP_REQ = 131154,
            [global::ProtoBuf.ProtoEnum(Name = @"RUNE2_LEVEL_UP_RSP", Value = 131155)]
            RUNE2_LEVEL_UP_RSP = 131155,
            [global::ProtoBuf.ProtoEnum(Name = @"RUNE_V3_LEVEL_UP_REQ", Value = 131156)]
            RUNE_V3_LEVEL_UP_REQ = 131156,
            [global::ProtoBuf.ProtoEnum(Name = @"RUNE_V3_LEVEL_UP_RSP", Value = 131157)]
            RUNE_V3_LEVEL_UP_RSP = 131157,
            /// <summary>
            /// The RUNE_V3 refresh, use-or-discard and buy-page pairs follow the RUNE_V3 level-up
            /// pair with no gap. Their even REQ values are 131158, 131160 and 131162.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name = @"RUNE_V3_REFRESH_SUPRER_RUNE_REQ", Value = 131158)]
            RUNE_V3_REFRESH_SUPRER_RUNE_REQ = 131158,
            [global::ProtoBuf.ProtoEnum(Name = @"RUNE_V3_REFRESH_SUPRER_RUNE_RSP", Value = 131159)]
            RUNE_V3_REFRESH_SUPRER_RUNE_RSP = 131159,
            [global::ProtoBuf.ProtoEnum(Name = @"RUNE_V3_USE_OR_DISCARD_NEW_SUPER_RUNE_REQ", Value = 131160)]
            RUNE_V3_USE_OR_DISCARD_NEW_SUPER_RUNE_REQ = 131160,
            [global::ProtoBuf.ProtoEnum(Name = @"RUNE_V3_USE_OR_DISCARD_NEW_SUPER_RUNE_RSP", Value = 131161)]
            RUNE_V3_USE_OR_DISCARD_NEW_SUPER_RUNE_RSP = 131161,
            [global::ProtoBuf.ProtoEnum(Name = @"RUNE_V3_BUY_PAGE_REQ", Value = 131162)]
            RUNE_V3_BUY_PAGE_REQ = 131162,
            [global::ProtoBuf.ProtoEnum(Name = @"RUNE_V3_BUY_PAGE_RSP", Value = 131163)]
            RUNE_V3_BUY_PAGE_RSP = 131163,
            /// <summary>
            /// Payment-related pairs restart at 131168 after 131163, leaving 131164 to 131167 free.
            /// The first-pay reward, debug and treasure-chest pairs then run without gaps to
            /// 131173.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name = @"PAY_REDEEM_FIRST_PAY_REWARD_REQ", Value = 131168)]
            PAY_REDEEM_FIRST_PAY_REWARD_REQ = 131168,
            [global::ProtoBuf.ProtoEnum(Name = @"PAY_REDEEM_FIRST_PAY_REWARD_RSP", Value = 131169)]
            PAY_REDEEM_FIRST_PAY_REWARD_RSP = 131169,
            [global::ProtoBuf.ProtoEnum(Name = @"PAY_DEBUG_REQ", Value = 131170)]
            PAY_DEBUG_REQ = 131170,
            [global::ProtoBuf.ProtoEnum(Name = @"PAY_DEBUG_RSP", Value = 131171)]
            PAY_DEBUG_RSP = 131171,
            [global::ProtoBuf.ProtoEnum(Name = @"OPEN_TREASURE_CHEST_REQ", Value = 131172)]
            OPEN_TREASURE_CHEST_REQ = 131172,
            [global::ProtoBuf.ProtoEnum(Name = @"OPEN_TREASURE_CHEST_RSP", Value = 131173)]
            OPEN_TREASURE_CHEST_RSP = 131173,
            /// <summary>
            /// After 131173 the values resume at 131184. The feedback, inform and game-record pairs
            /// then run without gaps to 131189.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name = @"INAPP_FEEDBACK_REQ", Value = 131184)]
            INAPP_FEEDBACK_REQ = 131184,
            [global::ProtoBuf.ProtoEnum(Name = @"INAPP_FEEDBACK_RSP", Value = 131185)]
            INAPP_FEEDBACK_RSP = 131185,
            /// <summary>
            /// The response member of ADD_INFORM ends in RSQ, not RSP. A lookup by name, such as
            /// Enum.Parse on a built string, must use that exact name, while code working from the
            /// number 131187 is unaffected.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name = @"ADD_INFORM_REQ", Value = 131186)]
            ADD_INFORM_REQ = 131186,
            [global::ProtoBuf.ProtoEnum(Name = @"ADD_INFORM_RSQ", Value = 131187)]
            ADD_INFORM_RSQ = 131187,
            /// <summary>
            /// The GET_GAME_RECORD pair closes this stretch at 131189. The mystery box codes start
            /// at 131200, leaving 131190 to 131199 without a member.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name = @"GET_GAME_RECORD_BY_UNIVERSAL_ID_REQ", Value = 131188)]
            GET_GAME_RECORD_BY_UNIVERSAL_ID_REQ = 131188,
            [global::ProtoBuf.ProtoEnum(Name = @"GET_GAME_RECORD_BY_UNIVERSAL_ID_RSP", Value = 131189)]
            GET_GAME_RECORD_BY_UNIVERSAL_ID_RSP = 131189,
            /// <summary>
            /// The mystery box codes take four consecutive pairs from 131200 to 131207, for remove,
            /// draw, buy and get-conf. The free-hero pair follows directly at 131208.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name = @"MYSTERYBOX_REMOVE_ITEM_REQ", Value = 131200)]
            MYSTERYBOX_REMOVE_ITEM_REQ = 131200,
            [global::ProtoBuf.ProtoEnum(Name = @"MYSTERYBOX_REMOVE_ITEM_RSP", Value = 131201)]
            MYSTERYBOX_REMOVE_ITEM_RSP = 131201,
            [global::ProtoBuf.ProtoEnum(Name = @"MYSTERYBOX_LUCKY_DRAW_REQ", Value = 131202)]
            MYSTERYBOX_LUCKY_DRAW_REQ = 131202,
            [global::ProtoBuf.ProtoEnum(Name = @"MYSTERYBOX_LUCKY_DRAW_RSP", Value = 131203)]
            MYSTERYBOX_LUCKY_DRAW_RSP = 131203,
            [global::ProtoBuf.ProtoEnum(Name = @"MYSTERYBOX_LUCKY_BUY_REQ", Value = 131204)]
            MYSTERYBOX_LUCKY_BUY_REQ = 131204,
            [global::ProtoBuf.ProtoEnum(Name = @"MYSTERYBOX_LUCKY_BUY_RSP", Value = 131205)]
            MYSTERYBOX_LUCKY_BUY_RSP = 131205,
            [global::ProtoBuf.ProtoEnum(Name = @"MYSTERYBOX_GET_CONF_REQ", Value = 131206)]
            MYSTERYBOX_GET_CONF_REQ = 131206,
            [global::ProtoBuf.ProtoEnum(Name = @"MYSTERYBOX_GET_CONF_RSP", Value = 131207)]
            MYSTERYBOX_GET_CONF_RSP = 131207,
            [global::ProtoBuf.ProtoEnum(Name = @"DRAW_FREE_HERO_REQ", Value = 131208)]
            DRAW_FREE_HERO_REQ = 131208,
            [global::ProtoBuf.ProtoEnum(Name = @"DRAW_FREE_HERO_RSP", Value = 131209)]
            DRAW_FREE_HERO_RSP = 131209,
            /// <summary>
            /// There are two rank settlement redeem pairs: the V2 one at 131210 and the plain one
            /// at 131214, with the raffle pair between them. They are distinct numbers, so each
            /// reaches only the code that switches on that exact member.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_REDEEM_RANK_V2_SETTLEMENTS_REQ", Value = 131210)]
            MAIN_REDEEM_RANK_V2_SETTLEMENTS_REQ = 131210,
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_REDEEM_RANK_V2_SETTLEMENTS_RSP", Value = 131211)]
            MAIN_REDEEM_RANK_V2_SETTLEMENTS_RSP = 131211,
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_DRAW_RAFFLE_ITEM_REQ", Value = 131212)]
            MAIN_DRAW_RAFFLE_ITEM_REQ = 131212,
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_DRAW_RAFFLE_ITEM_RSP", Value = 131213)]
            MAIN_DRAW_RAFFLE_ITEM_RSP = 131213,
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_REDEEM_RANK_SETTLEMENTS_REQ", Value = 131214)]
            MAIN_REDEEM_RANK_SETTLEMENTS_REQ = 131214,
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_REDEEM_RANK_SETTLEMENTS_RSP", Value = 131215)]
            MAIN_REDEEM_RANK_SETTLEMENTS_RSP = 131215,
            /// <summary>
            /// The mystery mall refresh and buy pairs at 131216 and 131218 are separate from the
            /// mystery box codes at 131200, even though the wording is similar.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name = @"MYSTERY_MALL_REFRESH_REQ", Value = 131216)]
            MYSTERY_MALL_REFRESH_REQ = 131216,
            [global::ProtoBuf.ProtoEnum(Name = @"MYSTERY_MALL_REFRESH_RSP", Value = 131217)]
            MYSTERY_MALL_REFRESH_RSP = 131217,
            [global::ProtoBuf.ProtoEnum(Name = @"MYSTERY_MALL_BUY_REQ", Value = 131218)]
            MYSTERY_MALL_BUY_REQ = 131218,
            [global::ProtoBuf.ProtoEnum(Name = @"MYSTERY_MALL_BUY_RSP", Value = 131219)]
            MYSTERY_MALL_BUY_RSP = 131219,
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_REDEEM_RANK_WEEK_REWARDS_REQ", Value = 131220)]
            MAIN_REDEEM_RANK_WEEK_REWARDS_REQ = 131220,
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_REDEEM_RANK_WEEK_REWARDS_RSP", Value = 131221)]
            MAIN_REDEEM_RANK_WEEK_REWARDS_RSP = 131221,
            /// <summary>
            /// MAIN_SET_CUR_ACTION closes the unbroken stretch at 131223. The next value, 131328,
            /// is 105 higher.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_SET_CUR_ACTION_REQ", Value = 131222)]
            MAIN_SET_CUR_ACTION_REQ = 131222,
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_SET_CUR_ACTION_RSP", Value = 131223)]
            MAIN_SET_CUR_ACTION_RSP = 131223,
            /// <summary>
            /// 131328 equals 131072 + 256, and the match codes start here. 131330 and 131331 are
            /// not assigned, so MAIN_MATCH and MAIN_DROP_CUR_GAME are two pairs with a two-value
            /// gap between them.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_MATCH_REQ", Value = 131328)]
            MAIN_MATCH_REQ = 131328,
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_MATCH_RSP", Value = 131329)]
            MAIN_MATCH_RSP = 131329,
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_DROP_CUR_GAME_REQ", Value = 131332)]
            MAIN_DROP_CUR_GAME_REQ = 131332,
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_DROP_CUR_GAME_RSP", Value = 131333)]
            MAIN_DROP_CUR_GAME_RSP = 131333,
            /// <summary>
            /// The team match invite, kickout, accept, cancel, quit and reset pairs run without
            /// gaps from 131334 to 131345, each REQ even with its RSP one above. The rank-info pair
            /// follows at 131346.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name = @"TEAM_MATCH_INVITE_REQ", Value = 131334)]
            TEAM_MATCH_INVITE_REQ = 131334,
            [global::ProtoBuf.ProtoEnum(Name = @"TEAM_MATCH_INVITE_RSP", Value = 131335)]
            TEAM_MATCH_INVITE_RSP = 131335,
            [global::ProtoBuf.ProtoEnum(Name = @"TEAM_MATCH_KICKOUT_REQ", Value = 131336)]
            TEAM_MATCH_KICKOUT_REQ = 131336,
            [global::ProtoBuf.ProtoEnum(Name = @"TEAM_MATCH_KICKOUT_RSP", Value = 131337)]
            TEAM_MATCH_KICKOUT_RSP = 131337,
            [global::ProtoBuf.ProtoEnum(Name = @"TEAM_MATCH_ACCEPT_INVITE_REQ", Value = 131338)]
            TEAM_MATCH_ACCEPT_INVITE_REQ = 131338,
            [global::ProtoBuf.ProtoEnum(Name = @"TEAM_MATCH_ACCEPT_INVITE_RSP", Value = 131339)]
            TEAM_MATCH_ACCEPT_INVITE_RSP = 131339,
            [global::ProtoBuf.ProtoEnum(Name = @"TEAM_MATCH_CANCEL_REQ", Value = 131340)]
            TEAM_MATCH_CANCEL_REQ = 131340,
            [global::ProtoBuf.ProtoEnum(Name = @"TEAM_MATCH_CANCEL_RSP", Value = 131341)]
            TEAM_MATCH_CANCEL_RSP = 131341,
            [global::ProtoBuf.ProtoEnum(Name = @"TEAM_MATCH_QUIT_REQ", Value = 131342)]
            TEAM_MATCH_QUIT_REQ = 131342,
            [global::ProtoBuf.ProtoEnum(Name = @"TEAM_MATCH_QUIT_RSP", Value = 131343)]
            TEAM_MATCH_QUIT_RSP = 131343,
            [global::ProtoBuf.ProtoEnum(Name = @"TEAM_MATCH_RESET_REQ", Value = 131344)]
            TEAM_MATCH_RESET_REQ = 131344,
            [global::ProtoBuf.ProtoEnum(Name = @"TEAM_MATCH_RESET_RSP", Value = 131345)]
            TEAM_MATCH_RESET_RSP = 131345,
            [global::ProtoBuf.ProtoEnum(Name = @"GET_RANK_INFO_REQ", Value = 131346)]
            GET_RANK_INFO_REQ = 131346,
            [global::ProtoBuf.ProtoEnum(Name = @"GET_RANK_INFO_RSP", Value = 131347)]
            GET_RANK_INFO_RSP = 131347,
            /// <summary>
            /// The profile setters start at 131360 after a gap from 131347. The gender, name,
            /// search-visibility and name-duplication pairs use 131360 to 131367.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name = @"SET_GENDER_REQ", Value = 131360)]
            SET_GENDER_REQ = 131360,
            [global::ProtoBuf.ProtoEnum(Name = @"SET_GENDER_RSP", Value = 131361)]
            SET_GENDER_RSP = 131361,
            [global::ProtoBuf.ProtoEnum(Name = @"SET_NAME_REQ", Value = 131362)]
            SET_NAME_REQ = 131362,
            [global::ProtoBuf.ProtoEnum(Name = @"SET_NAME_RSP", Value = 131363)]
            SET_NAME_RSP = 131363,
            [global::ProtoBuf.ProtoEnum(Name = @"SET_INVISIBLE_BY_SEARCH_REQ", Value = 131364)]
            SET_INVISIBLE_BY_SEARCH_REQ = 131364,
            [global::ProtoBuf.ProtoEnum(Name = @"SET_INVISIBLE_BY_SEARCH_RSP", Value = 131365)]
            SET_INVISIBLE_BY_SEARCH_RSP = 131365,
            /// <summary>
            /// QUERY_NAME_DUPLICATION here and MYSQL_QUERY_NAME_DUPLICATION in MysqlSvrCmd are
            /// separate codes, 131366 and 856068. Similar names in two enums do not mean shared
            /// values.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name = @"QUERY_NAME_DUPLICATION_REQ", Value = 131366)]
            QUERY_NAME_DUPLICATION_REQ = 131366,
            [global::ProtoBuf.ProtoEnum(Name = @"QUERY_NAME_DUPLICATION_RSP", Value = 131367)]
            QUERY_NAME_DUPLICATION_RSP = 131367,
            /// <summary>
            /// After 131367 the values resume at 131380. The image, other-role-info, tips-URL,
            /// accounts and mall-conf pairs then run without gaps to 131389.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name = @"SET_IMAGE_REQ", Value = 131380)]
            SET_IMAGE_REQ = 131380,
            [global::ProtoBuf.ProtoEnum(Name = @"SET_IMAGE_RSP", Value = 131381)]
            SET_IMAGE_RSP = 131381,
            [global::ProtoBuf.ProtoEnum(Name = @"GET_OTHER_ROLE_INFO_REQ", Value = 131382)]
            GET_OTHER_ROLE_INFO_REQ = 131382,
            [global::ProtoBuf.ProtoEnum(Name = @"GET_OTHER_ROLE_INFO_RSP", Value = 131383)]
            GET_OTHER_ROLE_INFO_RSP = 131383,
            [global::ProtoBuf.ProtoEnum(Name = @"GET_TIPS_URL_LIST_REQ", Value = 131384)]
            GET_TIPS_URL_LIST_REQ = 131384,
            [global::ProtoBuf.ProtoEnum(Name = @"GET_TIPS_URL_LIST_RSP", Value = 131385)]
            GET_TIPS_URL_LIST_RSP = 131385,
            /// <summary>
            /// GET_MY_ACCOUNTS uses 131386 here, while ACCOUNT_GET_MY_ACCOUNTS in AccountSvrCmd
            /// uses 983052. Each enum keeps its own number range.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name = @"GET_MY_ACCOUNTS_REQ", Value = 131386)]
            GET_MY_ACCOUNTS_REQ = 131386,
            [global::ProtoBuf.ProtoEnum(Name = @"GET_MY_ACCOUNTS_RSP", Value = 131387)]
            GET_MY_ACCOUNTS_RSP = 131387,
            [global::ProtoBuf.ProtoEnum(Name = @"GET_MALL_CONF_LIST_REQ", Value = 131388)]
            GET_MALL_CONF_LIST_REQ = 131388,
            [global::ProtoBuf.ProtoEnum(Name = @"GET_MALL_CONF_LIST_RSP", Value = 131389)]
            GET_MALL_CONF_LIST_RSP = 131389,
            /// <summary>
            /// The purchase-quota reset pair (131390) and the MAIN_GET_MALL_PURCHASE_QUOTA pair
            /// (131426) are separate members, placed far apart in the same run.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_RESET_MALL_PURCHASE_QUOTA_REQ", Value = 131390)]
            MAIN_RESET_MALL_PURCHASE_QUOTA_REQ = 131390,
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_RESET_MALL_PURCHASE_QUOTA_RSP", Value = 131391)]
            MAIN_RESET_MALL_PURCHASE_QUOTA_RSP = 131391,
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_DRAW_LUCKY_WHEEL_REQ", Value = 131392)]
            MAIN_DRAW_LUCKY_WHEEL_REQ = 131392,
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_DRAW_LUCKY_WHEEL_RSP", Value = 131393)]
            MAIN_DRAW_LUCKY_WHEEL_RSP = 131393,
            /// <summary>
            /// Growth fund and growth fund reward are two separate pairs, 131394/131395 and
            /// 131396/131397. 131398 and 131399 are not assigned before the pay-dispatch pair at
            /// 131400.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_GROWTH_FUND_REQ", Value = 131394)]
            MAIN_GROWTH_FUND_REQ = 131394,
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_GROWTH_FUND_RSP", Value = 131395)]
            MAIN_GROWTH_FUND_RSP = 131395,
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_GROWTH_FUND_REWARD_REQ", Value = 131396)]
            MAIN_GROWTH_FUND_REWARD_REQ = 131396,
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_GROWTH_FUND_REWARD_RSP", Value = 131397)]
            MAIN_GROWTH_FUND_REWARD_RSP = 131397,
            /// <summary>
            /// MAIN_PAY_DISPATCH_GOOD here (131400) and MAIN_INNER_PAY_DISPATCH_GOOD (135208) are
            /// different members. The INNER one lies in the run that starts 4096 above this enum's
            /// first value.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_PAY_DISPATCH_GOOD_REQ", Value = 131400)]
            MAIN_PAY_DISPATCH_GOOD_REQ = 131400,
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_PAY_DISPATCH_GOOD_RSP", Value = 131401)]
            MAIN_PAY_DISPATCH_GOOD_RSP = 131401,
            /// <summary>
            /// Operation activity and its EX variant are adjacent but separate pairs, 131402/131403
            /// and 131404/131405. The GM update codes and the MySQL list codes later in the file
            /// repeat this split.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_GET_OPERATION_ACTIVITY_CONF_LIST_REQ", Value = 131402)]
            MAIN_GET_OPERATION_ACTIVITY_CONF_LIST_REQ = 131402,
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_GET_OPERATION_ACTIVITY_CONF_LIST_RSP", Value = 131403)]
            MAIN_GET_OPERATION_ACTIVITY_CONF_LIST_RSP = 131403,
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_GET_OPERATION_ACTIVITY_EX_CONF_LIST_REQ", Value = 131404)]
            MAIN_GET_OPERATION_ACTIVITY_EX_CONF_LIST_REQ = 131404,
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_GET_OPERATION_ACTIVITY_EX_CONF_LIST_RSP", Value = 131405)]
            MAIN_GET_OPERATION_ACTIVITY_EX_CONF_LIST_RSP = 131405,
            /// <summary>
            /// From here to 131418 the REQ members take odd values and the RSP members even ones:
            /// 131409 for this request and 131410 for its response. Request + 1 still gives the
            /// response, but a test that treats odd values as responses would misread these five
            /// pairs.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_USE_EFFECT_REQ", Value = 131409)]
            MAIN_USE_EFFECT_REQ = 131409,
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_USE_EFFECT_RSP", Value = 131410)]
            MAIN_USE_EFFECT_RSP = 131410,
            /// <summary>
            /// 131406 to 131408 have no member, so this odd-REQ stretch begins three values after
            /// the EX conf list response at 131405.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_SET_USER_ZONE_REQ", Value = 131411)]
            MAIN_SET_USER_ZONE_REQ = 131411,
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_SET_USER_ZONE_RSP", Value = 131412)]
            MAIN_SET_USER_ZONE_RSP = 131412,
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_GET_BATTLE_CARD_REWARDS_REQ", Value = 131413)]
            MAIN_GET_BATTLE_CARD_REWARDS_REQ = 131413,
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_GET_BATTLE_CARD_REWARDS_RSP", Value = 131414)]
            MAIN_GET_BATTLE_CARD_REWARDS_RSP = 131414,
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_BUY_BATTLE_CARD_LEVEL_REQ", Value = 131415)]
            MAIN_BUY_BATTLE_CARD_LEVEL_REQ = 131415,
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_BUY_BATTLE_CARD_LEVEL_RSP", Value = 131416)]
            MAIN_BUY_BATTLE_CARD_LEVEL_RSP = 131416,
            /// <summary>
            /// CLIENT_REPORT_GAME_NOT_CONFIRM_JOIN has a counterpart by name,
            /// MAIN_INNER_GAME_NOT_CONFIRM_JOIN, at 135234 and 135235. The two pairs are separate
            /// members with separate numbers.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name = @"CLIENT_REPORT_GAME_NOT_CONFIRM_JOIN_REQ", Value = 131417)]
            CLIENT_REPORT_GAME_NOT_CONFIRM_JOIN_REQ = 131417,
            [global::ProtoBuf.ProtoEnum(Name = @"CLIENT_REPORT_GAME_NOT_CONFIRM_JOIN_RSP", Value = 131418)]
            CLIENT_REPORT_GAME_NOT_CONFIRM_JOIN_RSP = 131418,
            /// <summary>
            /// Even REQ values return at 131424, after the odd-REQ stretch that ended at 131418.
            /// 131419 to 131423 have no member.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_GET_FLOW_MODE_CONF_LIST_REQ", Value = 131424)]
            MAIN_GET_FLOW_MODE_CONF_LIST_REQ = 131424,
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_GET_FLOW_MODE_CONF_LIST_RSP", Value = 131425)]
            MAIN_GET_FLOW_MODE_CONF_LIST_RSP = 131425,
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_GET_MALL_PURCHASE_QUOTA_REQ", Value = 131426)]
            MAIN_GET_MALL_PURCHASE_QUOTA_REQ = 131426,
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_GET_MALL_PURCHASE_QUOTA_RSP", Value = 131427)]
            MAIN_GET_MALL_PURCHASE_QUOTA_RSP = 131427,
            /// <summary>
            /// The daily mission redeem and refresh pairs (131428, 131430) are separate from
            /// MISSION_REDEEM_REWARD at 131126.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_DAILY_MISSION_REDEEM_REWARD_REQ", Value = 131428)]
            MAIN_DAILY_MISSION_REDEEM_REWARD_REQ = 131428,
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_DAILY_MISSION_REDEEM_REWARD_RSP", Value = 131429)]
            MAIN_DAILY_MISSION_REDEEM_REWARD_RSP = 131429,
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_DAILY_MISSION_REFRESH_REQ", Value = 131430)]
            MAIN_DAILY_MISSION_REFRESH_REQ = 131430,
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_DAILY_MISSION_REFRESH_RSP", Value = 131431)]
            MAIN_DAILY_MISSION_REFRESH_RSP = 131431,
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_BATTLE_CARD_DISCOUNT_PURCHASE_REQ", Value = 131432)]
            MAIN_BATTLE_CARD_DISCOUNT_PURCHASE_REQ = 131432,
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_BATTLE_CARD_DISCOUNT_PURCHASE_RSP", Value = 131433)]
            MAIN_BATTLE_CARD_DISCOUNT_PURCHASE_RSP = 131433,
            /// <summary>
            /// FLOW_MODE2 is its own pair at 131434, separate from FLOW_MODE at 131424. The same
            /// two-way split appears in the GM update, MySQL list and ClientNotify push codes.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_GET_FLOW_MODE2_CONF_LIST_REQ", Value = 131434)]
            MAIN_GET_FLOW_MODE2_CONF_LIST_REQ = 131434,
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_GET_FLOW_MODE2_CONF_LIST_RSP", Value = 131435)]
            MAIN_GET_FLOW_MODE2_CONF_LIST_RSP = 131435,
            /// <summary>
            /// After 131435 the values resume at 131444. The GAMEON tournament pairs sit on either
            /// side of the Twitch link pair, all without gaps up to 131449.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_ACTIVE_GAMEON_TOURNAMENT_REQ", Value = 131444)]
            MAIN_ACTIVE_GAMEON_TOURNAMENT_REQ = 131444,
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_ACTIVE_GAMEON_TOURNAMENT_RSP", Value = 131445)]
            MAIN_ACTIVE_GAMEON_TOURNAMENT_RSP = 131445,
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_LINK_TWITCH_ACCOUNT_REQ", Value = 131446)]
            MAIN_LINK_TWITCH_ACCOUNT_REQ = 131446,
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_LINK_TWITCH_ACCOUNT_RSP", Value = 131447)]
            MAIN_LINK_TWITCH_ACCOUNT_RSP = 131447,
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_GET_GAMEON_TOURNAMENT_LIST_REQ", Value = 131448)]
            MAIN_GET_GAMEON_TOURNAMENT_LIST_REQ = 131448,
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_GET_GAMEON_TOURNAMENT_LIST_RSP", Value = 131449)]
            MAIN_GET_GAMEON_TOURNAMENT_LIST_RSP = 131449,
            /// <summary>
            /// LUA_REQ, at 131584 (131072 + 512), is paired with LUA_RSP at 131585. No member of
            /// this enum lies between 131449 and 131584, or between 131585 and 135168.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name = @"LUA_REQ", Value = 131584)]
            LUA_REQ = 131584,
            [global::ProtoBuf.ProtoEnum(Name = @"LUA_RSP", Value = 131585)]
            LUA_RSP = 131585,
            /// <summary>
            /// This is the first value of the second run: 131072 + 4096 = 135168. Members of this
            /// run whose names end in NOTIFY or REPORT have no RSP partner, and the value just
            /// above each is unassigned; for example, 135169 and 135171 have no member.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_INNER_FIND_MATCH_NOTIFY", Value = 135168)]
            MAIN_INNER_FIND_MATCH_NOTIFY = 135168,
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_INNER_GAME_FINAL_REPORT", Value = 135170)]
            MAIN_INNER_GAME_FINAL_REPORT = 135170,
            /// <summary>
            /// INNER_UPDATE_CLIENT_POS_NOTIFY has no MAIN_ prefix, yet it lies inside the second
            /// run at 135174. 135175 has no member.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name = @"INNER_UPDATE_CLIENT_POS_NOTIFY", Value = 135174)]
            INNER_UPDATE_CLIENT_POS_NOTIFY = 135174,
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_INNER_GAME_FORCE_LEAVE_NOTIFY", Value = 135176)]
            MAIN_INNER_GAME_FORCE_LEAVE_NOTIFY = 135176,
            /// <summary>
            /// The inner invite pair (135182/135183) and the inner accept pair (135186/135187)
            /// match TEAM_MATCH_INVITE and TEAM_MATCH_ACCEPT_INVITE by name but not by number;
            /// those use 131334 and 131338.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_INNER_TEAM_MATCH_INVITE_REQ", Value = 135182)]
            MAIN_INNER_TEAM_MATCH_INVITE_REQ = 135182,
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_INNER_TEAM_MATCH_INVITE_RSP", Value = 135183)]
            MAIN_INNER_TEAM_MATCH_INVITE_RSP = 135183,
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_INNER_TEAM_MATCH_ACCEPT_INVITE_REQ", Value = 135186)]
            MAIN_INNER_TEAM_MATCH_ACCEPT_INVITE_REQ = 135186,
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_INNER_TEAM_MATCH_ACCEPT_INVITE_RSP", Value = 135187)]
            MAIN_INNER_TEAM_MATCH_ACCEPT_INVITE_RSP = 135187,
            /// <summary>
            /// The begin-match and leader-quit notifications here, at 135190 and 135196, share
            /// wording with CLIENT_TEAM_MATCH_BGEIN_MATCH_NOTIFY (12298) and
            /// CLIENT_TEAM_MATCH_LEADER_QUIT_NOTIFY (12297) in ClientNotify. Those are separate
            /// members of a different enum.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_INNER_TEAM_MATCH_BEGIN_MATCH_NOTIFY", Value = 135190)]
            MAIN_INNER_TEAM_MATCH_BEGIN_MATCH_NOTIFY = 135190,
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_INNER_TEAM_MATCH_LEADER_QUIT_NOTIFY", Value = 135196)]
            MAIN_INNER_TEAM_MATCH_LEADER_QUIT_NOTIFY = 135196,
            /// <summary>
            /// From 135198 to 135219 the pairs sit back to back, except for 135204 and 135205,
            /// which have no member. Exchange item, get game role and select card come before that
            /// gap; flee, pay dispatch, user info, mail, grand master and send mail come after it.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_INNER_EXCHANGE_ITEM_REQ", Value = 135198)]
            MAIN_INNER_EXCHANGE_ITEM_REQ = 135198,
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_INNER_EXCHANGE_ITEM_RSP", Value = 135199)]
            MAIN_INNER_EXCHANGE_ITEM_RSP = 135199,
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_INNER_GET_GAME_ROLE_REQ", Value = 135200)]
            MAIN_INNER_GET_GAME_ROLE_REQ = 135200,
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_INNER_GET_GAME_ROLE_RSP", Value = 135201)]
            MAIN_INNER_GET_GAME_ROLE_RSP = 135201,
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_INNER_SELECT_CARD_REQ", Value = 135202)]
            MAIN_INNER_SELECT_CARD_REQ = 135202,
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_INNER_SELECT_CARD_RSP", Value = 135203)]
            MAIN_INNER_SELECT_CARD_RSP = 135203,
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_INNER_GAME_FLEE_REQ", Value = 135206)]
            MAIN_INNER_GAME_FLEE_REQ = 135206,
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_INNER_GAME_FLEE_RSP", Value = 135207)]
            MAIN_INNER_GAME_FLEE_RSP = 135207,
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_INNER_PAY_DISPATCH_GOOD_REQ", Value = 135208)]
            MAIN_INNER_PAY_DISPATCH_GOOD_REQ = 135208,
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_INNER_PAY_DISPATCH_GOOD_RSP", Value = 135209)]
            MAIN_INNER_PAY_DISPATCH_GOOD_RSP = 135209,
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_INNER_GET_USER_INFO_REQ", Value = 135210)]
            MAIN_INNER_GET_USER_INFO_REQ = 135210,
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_INNER_GET_USER_INFO_RSP", Value = 135211)]
            MAIN_INNER_GET_USER_INFO_RSP = 135211,
            /// <summary>
            /// Mail-related codes exist both here (135212 to 135215) and in MailSvrCmd (from
            /// 196608). The same wording in two enums gives two different numbers, and neither enum
            /// refers to the other.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_INNER_UPDATE_MAIL_REQ", Value = 135212)]
            MAIN_INNER_UPDATE_MAIL_REQ = 135212,
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_INNER_UPDATE_MAIL_RSP", Value = 135213)]
            MAIN_INNER_UPDATE_MAIL_RSP = 135213,
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_INNER_GET_MAIL_ATTACH_REQ", Value = 135214)]
            MAIN_INNER_GET_MAIL_ATTACH_REQ = 135214,
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_INNER_GET_MAIL_ATTACH_RSP", Value = 135215)]
            MAIN_INNER_GET_MAIL_ATTACH_RSP = 135215,
            /// <summary>
            /// MAIN_INNER_UPDATE_GRAND_MASTER at 135216 and UPDATE_GRAND_MASTER in GlobalSvrCmd at
            /// 1183744 are separate values despite the shared wording.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_INNER_UPDATE_GRAND_MASTER_REQ", Value = 135216)]
            MAIN_INNER_UPDATE_GRAND_MASTER_REQ = 135216,
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_INNER_UPDATE_GRAND_MASTER_RSP", Value = 135217)]
            MAIN_INNER_UPDATE_GRAND_MASTER_RSP = 135217,
            /// <summary>
            /// MAIN_INNER_SEND_MAIL (135218) and MAIN_GM_SEND_MAIL (172322) are separate pairs in
            /// different runs of the same enum.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_INNER_SEND_MAIL_REQ", Value = 135218)]
            MAIN_INNER_SEND_MAIL_REQ = 135218,
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_INNER_SEND_MAIL_RSP", Value = 135219)]
            MAIN_INNER_SEND_MAIL_RSP = 135219,
            /// <summary>
            /// After 135219 the values resume at 135232. This notify has no partner, and 135233 has
            /// no member.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_INNER_SYNC_FRIEND_COUNT_NOTIFY", Value = 135232)]
            MAIN_INNER_SYNC_FRIEND_COUNT_NOTIFY = 135232,
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_INNER_GAME_NOT_CONFIRM_JOIN_REQ", Value = 135234)]
            MAIN_INNER_GAME_NOT_CONFIRM_JOIN_REQ = 135234,
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_INNER_GAME_NOT_CONFIRM_JOIN_RSP", Value = 135235)]
            MAIN_INNER_GAME_NOT_CONFIRM_JOIN_RSP = 135235,
            /// <summary>
            /// MAIN_INIT_FROM_DB has no INNER in its name, yet it sits at 135236 inside the second
            /// run, paired with 135237.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_INIT_FROM_DB_REQ", Value = 135236)]
            MAIN_INIT_FROM_DB_REQ = 135236,
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_INIT_FROM_DB_RSP", Value = 135237)]
            MAIN_INIT_FROM_DB_RSP = 135237,
            /// <summary>
            /// This REQ has no RSP: 135243 is not assigned, so request + 1 gives no member. 135238
            /// to 135241 are also free before it.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_INNER_REPORT_ZENLEFEN_ACHIEVE_REQ", Value = 135242)]
            MAIN_INNER_REPORT_ZENLEFEN_ACHIEVE_REQ = 135242,
            /// <summary>
            /// The three match-group notifications use the even values 135244, 135246 and 135248,
            /// with the odd values between them unassigned. The season notify follows at 135250.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_INNER_MATCH_GROUP_MEMBER_CHANGED_NOTIFY", Value = 135244)]
            MAIN_INNER_MATCH_GROUP_MEMBER_CHANGED_NOTIFY = 135244,
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_INNER_MATCH_GROUP_MEMBER_YOU_LEFT_NOTIFY", Value = 135246)]
            MAIN_INNER_MATCH_GROUP_MEMBER_YOU_LEFT_NOTIFY = 135246,
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_INNER_MATCH_GROUP_DISMISSED_NOTIFY", Value = 135248)]
            MAIN_INNER_MATCH_GROUP_DISMISSED_NOTIFY = 135248,
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_INNER_GLOBAL_FINISH_UPDATE_SEASON_NOTIFY", Value = 135250)]
            MAIN_INNER_GLOBAL_FINISH_UPDATE_SEASON_NOTIFY = 135250,
            /// <summary>
            /// After 135250 the values jump to 135328, which is 135168 + 160. The select-skin,
            /// linked-from-account-server and game-record pairs follow without gaps up to 135333.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_INNER_GAME_SELECT_SKIN_REQ", Value = 135328)]
            MAIN_INNER_GAME_SELECT_SKIN_REQ = 135328,
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_INNER_GAME_SELECT_SKIN_RSP", Value = 135329)]
            MAIN_INNER_GAME_SELECT_SKIN_RSP = 135329,
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_INNER_ZENLEFEN_LINKED_FROM_ACCOUNTSVR_REQ", Value = 135330)]
            MAIN_INNER_ZENLEFEN_LINKED_FROM_ACCOUNTSVR_REQ = 135330,
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_INNER_ZENLEFEN_LINKED_FROM_ACCOUNTSVR_RSP", Value = 135331)]
            MAIN_INNER_ZENLEFEN_LINKED_FROM_ACCOUNTSVR_RSP = 135331,
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_INNER_GAME_RECORD_GAME_END_DATA_TO_GLOG_REQ", Value = 135332)]
            MAIN_INNER_GAME_RECORD_GAME_END_DATA_TO_GLOG_REQ = 135332,
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_INNER_GAME_RECORD_GAME_END_DATA_TO_GLOG_RSP", Value = 135333)]
            MAIN_INNER_GAME_RECORD_GAME_END_DATA_TO_GLOG_RSP = 135333,
            /// <summary>
            /// This notify stands alone at 135334. 135335 has no member, and the next pair starts
            /// at 135336.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_INNER_GAME_CLIENT_ERROR_NOTIFY", Value = 135334)]
            MAIN_INNER_GAME_CLIENT_ERROR_NOTIFY = 135334,
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_INNER_CHECK_UID_MATCH_CONDITION_REQ", Value = 135336)]
            MAIN_INNER_CHECK_UID_MATCH_CONDITION_REQ = 135336,
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_INNER_CHECK_UID_MATCH_CONDITION_RSP", Value = 135337)]
            MAIN_INNER_CHECK_UID_MATCH_CONDITION_RSP = 135337,
            /// <summary>
            /// This request has no response member, and 135339 is not assigned, so request + 1
            /// finds no member here, unlike the pairs above.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_INNER_GAME_SELECT_RUNE_V3_PAGE_REQ", Value = 135338)]
            MAIN_INNER_GAME_SELECT_RUNE_V3_PAGE_REQ = 135338,
            /// <summary>
            /// This is another request without a partner. Here request + 1 is 135341, which is
            /// MAIN_INNER_SEND_SCORE_TO_GAMEON, so working out a reply code by adding one would
            /// pick an unrelated member.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_INNER_SAVE_ROLE_TO_DB_REQ", Value = 135340)]
            MAIN_INNER_SAVE_ROLE_TO_DB_REQ = 135340,
            /// <summary>
            /// This odd value has neither a REQ nor an RSP suffix. At 135341 it is the highest
            /// value of the second run.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_INNER_SEND_SCORE_TO_GAMEON", Value = 135341)]
            MAIN_INNER_SEND_SCORE_TO_GAMEON = 135341,
            /// <summary>
            /// The third run starts at 172032, which is 131072 + 40960. Every name from here to the
            /// end of the enum contains GM, and the pairs keep the even-REQ, RSP-plus-one layout.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_GM_SET_ROLE_REQ", Value = 172032)]
            MAIN_GM_SET_ROLE_REQ = 172032,
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_GM_SET_ROLE_RSP", Value = 172033)]
            MAIN_GM_SET_ROLE_RSP = 172033,
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_GM_ADD_ITEM_REQ", Value = 172034)]
            MAIN_GM_ADD_ITEM_REQ = 172034,
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_GM_ADD_ITEM_RSP", Value = 172035)]
            MAIN_GM_ADD_ITEM_RSP = 172035,
            /// <summary>
            /// MAIN_GM_DOLUA, at 172036, is a separate pair from LUA_REQ and LUA_RSP at 131584 and
            /// 131585.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_GM_DOLUA_REQ", Value = 172036)]
            MAIN_GM_DOLUA_REQ = 172036,
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_GM_DOLUA_RSP", Value = 172037)]
            MAIN_GM_DOLUA_RSP = 172037,
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_GM_RESET_ROLE_REQ", Value = 172038)]
            MAIN_GM_RESET_ROLE_REQ = 172038,
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_GM_RESET_ROLE_RSP", Value = 172039)]
            MAIN_GM_RESET_ROLE_RSP = 172039,
            /// <summary>
            /// After 172041 the next value is 172048, so 172042 to 172047 have no member.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_GM_SET_ROLE_TIME_OFFSET_REQ", Value = 172040)]
            MAIN_GM_SET_ROLE_TIME_OFFSET_REQ = 172040,
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_GM_SET_ROLE_TIME_OFFSET_RSP", Value = 172041)]
            MAIN_GM_SET_ROLE_TIME_OFFSET_RSP = 172041,
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_GM_ADD_MULTI_ITEM_REQ", Value = 172048)]
            MAIN_GM_ADD_MULTI_ITEM_REQ = 172048,
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_GM_ADD_MULTI_ITEM_RSP", Value = 172049)]
            MAIN_GM_ADD_MULTI_ITEM_RSP = 172049,
            /// <summary>
            /// The GM run jumps from 172049 to 172288, which is 172032 + 256. The pairs from here
            /// run without gaps up to 172313.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_GM_GET_USER_MINI_INFO_BY_UID_REQ", Value = 172288)]
            MAIN_GM_GET_USER_MINI_INFO_BY_UID_REQ = 172288,
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_GM_GET_USER_MINI_INFO_BY_UID_RSP", Value = 172289)]
            MAIN_GM_GET_USER_MINI_INFO_BY_UID_RSP = 172289,
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_GM_GET_UID_BY_USER_NAME_REQ", Value = 172290)]
            MAIN_GM_GET_UID_BY_USER_NAME_REQ = 172290,
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_GM_GET_UID_BY_USER_NAME_RSP", Value = 172291)]
            MAIN_GM_GET_UID_BY_USER_NAME_RSP = 172291,
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_GM_REDUCE_ITEM_COUNT_REQ", Value = 172292)]
            MAIN_GM_REDUCE_ITEM_COUNT_REQ = 172292,
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_GM_REDUCE_ITEM_COUNT_RSP", Value = 172293)]
            MAIN_GM_REDUCE_ITEM_COUNT_RSP = 172293,
            /// <summary>
            /// REDUCE_ITEM_COUNT, CHANGE_ITEM_COUNT and ADD_ITEM_COUNT are three separate pairs at
            /// 172292, 172294 and 172298. They are also distinct from MAIN_GM_ADD_ITEM at 172034
            /// and MAIN_GM_ADD_MULTI_ITEM at 172048.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_GM_CHANGE_ITEM_COUNT_REQ", Value = 172294)]
            MAIN_GM_CHANGE_ITEM_COUNT_REQ = 172294,
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_GM_CHANGE_ITEM_COUNT_RSP", Value = 172295)]
            MAIN_GM_CHANGE_ITEM_COUNT_RSP = 172295,
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_GM_FIND_ITEM_BY_ID_REQ", Value = 172296)]
            MAIN_GM_FIND_ITEM_BY_ID_REQ = 172296,
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_GM_FIND_ITEM_BY_ID_RSP", Value = 172297)]
            MAIN_GM_FIND_ITEM_BY_ID_RSP = 172297,
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_GM_ADD_ITEM_COUNT_REQ", Value = 172298)]
            MAIN_GM_ADD_ITEM_COUNT_REQ = 172298,
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_GM_ADD_ITEM_COUNT_RSP", Value = 172299)]
            MAIN_GM_ADD_ITEM_COUNT_RSP = 172299,
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_GM_GET_ITEM_LIST_REQ", Value = 172300)]
            MAIN_GM_GET_ITEM_LIST_REQ = 172300,
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_GM_GET_ITEM_LIST_RSP", Value = 172301)]
            MAIN_GM_GET_ITEM_LIST_RSP = 172301,
            /// <summary>
            /// Ban and lift-ban are separate pairs at 172302 and 172304, with no shared value that
            /// switches between them.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_GM_BAN_UID_REQ", Value = 172302)]
            MAIN_GM_BAN_UID_REQ = 172302,
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_GM_BAN_UID_RSP", Value = 172303)]
            MAIN_GM_BAN_UID_RSP = 172303,
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_GM_LIFT_BAN_UID_REQ", Value = 172304)]
            MAIN_GM_LIFT_BAN_UID_REQ = 172304,
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_GM_LIFT_BAN_UID_RSP", Value = 172305)]
            MAIN_GM_LIFT_BAN_UID_RSP = 172305,
            /// <summary>
            /// The achievement completed-time query (172306) and achievement activation (172308)
            /// are adjacent pairs, followed by the mission list pair at 172310.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_GM_GET_ACHIEVEMENT_COMPLETED_TIME_REQ", Value = 172306)]
            MAIN_GM_GET_ACHIEVEMENT_COMPLETED_TIME_REQ = 172306,
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_GM_GET_ACHIEVEMENT_COMPLETED_TIME_RSP", Value = 172307)]
            MAIN_GM_GET_ACHIEVEMENT_COMPLETED_TIME_RSP = 172307,
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_GM_ACTIVATE_ACHIEVE_BY_ID_REQ", Value = 172308)]
            MAIN_GM_ACTIVATE_ACHIEVE_BY_ID_REQ = 172308,
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_GM_ACTIVATE_ACHIEVE_BY_ID_RSP", Value = 172309)]
            MAIN_GM_ACTIVATE_ACHIEVE_BY_ID_RSP = 172309,
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_GM_GET_MISSION_LIST_REQ", Value = 172310)]
            MAIN_GM_GET_MISSION_LIST_REQ = 172310,
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_GM_GET_MISSION_LIST_RSP", Value = 172311)]
            MAIN_GM_GET_MISSION_LIST_RSP = 172311,
            /// <summary>
            /// The tips-URL set pair uses 172312 and 172313. The delete pair skips to 172316,
            /// leaving 172314 and 172315 without a member.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_GM_SET_TIPS_URL_REQ", Value = 172312)]
            MAIN_GM_SET_TIPS_URL_REQ = 172312,
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_GM_SET_TIPS_URL_RSP", Value = 172313)]
            MAIN_GM_SET_TIPS_URL_RSP = 172313,
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_GM_DELETE_TIPS_URL_REQ", Value = 172316)]
            MAIN_GM_DELETE_TIPS_URL_REQ = 172316,
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_GM_DELETE_TIPS_URL_RSP", Value = 172317)]
            MAIN_GM_DELETE_TIPS_URL_RSP = 172317,
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_GM_GET_MALL_ITEM_LIST_REQ", Value = 172318)]
            MAIN_GM_GET_MALL_ITEM_LIST_REQ = 172318,
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_GM_GET_MALL_ITEM_LIST_RSP", Value = 172319)]
            MAIN_GM_GET_MALL_ITEM_LIST_RSP = 172319,
            /// <summary>
            /// Mall configuration has add (172320), delete (172324) and update (172344) pairs in
            /// this run. The MysqlSvrCmd codes with similar wording, MYSQL_ADD_MALL_CONF_INFO and
            /// MYSQL_DELETE_MALL_CONF, use different numbers.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_GM_ADD_MALL_CONF_INFO_REQ", Value = 172320)]
            MAIN_GM_ADD_MALL_CONF_INFO_REQ = 172320,
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_GM_ADD_MALL_CONF_INFO_RSP", Value = 172321)]
            MAIN_GM_ADD_MALL_CONF_INFO_RSP = 172321,
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_GM_SEND_MAIL_REQ", Value = 172322)]
            MAIN_GM_SEND_MAIL_REQ = 172322,
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_GM_SEND_MAIL_RSP", Value = 172323)]
            MAIN_GM_SEND_MAIL_RSP = 172323,
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_GM_DELETE_MALL_CONF_REQ", Value = 172324)]
            MAIN_GM_DELETE_MALL_CONF_REQ = 172324,
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_GM_DELETE_MALL_CONF_RSP", Value = 172325)]
            MAIN_GM_DELETE_MALL_CONF_RSP = 172325,
            /// <summary>
            /// The GM mystery box codes form add and delete pairs for boxes, groups and prices from
            /// 172326 to 172337. Update pairs for the same three follow from 172338 to 172343.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_GM_ADD_MYSTERY_BOX_REQ", Value = 172326)]
            MAIN_GM_ADD_MYSTERY_BOX_REQ = 172326,
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_GM_ADD_MYSTERY_BOX_RSP", Value = 172327)]
            MAIN_GM_ADD_MYSTERY_BOX_RSP = 172327,
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_GM_DEL_MYSTERY_BOX_REQ", Value = 172328)]
            MAIN_GM_DEL_MYSTERY_BOX_REQ = 172328,
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_GM_DEL_MYSTERY_BOX_RSP", Value = 172329)]
            MAIN_GM_DEL_MYSTERY_BOX_RSP = 172329,
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_GM_ADD_MYSTERY_BOX_GROUP_REQ", Value = 172330)]
            MAIN_GM_ADD_MYSTERY_BOX_GROUP_REQ = 172330,
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_GM_ADD_MYSTERY_BOX_GROUP_RSP", Value = 172331)]
            MAIN_GM_ADD_MYSTERY_BOX_GROUP_RSP = 172331,
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_GM_DEL_MYSTERY_BOX_GROUP_REQ", Value = 172332)]
            MAIN_GM_DEL_MYSTERY_BOX_GROUP_REQ = 172332,
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_GM_DEL_MYSTERY_BOX_GROUP_RSP", Value = 172333)]
            MAIN_GM_DEL_MYSTERY_BOX_GROUP_RSP = 172333,
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_GM_ADD_MYSTERY_BOX_PRICE_REQ", Value = 172334)]
            MAIN_GM_ADD_MYSTERY_BOX_PRICE_REQ = 172334,
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_GM_ADD_MYSTERY_BOX_PRICE_RSP", Value = 172335)]
            MAIN_GM_ADD_MYSTERY_BOX_PRICE_RSP = 172335,
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_GM_DEL_MYSTERY_BOX_PRICE_REQ", Value = 172336)]
            MAIN_GM_DEL_MYSTERY_BOX_PRICE_REQ = 172336,
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_GM_DEL_MYSTERY_BOX_PRICE_RSP", Value = 172337)]
            MAIN_GM_DEL_MYSTERY_BOX_PRICE_RSP = 172337,
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_GM_UPDATE_MYSTERY_BOX_CONF_REQ", Value = 172338)]
            MAIN_GM_UPDATE_MYSTERY_BOX_CONF_REQ = 172338,
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_GM_UPDATE_MYSTERY_BOX_CONF_RSP", Value = 172339)]
            MAIN_GM_UPDATE_MYSTERY_BOX_CONF_RSP = 172339,
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_GM_UPDATE_MYSTERY_BOX_GROUP_CONF_REQ", Value = 172340)]
            MAIN_GM_UPDATE_MYSTERY_BOX_GROUP_CONF_REQ = 172340,
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_GM_UPDATE_MYSTERY_BOX_GROUP_CONF_RSP", Value = 172341)]
            MAIN_GM_UPDATE_MYSTERY_BOX_GROUP_CONF_RSP = 172341,
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_GM_UPDATE_MYSTERY_BOX_PRICE_CONF_REQ", Value = 172342)]
            MAIN_GM_UPDATE_MYSTERY_BOX_PRICE_CONF_REQ = 172342,
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_GM_UPDATE_MYSTERY_BOX_PRICE_CONF_RSP", Value = 172343)]
            MAIN_GM_UPDATE_MYSTERY_BOX_PRICE_CONF_RSP = 172343,
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_GM_UPDATE_MALL_CONF_REQ", Value = 172344)]
            MAIN_GM_UPDATE_MALL_CONF_REQ = 172344,
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_GM_UPDATE_MALL_CONF_RSP", Value = 172345)]
            MAIN_GM_UPDATE_MALL_CONF_RSP = 172345,
            /// <summary>
            /// After 172345 the values resume at 172352, leaving 172346 to 172351 free.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_GM_ADD_HERO_SKIN_CARD_ALL_REQ", Value = 172352)]
            MAIN_GM_ADD_HERO_SKIN_CARD_ALL_REQ = 172352,
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_GM_ADD_HERO_SKIN_CARD_ALL_RSP", Value = 172353)]
            MAIN_GM_ADD_HERO_SKIN_CARD_ALL_RSP = 172353,
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_GM_STOP_SERVICE_REQ", Value = 172354)]
            MAIN_GM_STOP_SERVICE_REQ = 172354,
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_GM_STOP_SERVICE_RSP", Value = 172355)]
            MAIN_GM_STOP_SERVICE_RSP = 172355,
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_GM_USER_RENAME_REQ", Value = 172356)]
            MAIN_GM_USER_RENAME_REQ = 172356,
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_GM_USER_RENAME_RSP", Value = 172357)]
            MAIN_GM_USER_RENAME_RSP = 172357,
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_GM_UPDATE_OPERATION_ACTIVITY_CONF_REQ", Value = 172358)]
            MAIN_GM_UPDATE_OPERATION_ACTIVITY_CONF_REQ = 172358,
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_GM_UPDATE_OPERATION_ACTIVITY_CONF_RSP", Value = 172359)]
            MAIN_GM_UPDATE_OPERATION_ACTIVITY_CONF_RSP = 172359,
            /// <summary>
            /// GM_DAILY_SUMMARY_BATTLE_HERO_STAT has no MAIN_ prefix but sits in the GM run at
            /// 172360, like its neighbours.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name = @"GM_DAILY_SUMMARY_BATTLE_HERO_STAT_REQ", Value = 172360)]
            GM_DAILY_SUMMARY_BATTLE_HERO_STAT_REQ = 172360,
            [global::ProtoBuf.ProtoEnum(Name = @"GM_DAILY_SUMMARY_BATTLE_HERO_STAT_RSP", Value = 172361)]
            GM_DAILY_SUMMARY_BATTLE_HERO_STAT_RSP = 172361,
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_GM_UPDATE_FLOW_MODE_CONF_REQ", Value = 172362)]
            MAIN_GM_UPDATE_FLOW_MODE_CONF_REQ = 172362,
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_GM_UPDATE_FLOW_MODE_CONF_RSP", Value = 172363)]
            MAIN_GM_UPDATE_FLOW_MODE_CONF_RSP = 172363,
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_GM_GET_RECHARGE_ITEM_LIST_REQ", Value = 172364)]
            MAIN_GM_GET_RECHARGE_ITEM_LIST_REQ = 172364,
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_GM_GET_RECHARGE_ITEM_LIST_RSP", Value = 172365)]
            MAIN_GM_GET_RECHARGE_ITEM_LIST_RSP = 172365,
            /// <summary>
            /// This shares its wording with CHAT_GM_CMD_ADD_RUNE_ALL in ChatSvrCmd but has a
            /// different number: 172366 here, 725000 there.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_GM_ADD_RUNE_ALL_REQ", Value = 172366)]
            MAIN_GM_ADD_RUNE_ALL_REQ = 172366,
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_GM_ADD_RUNE_ALL_RSP", Value = 172367)]
            MAIN_GM_ADD_RUNE_ALL_RSP = 172367,
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_GM_UPDATE_FLOW_MODE2_CONF_REQ", Value = 172368)]
            MAIN_GM_UPDATE_FLOW_MODE2_CONF_REQ = 172368,
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_GM_UPDATE_FLOW_MODE2_CONF_RSP", Value = 172369)]
            MAIN_GM_UPDATE_FLOW_MODE2_CONF_RSP = 172369,
            /// <summary>
            /// At 172371 this is the highest value in MainSvrCmd. Every member stays below 196608,
            /// where MailSvrCmd begins.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_GM_UPDATE_OPERATION_ACTIVITY_EX_CONF_REQ", Value = 172370)]
            MAIN_GM_UPDATE_OPERATION_ACTIVITY_EX_CONF_REQ = 172370,
            [global::ProtoBuf.ProtoEnum(Name = @"MAIN_GM_UPDATE_OPERATION_ACTIVITY_EX_CONF_RSP", Value = 172371)]
            MAIN_GM_UPDATE_OPERATION_ACTIVITY_EX_CONF_RSP = 172371,
        }

        /// <summary>
        /// MailSvrCmd values start at 196608, which is 3 × 65536, and stay below 200706. The first
        /// four pairs have no gaps, and the last pair sits 4096 above the start, the same offset
        /// MainSvrCmd uses for its second run.
        /// </summary>
        [global::ProtoBuf.ProtoContract(Name = @"MailSvrCmd")]
        public enum MailSvrCmd
        {

            [global::ProtoBuf.ProtoEnum(Name = @"MAIL_READ_MAIL_REQ", Value = 196608)]
            MAIL_READ_MAIL_REQ = 196608,
            [global::ProtoBuf.ProtoEnum(Name = @"MAIL_READ_MAIL_RSP", Value = 196609)]
            MAIL_READ_MAIL_RSP = 196609,
            [global::ProtoBuf.ProtoEnum(Name = @"MAIL_GET_MAIL_ATTACH_REQ", Value = 196610)]
            MAIL_GET_MAIL_ATTACH_REQ = 196610,
            [global::ProtoBuf.ProtoEnum(Name = @"MAIL_GET_MAIL_ATTACH_RSP", Value = 196611)]
            MAIL_GET_MAIL_ATTACH_RSP = 196611,
            [global::ProtoBuf.ProtoEnum(Name = @"MAIL_DEL_MAIL_REQ", Value = 196612)]
            MAIL_DEL_MAIL_REQ = 196612,
            [global::ProtoBuf.ProtoEnum(Name = @"MAIL_DEL_MAIL_RSP", Value = 196613)]
            MAIL_DEL_MAIL_RSP = 196613,
            /// <summary>
            /// The mail list pair at 196614 closes the first run. Nothing in this enum uses 196616
            /// to 200703.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name = @"MAIL_GET_MAIL_LIST_REQ", Value = 196614)]
            MAIL_GET_MAIL_LIST_REQ = 196614,
            [global::ProtoBuf.ProtoEnum(Name = @"MAIL_GET_MAIL_LIST_RSP", Value = 196615)]
            MAIL_GET_MAIL_LIST_RSP = 196615,
            /// <summary>
            /// This lone pair sits at 200704 = 196608 + 4096, with 200705 as its response.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name = @"MAIL_INNER_ADD_MAIL_REQ", Value = 200704)]
            MAIL_INNER_ADD_MAIL_REQ = 200704,
            [global::ProtoBuf.ProtoEnum(Name = @"MAIL_INNER_ADD_MAIL_RSP", Value = 200705)]
            MAIL_INNER_ADD_MAIL_RSP = 200705,
        }

        /// <summary>
        /// Three pairs with no gaps, starting at 462848, which is 7 × 65536 + 4096. Unlike most
        /// enums here, it has no member at the band's base value of 458752.
        /// </summary>
        [global::ProtoBuf.ProtoContract(Name = @"GameSvrCmd")]
        public enum GameSvrCmd
        {

            [global::ProtoBuf.ProtoEnum(Name = @"GAME_CREATE_ROOM_REQ", Value = 462848)]
            GAME_CREATE_ROOM_REQ = 462848,
            [global::ProtoBuf.ProtoEnum(Name = @"GAME_CREATE_ROOM_RSP", Value = 462849)]
            GAME_CREATE_ROOM_RSP = 462849,
            [global::ProtoBuf.ProtoEnum(Name = @"GAME_SYNC_GAME_ROLE_REQ", Value = 462850)]
            GAME_SYNC_GAME_ROLE_REQ = 462850,
            [global::ProtoBuf.ProtoEnum(Name = @"GAME_SYNC_GAME_ROLE_RSP", Value = 462851)]
            GAME_SYNC_GAME_ROLE_RSP = 462851,
            [global::ProtoBuf.ProtoEnum(Name = @"GAME_GET_GAME_STATUS_REQ", Value = 462852)]
            GAME_GET_GAME_STATUS_REQ = 462852,
            [global::ProtoBuf.ProtoEnum(Name = @"GAME_GET_GAME_STATUS_RSP", Value = 462853)]
            GAME_GET_GAME_STATUS_RSP = 462853,
        }

        /// <summary>
        /// GatewaySvrCmd has a single member and no response code. 1118209 is not assigned in any
        /// enum here.
        /// </summary>
        [global::ProtoBuf.ProtoContract(Name = @"GatewaySvrCmd")]
        public enum GatewaySvrCmd
        {

            /// <summary>
            /// 1118208 is 17 × 65536 + 4096.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name = @"GATEWAY_TEST_REQ", Value = 1118208)]
            GATEWAY_TEST_REQ = 1118208,
        }

        /// <summary>
        /// Eight pairs with no gaps, from 1183744 (18 × 65536 + 4096) to 1183759. Every REQ is even
        /// and every RSP is one higher.
        /// </summary>
        [global::ProtoBuf.ProtoContract(Name = @"GlobalSvrCmd")]
        public enum GlobalSvrCmd
        {

            /// <summary>
            /// UPDATE_GRAND_MASTER has no GLOBAL_ prefix, unlike the members below, but its value
            /// sits in the same unbroken range.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name = @"UPDATE_GRAND_MASTER_REQ", Value = 1183744)]
            UPDATE_GRAND_MASTER_REQ = 1183744,
            [global::ProtoBuf.ProtoEnum(Name = @"UPDATE_GRAND_MASTER_RSP", Value = 1183745)]
            UPDATE_GRAND_MASTER_RSP = 1183745,
            [global::ProtoBuf.ProtoEnum(Name = @"GLOBAL_INNER_INIT_REQ", Value = 1183746)]
            GLOBAL_INNER_INIT_REQ = 1183746,
            [global::ProtoBuf.ProtoEnum(Name = @"GLOBAL_INNER_INIT_RSP", Value = 1183747)]
            GLOBAL_INNER_INIT_RSP = 1183747,
            [global::ProtoBuf.ProtoEnum(Name = @"GLOBAL_UPDATE_RANK_SEASON_REQ", Value = 1183748)]
            GLOBAL_UPDATE_RANK_SEASON_REQ = 1183748,
            [global::ProtoBuf.ProtoEnum(Name = @"GLOBAL_UPDATE_RANK_SEASON_RSP", Value = 1183749)]
            GLOBAL_UPDATE_RANK_SEASON_RSP = 1183749,
            [global::ProtoBuf.ProtoEnum(Name = @"GLOBAL_STAT_DAN_REQ", Value = 1183750)]
            GLOBAL_STAT_DAN_REQ = 1183750,
            [global::ProtoBuf.ProtoEnum(Name = @"GLOBAL_STAT_DAN_RSP", Value = 1183751)]
            GLOBAL_STAT_DAN_RSP = 1183751,
            [global::ProtoBuf.ProtoEnum(Name = @"GLOBAL_OPEN_UPDATE_RANK_FLAG_REQ", Value = 1183752)]
            GLOBAL_OPEN_UPDATE_RANK_FLAG_REQ = 1183752,
            [global::ProtoBuf.ProtoEnum(Name = @"GLOBAL_OPEN_UPDATE_RANK_FLAG_RSP", Value = 1183753)]
            GLOBAL_OPEN_UPDATE_RANK_FLAG_RSP = 1183753,
            /// <summary>
            /// GLOBAL_INNER_RANK_ADD_SETTLEMENT and GLOBAL_INNER_RANK_JOIN_GROUP_BY_GLOBALSVR share
            /// wording with RANK_ADD_SETTLEMENT (528392) and RANK_JOIN_GROUP_BY_GLOBALSVR (528464)
            /// in RankSvrCmd. The numbers differ, so each enum's code names only its own pair.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name = @"GLOBAL_INNER_RANK_ADD_SETTLEMENT_REQ", Value = 1183754)]
            GLOBAL_INNER_RANK_ADD_SETTLEMENT_REQ = 1183754,
            [global::ProtoBuf.ProtoEnum(Name = @"GLOBAL_INNER_RANK_ADD_SETTLEMENT_RSP", Value = 1183755)]
            GLOBAL_INNER_RANK_ADD_SETTLEMENT_RSP = 1183755,
            [global::ProtoBuf.ProtoEnum(Name = @"GLOBAL_INNER_RANK_JOIN_GROUP_BY_GLOBALSVR_REQ", Value = 1183756)]
            GLOBAL_INNER_RANK_JOIN_GROUP_BY_GLOBALSVR_REQ = 1183756,
            [global::ProtoBuf.ProtoEnum(Name = @"GLOBAL_INNER_RANK_JOIN_GROUP_BY_GLOBALSVR_RSP", Value = 1183757)]
            GLOBAL_INNER_RANK_JOIN_GROUP_BY_GLOBALSVR_RSP = 1183757,
            /// <summary>
            /// This shares its wording with DB_MIGRATE_KEY_TO_MYSQL in DBSvrCmd (266288) but is a
            /// separate code at 1183758.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name = @"GLOBAL_INNER_MIGRATE_REDIS_TO_MYSQL_REQ", Value = 1183758)]
            GLOBAL_INNER_MIGRATE_REDIS_TO_MYSQL_REQ = 1183758,
            [global::ProtoBuf.ProtoEnum(Name = @"GLOBAL_INNER_MIGRATE_REDIS_TO_MYSQL_RSP", Value = 1183759)]
            GLOBAL_INNER_MIGRATE_REDIS_TO_MYSQL_RSP = 1183759,
        }

        /// <summary>
        /// DirSvrCmd has two runs: 589824 to 589827, starting at 9 × 65536, and 593920 to 593921,
        /// which is 4096 higher. Values from 589828 to 593919 have no member.
        /// </summary>
        [global::ProtoBuf.ProtoContract(Name = @"DirSvrCmd")]
        public enum DirSvrCmd
        {

            [global::ProtoBuf.ProtoEnum(Name = @"DIR_GET_ZONE_INFO_REQ", Value = 589824)]
            DIR_GET_ZONE_INFO_REQ = 589824,
            [global::ProtoBuf.ProtoEnum(Name = @"DIR_GET_ZONE_INFO_RSP", Value = 589825)]
            DIR_GET_ZONE_INFO_RSP = 589825,
            [global::ProtoBuf.ProtoEnum(Name = @"DIR_GET_ACCOUNT_UID_REQ", Value = 589826)]
            DIR_GET_ACCOUNT_UID_REQ = 589826,
            [global::ProtoBuf.ProtoEnum(Name = @"DIR_GET_ACCOUNT_UID_RSP", Value = 589827)]
            DIR_GET_ACCOUNT_UID_RSP = 589827,
            [global::ProtoBuf.ProtoEnum(Name = @"DIR_UPDATE_ZONE_STAT_REQ", Value = 593920)]
            DIR_UPDATE_ZONE_STAT_REQ = 593920,
            [global::ProtoBuf.ProtoEnum(Name = @"DIR_UPDATE_ZONE_STAT_RSP", Value = 593921)]
            DIR_UPDATE_ZONE_STAT_RSP = 593921,
        }

        /// <summary>
        /// The base value, 524288, is 8 × 65536. The V2 get pairs sit at the base, the other pairs
        /// start 4096 above at 528384, and the join-group pair jumps further to 528464.
        /// </summary>
        [global::ProtoBuf.ProtoContract(Name = @"RankSvrCmd")]
        public enum RankSvrCmd
        {

            [global::ProtoBuf.ProtoEnum(Name = @"RANK_GET_RANK_V2_REQ", Value = 524288)]
            RANK_GET_RANK_V2_REQ = 524288,
            [global::ProtoBuf.ProtoEnum(Name = @"RANK_GET_RANK_V2_RSP", Value = 524289)]
            RANK_GET_RANK_V2_RSP = 524289,
            [global::ProtoBuf.ProtoEnum(Name = @"RANK_GET_RANK_V2_USER_DATA_REQ", Value = 524290)]
            RANK_GET_RANK_V2_USER_DATA_REQ = 524290,
            [global::ProtoBuf.ProtoEnum(Name = @"RANK_GET_RANK_V2_USER_DATA_RSP", Value = 524291)]
            RANK_GET_RANK_V2_USER_DATA_RSP = 524291,
            /// <summary>
            /// RANK_GET_RANK (528384) and RANK_GET_RANK_V2 (524288) are separate codes in separate
            /// runs, so the versioned and plain get requests carry different numbers.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name = @"RANK_GET_RANK_REQ", Value = 528384)]
            RANK_GET_RANK_REQ = 528384,
            [global::ProtoBuf.ProtoEnum(Name = @"RANK_GET_RANK_RSP", Value = 528385)]
            RANK_GET_RANK_RSP = 528385,
            [global::ProtoBuf.ProtoEnum(Name = @"RANK_UPDATE_RANK_REQ", Value = 528386)]
            RANK_UPDATE_RANK_REQ = 528386,
            [global::ProtoBuf.ProtoEnum(Name = @"RANK_UPDATE_RANK_RSP", Value = 528387)]
            RANK_UPDATE_RANK_RSP = 528387,
            /// <summary>
            /// The update request also has two forms, RANK_UPDATE_RANK at 528386 and
            /// RANK_UPDATE_RANK_V2 at 528388. Unlike the get pairs, both sit in the 528384 run.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name = @"RANK_UPDATE_RANK_V2_REQ", Value = 528388)]
            RANK_UPDATE_RANK_V2_REQ = 528388,
            [global::ProtoBuf.ProtoEnum(Name = @"RANK_UPDATE_RANK_V2_RSP", Value = 528389)]
            RANK_UPDATE_RANK_V2_RSP = 528389,
            [global::ProtoBuf.ProtoEnum(Name = @"RANK_ACTIVATE_USER_REQ", Value = 528390)]
            RANK_ACTIVATE_USER_REQ = 528390,
            [global::ProtoBuf.ProtoEnum(Name = @"RANK_ACTIVATE_USER_RSP", Value = 528391)]
            RANK_ACTIVATE_USER_RSP = 528391,
            [global::ProtoBuf.ProtoEnum(Name = @"RANK_ADD_SETTLEMENT_REQ", Value = 528392)]
            RANK_ADD_SETTLEMENT_REQ = 528392,
            [global::ProtoBuf.ProtoEnum(Name = @"RANK_ADD_SETTLEMENT_RSP", Value = 528393)]
            RANK_ADD_SETTLEMENT_RSP = 528393,
            [global::ProtoBuf.ProtoEnum(Name = @"RANK_REDEEM_SETTLEMENTS_REQ", Value = 528394)]
            RANK_REDEEM_SETTLEMENTS_REQ = 528394,
            [global::ProtoBuf.ProtoEnum(Name = @"RANK_REDEEM_SETTLEMENTS_RSP", Value = 528395)]
            RANK_REDEEM_SETTLEMENTS_RSP = 528395,
            /// <summary>
            /// After 528395 the values jump to 528464, leaving 528396 to 528463 free.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name = @"RANK_JOIN_GROUP_BY_GLOBALSVR_REQ", Value = 528464)]
            RANK_JOIN_GROUP_BY_GLOBALSVR_REQ = 528464,
            [global::ProtoBuf.ProtoEnum(Name = @"RANK_JOIN_GROUP_BY_GLOBALSVR_RSP", Value = 528465)]
            RANK_JOIN_GROUP_BY_GLOBALSVR_RSP = 528465,
        }

        /// <summary>
        /// A single pair at 6623232 = 101 × 65536 + 4096, the highest values in the file.
        /// </summary>
        [global::ProtoBuf.ProtoContract(Name = @"GmConnSvrCmd")]
        public enum GmConnSvrCmd
        {

            [global::ProtoBuf.ProtoEnum(Name = @"GM_CONN_INNER_HTTP_REQ", Value = 6623232)]
            GM_CONN_INNER_HTTP_REQ = 6623232,
            [global::ProtoBuf.ProtoEnum(Name = @"GM_CONN_INNER_HTTP_RSP", Value = 6623233)]
            GM_CONN_INNER_HTTP_RSP = 6623233,
        }

        /// <summary>
        /// Two standalone codes, neither REQ nor RSP, at 65536 and 65538, with 65537 unassigned.
        /// Apart from ClientNotify, these are the lowest values of any enum here.
        /// </summary>
        [global::ProtoBuf.ProtoContract(Name = @"ConnSvrCmd")]
        public enum ConnSvrCmd
        {

            [global::ProtoBuf.ProtoEnum(Name = @"CONN_CLIENT_BROADCAST_PACKAGE", Value = 65536)]
            CONN_CLIENT_BROADCAST_PACKAGE = 65536,
            [global::ProtoBuf.ProtoEnum(Name = @"CONN_CLIENT_BROADCAST_STOP_USER_LOGIN", Value = 65538)]
            CONN_CLIENT_BROADCAST_STOP_USER_LOGIN = 65538,
        }

        /// <summary>
        /// The base value is 655360 = 10 × 65536. The MGET icon-info pair sits at the base, and the
        /// brief-info set and get pairs sit 4096 above, at 659456 to 659459.
        /// </summary>
        [global::ProtoBuf.ProtoContract(Name = @"InfoSvrCmd")]
        public enum InfoSvrCmd
        {

            [global::ProtoBuf.ProtoEnum(Name = @"INFO_ROLE_ICON_INFO_MGET_REQ", Value = 655360)]
            INFO_ROLE_ICON_INFO_MGET_REQ = 655360,
            [global::ProtoBuf.ProtoEnum(Name = @"INFO_ROLE_ICON_INFO_MGET_RSP", Value = 655361)]
            INFO_ROLE_ICON_INFO_MGET_RSP = 655361,
            [global::ProtoBuf.ProtoEnum(Name = @"INFO_ROLE_BRIEF_INFO_SET_REQ", Value = 659456)]
            INFO_ROLE_BRIEF_INFO_SET_REQ = 659456,
            [global::ProtoBuf.ProtoEnum(Name = @"INFO_ROLE_BRIEF_INFO_SET_RSP", Value = 659457)]
            INFO_ROLE_BRIEF_INFO_SET_RSP = 659457,
            [global::ProtoBuf.ProtoEnum(Name = @"INFO_ROLE_BRIEF_INFO_GET_REQ", Value = 659458)]
            INFO_ROLE_BRIEF_INFO_GET_REQ = 659458,
            [global::ProtoBuf.ProtoEnum(Name = @"INFO_ROLE_BRIEF_INFO_GET_RSP", Value = 659459)]
            INFO_ROLE_BRIEF_INFO_GET_RSP = 659459,
        }

        /// <summary>
        /// MatchSvrCmd has three runs: 393218 to 393223 (two above 6 × 65536), 397312 to 397342
        /// (4096 above 393216), and 434176 to 434179. The last run starts at 393216 + 40960, the
        /// same offset MainSvrCmd uses for its GM run.
        /// </summary>
        [global::ProtoBuf.ProtoContract(Name = @"MatchSvrCmd")]
        public enum MatchSvrCmd
        {

            /// <summary>
            /// The response to MATCH_CHECK_MATCHING_REQ is named MARCH_CHECK_MATCHING_RSP. A lookup
            /// by name must use that exact spelling, while a lookup by number uses 393219, the
            /// request plus one.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name = @"MATCH_CHECK_MATCHING_REQ", Value = 393218)]
            MATCH_CHECK_MATCHING_REQ = 393218,
            [global::ProtoBuf.ProtoEnum(Name = @"MARCH_CHECK_MATCHING_RSP", Value = 393219)]
            MARCH_CHECK_MATCHING_RSP = 393219,
            [global::ProtoBuf.ProtoEnum(Name = @"MATCH_GAME_GET_PING_SVR_REQ", Value = 393220)]
            MATCH_GAME_GET_PING_SVR_REQ = 393220,
            [global::ProtoBuf.ProtoEnum(Name = @"MATCH_GAME_GET_PING_SVR_RSP", Value = 393221)]
            MATCH_GAME_GET_PING_SVR_RSP = 393221,
            [global::ProtoBuf.ProtoEnum(Name = @"MATCH_GET_GROUP_INFO_REQ", Value = 393222)]
            MATCH_GET_GROUP_INFO_REQ = 393222,
            [global::ProtoBuf.ProtoEnum(Name = @"MATCH_GET_GROUP_INFO_RSP", Value = 393223)]
            MATCH_GET_GROUP_INFO_RSP = 393223,
            [global::ProtoBuf.ProtoEnum(Name = @"MATCH_GAME_MATCH_REQ", Value = 397312)]
            MATCH_GAME_MATCH_REQ = 397312,
            [global::ProtoBuf.ProtoEnum(Name = @"MATCH_GAME_MATCH_RSP", Value = 397313)]
            MATCH_GAME_MATCH_RSP = 397313,
            /// <summary>
            /// After 397315 the next value is 397318, so 397316 and 397317 have no member.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name = @"MATCH_REPORT_GAMESVR_STAT_REQ", Value = 397314)]
            MATCH_REPORT_GAMESVR_STAT_REQ = 397314,
            [global::ProtoBuf.ProtoEnum(Name = @"MATCH_REPORT_GAMESVR_STAT_RSP", Value = 397315)]
            MATCH_REPORT_GAMESVR_STAT_RSP = 397315,
            [global::ProtoBuf.ProtoEnum(Name = @"MATCH_GAME_TEAM_MATCH_REQ", Value = 397318)]
            MATCH_GAME_TEAM_MATCH_REQ = 397318,
            [global::ProtoBuf.ProtoEnum(Name = @"MATCH_GAME_TEAM_MATCH_RSP", Value = 397319)]
            MATCH_GAME_TEAM_MATCH_RSP = 397319,
            /// <summary>
            /// This lone member has no REQ or RSP suffix and sits at 397320. 397321 to 397327 have
            /// no member before the group pairs.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name = @"MATCH_FREE_REPORT_MATCHSVR", Value = 397320)]
            MATCH_FREE_REPORT_MATCHSVR = 397320,
            /// <summary>
            /// The group create, dismiss, add-member, kickout, quit, group-info and team-UID-list
            /// pairs run without gaps from 397328 to 397341.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name = @"MATCH_GROUP_CREATE_REQ", Value = 397328)]
            MATCH_GROUP_CREATE_REQ = 397328,
            [global::ProtoBuf.ProtoEnum(Name = @"MATCH_GROUP_CREATE_RSP", Value = 397329)]
            MATCH_GROUP_CREATE_RSP = 397329,
            [global::ProtoBuf.ProtoEnum(Name = @"MATCH_GROUP_DISMISS_REQ", Value = 397330)]
            MATCH_GROUP_DISMISS_REQ = 397330,
            [global::ProtoBuf.ProtoEnum(Name = @"MATCH_GROUP_DISMISS_RSP", Value = 397331)]
            MATCH_GROUP_DISMISS_RSP = 397331,
            [global::ProtoBuf.ProtoEnum(Name = @"MATCH_GROUP_ADD_MEMBER_REQ", Value = 397332)]
            MATCH_GROUP_ADD_MEMBER_REQ = 397332,
            [global::ProtoBuf.ProtoEnum(Name = @"MATCH_GROUP_ADD_MEMBER_RSP", Value = 397333)]
            MATCH_GROUP_ADD_MEMBER_RSP = 397333,
            [global::ProtoBuf.ProtoEnum(Name = @"MATCH_GROUP_MEMBER_KICKOUT_REQ", Value = 397334)]
            MATCH_GROUP_MEMBER_KICKOUT_REQ = 397334,
            [global::ProtoBuf.ProtoEnum(Name = @"MATCH_GROUP_MEMBER_KICKOUT_RSP", Value = 397335)]
            MATCH_GROUP_MEMBER_KICKOUT_RSP = 397335,
            [global::ProtoBuf.ProtoEnum(Name = @"MATCH_GROUP_MEMBER_QUIT_REQ", Value = 397336)]
            MATCH_GROUP_MEMBER_QUIT_REQ = 397336,
            [global::ProtoBuf.ProtoEnum(Name = @"MATCH_GROUP_MEMBER_QUIT_RSP", Value = 397337)]
            MATCH_GROUP_MEMBER_QUIT_RSP = 397337,
            /// <summary>
            /// MATCH_GROUP_GET_GROUP_INFO (397338) and MATCH_GET_GROUP_INFO (393222) are separate
            /// codes in separate runs of this enum.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name = @"MATCH_GROUP_GET_GROUP_INFO_REQ", Value = 397338)]
            MATCH_GROUP_GET_GROUP_INFO_REQ = 397338,
            [global::ProtoBuf.ProtoEnum(Name = @"MATCH_GROUP_GET_GROUP_INFO_RSP", Value = 397339)]
            MATCH_GROUP_GET_GROUP_INFO_RSP = 397339,
            [global::ProtoBuf.ProtoEnum(Name = @"MATCH_GET_TEAM_UID_LIST_REQ", Value = 397340)]
            MATCH_GET_TEAM_UID_LIST_REQ = 397340,
            [global::ProtoBuf.ProtoEnum(Name = @"MATCH_GET_TEAM_UID_LIST_RSP", Value = 397341)]
            MATCH_GET_TEAM_UID_LIST_RSP = 397341,
            /// <summary>
            /// This notify stands alone at 397342, the last value of the second run.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name = @"MATCH_CANCEL_GAME_NOTIFY", Value = 397342)]
            MATCH_CANCEL_GAME_NOTIFY = 397342,
            /// <summary>
            /// Two pairs close the enum at 434176 to 434179. Nothing in this enum uses 397343 to
            /// 434175.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name = @"MATCH_GET_CUR_MATCH_ROLE_REQ", Value = 434176)]
            MATCH_GET_CUR_MATCH_ROLE_REQ = 434176,
            [global::ProtoBuf.ProtoEnum(Name = @"MATCH_GET_CUR_MATCH_ROLE_RSP", Value = 434177)]
            MATCH_GET_CUR_MATCH_ROLE_RSP = 434177,
            [global::ProtoBuf.ProtoEnum(Name = @"MATCH_FORCE_MATCH_REQ", Value = 434178)]
            MATCH_FORCE_MATCH_REQ = 434178,
            [global::ProtoBuf.ProtoEnum(Name = @"MATCH_FORCE_MATCH_RSP", Value = 434179)]
            MATCH_FORCE_MATCH_RSP = 434179,
        }

        /// <summary>
        /// The contract Name and the identifier both read ScoialSvrCmd, so any lookup by name, from
        /// protobuf-net or from schema tools, uses that exact string. Values start at 786432 = 12 ×
        /// 65536, and the INNER members sit 4096 higher, at 790528.
        /// </summary>
        [global::ProtoBuf.ProtoContract(Name = @"ScoialSvrCmd")]
        public enum ScoialSvrCmd
        {

            [global::ProtoBuf.ProtoEnum(Name = @"GET_SOCIAL_INFO_REQ", Value = 786432)]
            GET_SOCIAL_INFO_REQ = 786432,
            [global::ProtoBuf.ProtoEnum(Name = @"GET_SOCIAL_INFO_RSP", Value = 786433)]
            GET_SOCIAL_INFO_RSP = 786433,
            [global::ProtoBuf.ProtoEnum(Name = @"ADD_FRIEND_REQ", Value = 786434)]
            ADD_FRIEND_REQ = 786434,
            [global::ProtoBuf.ProtoEnum(Name = @"ADD_FRIEND_RSP", Value = 786435)]
            ADD_FRIEND_RSP = 786435,
            [global::ProtoBuf.ProtoEnum(Name = @"CONFIRM_FRIEND_REQ", Value = 786436)]
            CONFIRM_FRIEND_REQ = 786436,
            [global::ProtoBuf.ProtoEnum(Name = @"CONFIRM_FRIEND_RSP", Value = 786437)]
            CONFIRM_FRIEND_RSP = 786437,
            [global::ProtoBuf.ProtoEnum(Name = @"SHIELD_USER_REQ", Value = 786438)]
            SHIELD_USER_REQ = 786438,
            [global::ProtoBuf.ProtoEnum(Name = @"SHIELD_USER_RSP", Value = 786439)]
            SHIELD_USER_RSP = 786439,
            [global::ProtoBuf.ProtoEnum(Name = @"SEARCH_ROLE_REQ", Value = 786440)]
            SEARCH_ROLE_REQ = 786440,
            [global::ProtoBuf.ProtoEnum(Name = @"SEARCH_ROLE_RSP", Value = 786441)]
            SEARCH_ROLE_RSP = 786441,
            /// <summary>
            /// The SOCIAL_INNER add-friend and confirm pairs match ADD_FRIEND and CONFIRM_FRIEND
            /// (786434 and 786436) by wording but use their own values.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name = @"SOCIAL_INNER_ADD_FRIEND_REQ", Value = 790528)]
            SOCIAL_INNER_ADD_FRIEND_REQ = 790528,
            [global::ProtoBuf.ProtoEnum(Name = @"SOCIAL_INNER_ADD_FRIEND_RSP", Value = 790529)]
            SOCIAL_INNER_ADD_FRIEND_RSP = 790529,
            [global::ProtoBuf.ProtoEnum(Name = @"SOCIAL_INNER_CONFIRM_FRIEND_REQ", Value = 790530)]
            SOCIAL_INNER_CONFIRM_FRIEND_REQ = 790530,
            /// <summary>
            /// The response identifier reads CONFIRM_FRIENT, and the Name attribute matches it. Its
            /// value, 790531, is the request 790530 plus one.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name = @"SOCIAL_INNER_CONFIRM_FRIENT_RSP", Value = 790531)]
            SOCIAL_INNER_CONFIRM_FRIENT_RSP = 790531,
            /// <summary>
            /// This request has no response member, and 790533 is not assigned in any enum here. It
            /// is also the highest value in this enum.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name = @"SOCIAL_INNER_SYNC_FRINED_COUNT_REQ", Value = 790532)]
            SOCIAL_INNER_SYNC_FRINED_COUNT_REQ = 790532,
        }

        /// <summary>
        /// Values start at 266240, which is 4 × 65536 + 4096. Every member up to 266283 belongs to
        /// a REQ/RSP pair with no gaps, and the two migrate pairs follow at 266288 after a gap of
        /// four values.
        /// </summary>
        [global::ProtoBuf.ProtoContract(Name = @"DBSvrCmd")]
        public enum DBSvrCmd
        {

            [global::ProtoBuf.ProtoEnum(Name = @"DB_UID_GET_REQ", Value = 266240)]
            DB_UID_GET_REQ = 266240,
            [global::ProtoBuf.ProtoEnum(Name = @"DB_UID_GET_RSP", Value = 266241)]
            DB_UID_GET_RSP = 266241,
            [global::ProtoBuf.ProtoEnum(Name = @"DB_UID_SET_REQ", Value = 266242)]
            DB_UID_SET_REQ = 266242,
            [global::ProtoBuf.ProtoEnum(Name = @"DB_UID_SET_RSP", Value = 266243)]
            DB_UID_SET_RSP = 266243,
            [global::ProtoBuf.ProtoEnum(Name = @"DB_UID_MGET_REQ", Value = 266244)]
            DB_UID_MGET_REQ = 266244,
            [global::ProtoBuf.ProtoEnum(Name = @"DB_UID_MGET_RSP", Value = 266245)]
            DB_UID_MGET_RSP = 266245,
            /// <summary>
            /// The COMM_ codes cover separate get, set, increment, hash, sorted-set, delete and
            /// expire operations. Each has its own pair, and no two operations share a value.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name = @"DB_COMM_GET_REQ", Value = 266246)]
            DB_COMM_GET_REQ = 266246,
            [global::ProtoBuf.ProtoEnum(Name = @"DB_COMM_GET_RSP", Value = 266247)]
            DB_COMM_GET_RSP = 266247,
            [global::ProtoBuf.ProtoEnum(Name = @"DB_COMM_SET_REQ", Value = 266248)]
            DB_COMM_SET_REQ = 266248,
            [global::ProtoBuf.ProtoEnum(Name = @"DB_COMM_SET_RSP", Value = 266249)]
            DB_COMM_SET_RSP = 266249,
            [global::ProtoBuf.ProtoEnum(Name = @"DB_COMM_INCR_REQ", Value = 266250)]
            DB_COMM_INCR_REQ = 266250,
            [global::ProtoBuf.ProtoEnum(Name = @"DB_COMM_INCR_RSP", Value = 266251)]
            DB_COMM_INCR_RSP = 266251,
            [global::ProtoBuf.ProtoEnum(Name = @"DB_COMM_HASH_SET_REQ", Value = 266252)]
            DB_COMM_HASH_SET_REQ = 266252,
            [global::ProtoBuf.ProtoEnum(Name = @"DB_COMM_HASH_SET_RSP", Value = 266253)]
            DB_COMM_HASH_SET_RSP = 266253,
            [global::ProtoBuf.ProtoEnum(Name = @"DB_COMM_HASH_GET_REQ", Value = 266254)]
            DB_COMM_HASH_GET_REQ = 266254,
            [global::ProtoBuf.ProtoEnum(Name = @"DB_COMM_HASH_GET_RSP", Value = 266255)]
            DB_COMM_HASH_GET_RSP = 266255,
            /// <summary>
            /// The sorted-set codes are spread out: ZSET_SET 266256, ZSET_GET 266258,
            /// ZSET_FIND_RANK 266260, ZSET_INCR 266266, ZREVRANGE 266268 and ZSCORE 266274. Other
            /// operations sit between them.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name = @"DB_COMM_ZSET_SET_REQ", Value = 266256)]
            DB_COMM_ZSET_SET_REQ = 266256,
            [global::ProtoBuf.ProtoEnum(Name = @"DB_COMM_ZSET_SET_RSP", Value = 266257)]
            DB_COMM_ZSET_SET_RSP = 266257,
            [global::ProtoBuf.ProtoEnum(Name = @"DB_COMM_ZSET_GET_REQ", Value = 266258)]
            DB_COMM_ZSET_GET_REQ = 266258,
            [global::ProtoBuf.ProtoEnum(Name = @"DB_COMM_ZSET_GET_RSP", Value = 266259)]
            DB_COMM_ZSET_GET_RSP = 266259,
            [global::ProtoBuf.ProtoEnum(Name = @"DB_COMM_ZSET_FIND_RANK_REQ", Value = 266260)]
            DB_COMM_ZSET_FIND_RANK_REQ = 266260,
            [global::ProtoBuf.ProtoEnum(Name = @"DB_COMM_ZSET_FIND_RANK_RSP", Value = 266261)]
            DB_COMM_ZSET_FIND_RANK_RSP = 266261,
            /// <summary>
            /// SETNX, at 266262, and SETEXNX, at 266276, are separate pairs placed apart in the
            /// numbering.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name = @"DB_COMM_SETNX_REQ", Value = 266262)]
            DB_COMM_SETNX_REQ = 266262,
            [global::ProtoBuf.ProtoEnum(Name = @"DB_COMM_SETNX_RSP", Value = 266263)]
            DB_COMM_SETNX_RSP = 266263,
            [global::ProtoBuf.ProtoEnum(Name = @"DB_COMM_DEL_REQ", Value = 266264)]
            DB_COMM_DEL_REQ = 266264,
            [global::ProtoBuf.ProtoEnum(Name = @"DB_COMM_DEL_RSP", Value = 266265)]
            DB_COMM_DEL_RSP = 266265,
            [global::ProtoBuf.ProtoEnum(Name = @"DB_COMM_ZSET_INCR_REQ", Value = 266266)]
            DB_COMM_ZSET_INCR_REQ = 266266,
            [global::ProtoBuf.ProtoEnum(Name = @"DB_COMM_ZSET_INCR_RSP", Value = 266267)]
            DB_COMM_ZSET_INCR_RSP = 266267,
            [global::ProtoBuf.ProtoEnum(Name = @"DB_COMM_ZREVRANGE_REQ", Value = 266268)]
            DB_COMM_ZREVRANGE_REQ = 266268,
            [global::ProtoBuf.ProtoEnum(Name = @"DB_COMM_ZREVRANGE_RSP", Value = 266269)]
            DB_COMM_ZREVRANGE_RSP = 266269,
            [global::ProtoBuf.ProtoEnum(Name = @"DB_COMM_EXPIRE_REQ", Value = 266270)]
            DB_COMM_EXPIRE_REQ = 266270,
            [global::ProtoBuf.ProtoEnum(Name = @"DB_COMM_EXPIRE_RSP", Value = 266271)]
            DB_COMM_EXPIRE_RSP = 266271,
            /// <summary>
            /// DB_GAME_RECORD_SET, without the COMM_ prefix, sits between EXPIRE and ZSCORE but
            /// keeps the numbering unbroken at 266272 and 266273.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name = @"DB_GAME_RECORD_SET_REQ", Value = 266272)]
            DB_GAME_RECORD_SET_REQ = 266272,
            [global::ProtoBuf.ProtoEnum(Name = @"DB_GAME_RECORD_SET_RSP", Value = 266273)]
            DB_GAME_RECORD_SET_RSP = 266273,
            [global::ProtoBuf.ProtoEnum(Name = @"DB_COMM_ZSCORE_REQ", Value = 266274)]
            DB_COMM_ZSCORE_REQ = 266274,
            [global::ProtoBuf.ProtoEnum(Name = @"DB_COMM_ZSCORE_RSP", Value = 266275)]
            DB_COMM_ZSCORE_RSP = 266275,
            [global::ProtoBuf.ProtoEnum(Name = @"DB_COMM_SETEXNX_REQ", Value = 266276)]
            DB_COMM_SETEXNX_REQ = 266276,
            [global::ProtoBuf.ProtoEnum(Name = @"DB_COMM_SETEXNX_RSP", Value = 266277)]
            DB_COMM_SETEXNX_RSP = 266277,
            /// <summary>
            /// The three resource-lock pairs, lock-and-load, save-and-release and set-expire, sit
            /// next to each other from 266278 to 266283. The save pair's identifier and Name both
            /// use a mixed-case And, so case-sensitive name lookups must match it exactly.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name = @"DB_COMM_SET_RES_LOCK_AND_LOAD_RES_REQ", Value = 266278)]
            DB_COMM_SET_RES_LOCK_AND_LOAD_RES_REQ = 266278,
            [global::ProtoBuf.ProtoEnum(Name = @"DB_COMM_SET_RES_LOCK_AND_LOAD_RES_RSP", Value = 266279)]
            DB_COMM_SET_RES_LOCK_AND_LOAD_RES_RSP = 266279,
            [global::ProtoBuf.ProtoEnum(Name = @"DB_COMM_SAVE_RES_And_RELEASE_LOCK_REQ", Value = 266280)]
            DB_COMM_SAVE_RES_And_RELEASE_LOCK_REQ = 266280,
            [global::ProtoBuf.ProtoEnum(Name = @"DB_COMM_SAVE_RES_And_RELEASE_LOCK_RSP", Value = 266281)]
            DB_COMM_SAVE_RES_And_RELEASE_LOCK_RSP = 266281,
            [global::ProtoBuf.ProtoEnum(Name = @"DB_COMM_SET_RES_LOCK_EXPIRE_REQ", Value = 266282)]
            DB_COMM_SET_RES_LOCK_EXPIRE_REQ = 266282,
            [global::ProtoBuf.ProtoEnum(Name = @"DB_COMM_SET_RES_LOCK_EXPIRE_RSP", Value = 266283)]
            DB_COMM_SET_RES_LOCK_EXPIRE_RSP = 266283,
            /// <summary>
            /// The migrate pairs start at 266288, and 266284 to 266287 have no member. The batch
            /// form is a separate pair at 266290.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name = @"DB_MIGRATE_KEY_TO_MYSQL_REQ", Value = 266288)]
            DB_MIGRATE_KEY_TO_MYSQL_REQ = 266288,
            [global::ProtoBuf.ProtoEnum(Name = @"DB_MIGRATE_KEY_TO_MYSQL_RSP", Value = 266289)]
            DB_MIGRATE_KEY_TO_MYSQL_RSP = 266289,
            [global::ProtoBuf.ProtoEnum(Name = @"DB_BATCH_MIGRATE_KEY_TO_MYSQL_REQ", Value = 266290)]
            DB_BATCH_MIGRATE_KEY_TO_MYSQL_REQ = 266290,
            [global::ProtoBuf.ProtoEnum(Name = @"DB_BATCH_MIGRATE_KEY_TO_MYSQL_RSP", Value = 266291)]
            DB_BATCH_MIGRATE_KEY_TO_MYSQL_RSP = 266291,
        }

        /// <summary>
        /// Values run from 856064 (13 × 65536 + 4096) to 856157. The pairs have no gaps except
        /// 856074 to 856079, 856086 to 856087, and 856106 to 856111.
        /// </summary>
        [global::ProtoBuf.ProtoContract(Name = @"MysqlSvrCmd")]
        public enum MysqlSvrCmd
        {

            [global::ProtoBuf.ProtoEnum(Name = @"MYSQL_UPDATE_ROLE_INFO_REQ", Value = 856064)]
            MYSQL_UPDATE_ROLE_INFO_REQ = 856064,
            [global::ProtoBuf.ProtoEnum(Name = @"MYSQL_UPDATE_ROLE_INFO_RSP", Value = 856065)]
            MYSQL_UPDATE_ROLE_INFO_RSP = 856065,
            [global::ProtoBuf.ProtoEnum(Name = @"MYSQL_SEARCH_ROLE_REQ", Value = 856066)]
            MYSQL_SEARCH_ROLE_REQ = 856066,
            [global::ProtoBuf.ProtoEnum(Name = @"MYSQL_SEARCH_ROLE_RSP", Value = 856067)]
            MYSQL_SEARCH_ROLE_RSP = 856067,
            [global::ProtoBuf.ProtoEnum(Name = @"MYSQL_QUERY_NAME_DUPLICATION_REQ", Value = 856068)]
            MYSQL_QUERY_NAME_DUPLICATION_REQ = 856068,
            [global::ProtoBuf.ProtoEnum(Name = @"MYSQL_QUERY_NAME_DUPLICATION_RSP", Value = 856069)]
            MYSQL_QUERY_NAME_DUPLICATION_RSP = 856069,
            [global::ProtoBuf.ProtoEnum(Name = @"MYSQL_ADD_INFORM_REQ", Value = 856070)]
            MYSQL_ADD_INFORM_REQ = 856070,
            [global::ProtoBuf.ProtoEnum(Name = @"MYSQL_ADD_INFORM_RSP", Value = 856071)]
            MYSQL_ADD_INFORM_RSP = 856071,
            [global::ProtoBuf.ProtoEnum(Name = @"MYSQL_PAYMENT_INSERT_REQ", Value = 856072)]
            MYSQL_PAYMENT_INSERT_REQ = 856072,
            [global::ProtoBuf.ProtoEnum(Name = @"MYSQL_PAYMENT_INSERT_RSP", Value = 856073)]
            MYSQL_PAYMENT_INSERT_RSP = 856073,
            /// <summary>
            /// After 856073 the values resume at 856080.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name = @"MYSQL_QUERY_UID_BY_USER_NAME_REQ", Value = 856080)]
            MYSQL_QUERY_UID_BY_USER_NAME_REQ = 856080,
            [global::ProtoBuf.ProtoEnum(Name = @"MYSQL_QUERY_UID_BY_USER_NAME_RSP", Value = 856081)]
            MYSQL_QUERY_UID_BY_USER_NAME_RSP = 856081,
            [global::ProtoBuf.ProtoEnum(Name = @"MYSQL_INSERT_TIPS_URL_REQ", Value = 856082)]
            MYSQL_INSERT_TIPS_URL_REQ = 856082,
            [global::ProtoBuf.ProtoEnum(Name = @"MYSQL_INSERT_TIPS_URL_RSP", Value = 856083)]
            MYSQL_INSERT_TIPS_URL_RSP = 856083,
            [global::ProtoBuf.ProtoEnum(Name = @"MYSQL_GET_TIPS_URL_LIST_REQ", Value = 856084)]
            MYSQL_GET_TIPS_URL_LIST_REQ = 856084,
            [global::ProtoBuf.ProtoEnum(Name = @"MYSQL_GET_TIPS_URL_LIST_RSP", Value = 856085)]
            MYSQL_GET_TIPS_URL_LIST_RSP = 856085,
            /// <summary>
            /// The tips-URL insert and list pairs sit at 856082 to 856085, and delete follows at
            /// 856088. 856086 and 856087 have no member.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name = @"MYSQL_DELETE_TIPS_URL_REQ", Value = 856088)]
            MYSQL_DELETE_TIPS_URL_REQ = 856088,
            [global::ProtoBuf.ProtoEnum(Name = @"MYSQL_DELETE_TIPS_URL_RSP", Value = 856089)]
            MYSQL_DELETE_TIPS_URL_RSP = 856089,
            [global::ProtoBuf.ProtoEnum(Name = @"MYSQL_ADD_MALL_CONF_INFO_REQ", Value = 856090)]
            MYSQL_ADD_MALL_CONF_INFO_REQ = 856090,
            [global::ProtoBuf.ProtoEnum(Name = @"MYSQL_ADD_MALL_CONF_INFO_RSP", Value = 856091)]
            MYSQL_ADD_MALL_CONF_INFO_RSP = 856091,
            [global::ProtoBuf.ProtoEnum(Name = @"MYSQL_GET_MALL_CONF_LIST_REQ", Value = 856092)]
            MYSQL_GET_MALL_CONF_LIST_REQ = 856092,
            [global::ProtoBuf.ProtoEnum(Name = @"MYSQL_GET_MALL_CONF_LIST_RSP", Value = 856093)]
            MYSQL_GET_MALL_CONF_LIST_RSP = 856093,
            [global::ProtoBuf.ProtoEnum(Name = @"MYSQL_DELETE_MALL_CONF_REQ", Value = 856094)]
            MYSQL_DELETE_MALL_CONF_REQ = 856094,
            [global::ProtoBuf.ProtoEnum(Name = @"MYSQL_DELETE_MALL_CONF_RSP", Value = 856095)]
            MYSQL_DELETE_MALL_CONF_RSP = 856095,
            /// <summary>
            /// The account-to-UID mapping uses separate pairs for insert (856096), replace
            /// (856098), get-by-account (856100), get-accounts-by-UID (856102) and delete (856104).
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name = @"MYSQL_INSERT_ACCOUNT_UID_REQ", Value = 856096)]
            MYSQL_INSERT_ACCOUNT_UID_REQ = 856096,
            [global::ProtoBuf.ProtoEnum(Name = @"MYSQL_INSERT_ACCOUNT_UID_RSP", Value = 856097)]
            MYSQL_INSERT_ACCOUNT_UID_RSP = 856097,
            [global::ProtoBuf.ProtoEnum(Name = @"MYSQL_REPLACE_ACCOUNT_UID_REQ", Value = 856098)]
            MYSQL_REPLACE_ACCOUNT_UID_REQ = 856098,
            [global::ProtoBuf.ProtoEnum(Name = @"MYSQL_REPLACE_ACCOUNT_UID_RSP", Value = 856099)]
            MYSQL_REPLACE_ACCOUNT_UID_RSP = 856099,
            [global::ProtoBuf.ProtoEnum(Name = @"MYSQL_GET_UID_BY_ACCOUNT_REQ", Value = 856100)]
            MYSQL_GET_UID_BY_ACCOUNT_REQ = 856100,
            [global::ProtoBuf.ProtoEnum(Name = @"MYSQL_GET_UID_BY_ACCOUNT_RSP", Value = 856101)]
            MYSQL_GET_UID_BY_ACCOUNT_RSP = 856101,
            [global::ProtoBuf.ProtoEnum(Name = @"MYSQL_GET_ACCOUNTS_BY_UID_REQ", Value = 856102)]
            MYSQL_GET_ACCOUNTS_BY_UID_REQ = 856102,
            [global::ProtoBuf.ProtoEnum(Name = @"MYSQL_GET_ACCOUNTS_BY_UID_RSP", Value = 856103)]
            MYSQL_GET_ACCOUNTS_BY_UID_RSP = 856103,
            [global::ProtoBuf.ProtoEnum(Name = @"MYSQL_DEL_ACCOUNTS_BY_UID_REQ", Value = 856104)]
            MYSQL_DEL_ACCOUNTS_BY_UID_REQ = 856104,
            [global::ProtoBuf.ProtoEnum(Name = @"MYSQL_DEL_ACCOUNTS_BY_UID_RSP", Value = 856105)]
            MYSQL_DEL_ACCOUNTS_BY_UID_RSP = 856105,
            /// <summary>
            /// The mystery box lists resume at 856112 after a gap from 856105, in the order group,
            /// price and box conf lists.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name = @"MYSQL_GET_MYSTERY_BOX_GROUP_CONF_LIST_REQ", Value = 856112)]
            MYSQL_GET_MYSTERY_BOX_GROUP_CONF_LIST_REQ = 856112,
            [global::ProtoBuf.ProtoEnum(Name = @"MYSQL_GET_MYSTERY_BOX_GROUP_CONF_LIST_RSP", Value = 856113)]
            MYSQL_GET_MYSTERY_BOX_GROUP_CONF_LIST_RSP = 856113,
            [global::ProtoBuf.ProtoEnum(Name = @"MYSQL_GET_MYSTERY_BOX_PRICE_CONF_LIST_REQ", Value = 856114)]
            MYSQL_GET_MYSTERY_BOX_PRICE_CONF_LIST_REQ = 856114,
            [global::ProtoBuf.ProtoEnum(Name = @"MYSQL_GET_MYSTERY_BOX_PRICE_CONF_LIST_RSP", Value = 856115)]
            MYSQL_GET_MYSTERY_BOX_PRICE_CONF_LIST_RSP = 856115,
            [global::ProtoBuf.ProtoEnum(Name = @"MYSQL_GET_MYSTERY_BOX_CONF_LIST_REQ", Value = 856116)]
            MYSQL_GET_MYSTERY_BOX_CONF_LIST_REQ = 856116,
            [global::ProtoBuf.ProtoEnum(Name = @"MYSQL_GET_MYSTERY_BOX_CONF_LIST_RSP", Value = 856117)]
            MYSQL_GET_MYSTERY_BOX_CONF_LIST_RSP = 856117,
            [global::ProtoBuf.ProtoEnum(Name = @"MYSQL_UPDATE_ACCOUNT_FRIENDS_REQ", Value = 856118)]
            MYSQL_UPDATE_ACCOUNT_FRIENDS_REQ = 856118,
            [global::ProtoBuf.ProtoEnum(Name = @"MYSQL_UPDATE_ACCOUNT_FRIENDS_RSP", Value = 856119)]
            MYSQL_UPDATE_ACCOUNT_FRIENDS_RSP = 856119,
            [global::ProtoBuf.ProtoEnum(Name = @"MYSQL_GET_ACCOUNT_FRIENDS_REQ", Value = 856120)]
            MYSQL_GET_ACCOUNT_FRIENDS_REQ = 856120,
            [global::ProtoBuf.ProtoEnum(Name = @"MYSQL_GET_ACCOUNT_FRIENDS_RSP", Value = 856121)]
            MYSQL_GET_ACCOUNT_FRIENDS_RSP = 856121,
            [global::ProtoBuf.ProtoEnum(Name = @"MYSQL_GET_MALL_COMPENSATE_REQ", Value = 856122)]
            MYSQL_GET_MALL_COMPENSATE_REQ = 856122,
            [global::ProtoBuf.ProtoEnum(Name = @"MYSQL_GET_MALL_COMPENSATE_RSP", Value = 856123)]
            MYSQL_GET_MALL_COMPENSATE_RSP = 856123,
            /// <summary>
            /// The payment record and pay request codes run from 856124 to 856135. The pay-request
            /// pairs for add, get state, set state and pending list sit next to each other.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name = @"MYSQL_GET_PAYMENT_INFO_REQ", Value = 856124)]
            MYSQL_GET_PAYMENT_INFO_REQ = 856124,
            [global::ProtoBuf.ProtoEnum(Name = @"MYSQL_GET_PAYMENT_INFO_RSP", Value = 856125)]
            MYSQL_GET_PAYMENT_INFO_RSP = 856125,
            [global::ProtoBuf.ProtoEnum(Name = @"MYSQL_SET_PAYMENT_RECORD_STATE_REQ", Value = 856126)]
            MYSQL_SET_PAYMENT_RECORD_STATE_REQ = 856126,
            [global::ProtoBuf.ProtoEnum(Name = @"MYSQL_SET_PAYMENT_RECORD_STATE_RSP", Value = 856127)]
            MYSQL_SET_PAYMENT_RECORD_STATE_RSP = 856127,
            [global::ProtoBuf.ProtoEnum(Name = @"MYSQL_ADD_PAY_REQUEST_REQ", Value = 856128)]
            MYSQL_ADD_PAY_REQUEST_REQ = 856128,
            [global::ProtoBuf.ProtoEnum(Name = @"MYSQL_ADD_PAY_REQUEST_RSP", Value = 856129)]
            MYSQL_ADD_PAY_REQUEST_RSP = 856129,
            [global::ProtoBuf.ProtoEnum(Name = @"MYSQL_GET_PAY_REQUEST_STATE_REQ", Value = 856130)]
            MYSQL_GET_PAY_REQUEST_STATE_REQ = 856130,
            [global::ProtoBuf.ProtoEnum(Name = @"MYSQL_GET_PAY_REQUEST_STATE_RSP", Value = 856131)]
            MYSQL_GET_PAY_REQUEST_STATE_RSP = 856131,
            [global::ProtoBuf.ProtoEnum(Name = @"MYSQL_SET_PAY_REQUEST_STATE_REQ", Value = 856132)]
            MYSQL_SET_PAY_REQUEST_STATE_REQ = 856132,
            [global::ProtoBuf.ProtoEnum(Name = @"MYSQL_SET_PAY_REQUEST_STATE_RSP", Value = 856133)]
            MYSQL_SET_PAY_REQUEST_STATE_RSP = 856133,
            [global::ProtoBuf.ProtoEnum(Name = @"MYSQL_GET_PENDING_PAY_REQUESTS_REQ", Value = 856134)]
            MYSQL_GET_PENDING_PAY_REQUESTS_REQ = 856134,
            [global::ProtoBuf.ProtoEnum(Name = @"MYSQL_GET_PENDING_PAY_REQUESTS_RSP", Value = 856135)]
            MYSQL_GET_PENDING_PAY_REQUESTS_RSP = 856135,
            [global::ProtoBuf.ProtoEnum(Name = @"MYSQL_GET_OPERATION_ACTIVITY_CONF_LIST_REQ", Value = 856136)]
            MYSQL_GET_OPERATION_ACTIVITY_CONF_LIST_REQ = 856136,
            [global::ProtoBuf.ProtoEnum(Name = @"MYSQL_GET_OPERATION_ACTIVITY_CONF_LIST_RSP", Value = 856137)]
            MYSQL_GET_OPERATION_ACTIVITY_CONF_LIST_RSP = 856137,
            [global::ProtoBuf.ProtoEnum(Name = @"MYSQL_GET_FLOW_MODE_CONF_LIST_REQ", Value = 856138)]
            MYSQL_GET_FLOW_MODE_CONF_LIST_REQ = 856138,
            [global::ProtoBuf.ProtoEnum(Name = @"MYSQL_GET_FLOW_MODE_CONF_LIST_RSP", Value = 856139)]
            MYSQL_GET_FLOW_MODE_CONF_LIST_RSP = 856139,
            [global::ProtoBuf.ProtoEnum(Name = @"MYSQL_GET_FLOW_MODE2_CONF_LIST_REQ", Value = 856140)]
            MYSQL_GET_FLOW_MODE2_CONF_LIST_REQ = 856140,
            [global::ProtoBuf.ProtoEnum(Name = @"MYSQL_GET_FLOW_MODE2_CONF_LIST_RSP", Value = 856141)]
            MYSQL_GET_FLOW_MODE2_CONF_LIST_RSP = 856141,
            /// <summary>
            /// The EX form of this progress request is a separate pair at 856156, placed after the
            /// redis-key codes.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name = @"MYSQL_GET_OPERATION_ACTIVITY_9033_PROGRESS_REQ", Value = 856142)]
            MYSQL_GET_OPERATION_ACTIVITY_9033_PROGRESS_REQ = 856142,
            [global::ProtoBuf.ProtoEnum(Name = @"MYSQL_GET_OPERATION_ACTIVITY_9033_PROGRESS_RSP", Value = 856143)]
            MYSQL_GET_OPERATION_ACTIVITY_9033_PROGRESS_RSP = 856143,
            /// <summary>
            /// The redis-key codes cover get, save, delete, multi-get and batch save, as five
            /// adjacent pairs from 856144 to 856153.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name = @"MYSQL_GET_DATA_BY_REDIS_KEY_REQ", Value = 856144)]
            MYSQL_GET_DATA_BY_REDIS_KEY_REQ = 856144,
            [global::ProtoBuf.ProtoEnum(Name = @"MYSQL_GET_DATA_BY_REDIS_KEY_RSP", Value = 856145)]
            MYSQL_GET_DATA_BY_REDIS_KEY_RSP = 856145,
            [global::ProtoBuf.ProtoEnum(Name = @"MYSQL_SAVE_DATA_BY_REDIS_KEY_REQ", Value = 856146)]
            MYSQL_SAVE_DATA_BY_REDIS_KEY_REQ = 856146,
            [global::ProtoBuf.ProtoEnum(Name = @"MYSQL_SAVE_DATA_BY_REDIS_KEY_RSP", Value = 856147)]
            MYSQL_SAVE_DATA_BY_REDIS_KEY_RSP = 856147,
            [global::ProtoBuf.ProtoEnum(Name = @"MYSQL_DEL_DATA_BY_REDIS_KEY_REQ", Value = 856148)]
            MYSQL_DEL_DATA_BY_REDIS_KEY_REQ = 856148,
            [global::ProtoBuf.ProtoEnum(Name = @"MYSQL_DEL_DATA_BY_REDIS_KEY_RSP", Value = 856149)]
            MYSQL_DEL_DATA_BY_REDIS_KEY_RSP = 856149,
            [global::ProtoBuf.ProtoEnum(Name = @"MYSQL_MGET_DATA_BY_REDIS_KEY_REQ", Value = 856150)]
            MYSQL_MGET_DATA_BY_REDIS_KEY_REQ = 856150,
            [global::ProtoBuf.ProtoEnum(Name = @"MYSQL_MGET_DATA_BY_REDIS_KEY_RSP", Value = 856151)]
            MYSQL_MGET_DATA_BY_REDIS_KEY_RSP = 856151,
            [global::ProtoBuf.ProtoEnum(Name = @"MYSQL_BATCH_SAVE_DATA_BY_REDIS_KEY_REQ", Value = 856152)]
            MYSQL_BATCH_SAVE_DATA_BY_REDIS_KEY_REQ = 856152,
            [global::ProtoBuf.ProtoEnum(Name = @"MYSQL_BATCH_SAVE_DATA_BY_REDIS_KEY_RSP", Value = 856153)]
            MYSQL_BATCH_SAVE_DATA_BY_REDIS_KEY_RSP = 856153,
            /// <summary>
            /// The EX conf list and EX progress pairs close the enum at 856157.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name = @"MYSQL_GET_OPERATION_ACTIVITY_EX_CONF_LIST_REQ", Value = 856154)]
            MYSQL_GET_OPERATION_ACTIVITY_EX_CONF_LIST_REQ = 856154,
            [global::ProtoBuf.ProtoEnum(Name = @"MYSQL_GET_OPERATION_ACTIVITY_EX_CONF_LIST_RSP", Value = 856155)]
            MYSQL_GET_OPERATION_ACTIVITY_EX_CONF_LIST_RSP = 856155,
            [global::ProtoBuf.ProtoEnum(Name = @"MYSQL_GET_OPERATION_ACTIVITY_EX_9033_PROGRESS_REQ", Value = 856156)]
            MYSQL_GET_OPERATION_ACTIVITY_EX_9033_PROGRESS_REQ = 856156,
            [global::ProtoBuf.ProtoEnum(Name = @"MYSQL_GET_OPERATION_ACTIVITY_EX_9033_PROGRESS_RSP", Value = 856157)]
            MYSQL_GET_OPERATION_ACTIVITY_EX_9033_PROGRESS_RSP = 856157,
        }

        /// <summary>
        /// Five pairs with no gaps, from 1048576 (16 × 65536) to 1048585. Each REQ is even and its
        /// RSP is one higher.
        /// </summary>
        [global::ProtoBuf.ProtoContract(Name = @"PaySvrCmd")]
        public enum PaySvrCmd
        {

            [global::ProtoBuf.ProtoEnum(Name = @"IOS_PAY_REQ", Value = 1048576)]
            IOS_PAY_REQ = 1048576,
            [global::ProtoBuf.ProtoEnum(Name = @"IOS_PAY_RSP", Value = 1048577)]
            IOS_PAY_RSP = 1048577,
            [global::ProtoBuf.ProtoEnum(Name = @"ANDROID_PAY_REQ", Value = 1048578)]
            ANDROID_PAY_REQ = 1048578,
            [global::ProtoBuf.ProtoEnum(Name = @"ANDROID_PAY_RSP", Value = 1048579)]
            ANDROID_PAY_RSP = 1048579,
            [global::ProtoBuf.ProtoEnum(Name = @"HUAWEI_PAY_REQ", Value = 1048580)]
            HUAWEI_PAY_REQ = 1048580,
            [global::ProtoBuf.ProtoEnum(Name = @"HUAWEI_PAY_RSP", Value = 1048581)]
            HUAWEI_PAY_RSP = 1048581,
            /// <summary>
            /// Steam payment uses two pairs, an APPLY pair at 1048582 and a plain pair at 1048584.
            /// The other named platforms have one pair each.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name = @"STEAM_PAY_APPLY_REQ", Value = 1048582)]
            STEAM_PAY_APPLY_REQ = 1048582,
            [global::ProtoBuf.ProtoEnum(Name = @"STEAM_PAY_APPLY_RSP", Value = 1048583)]
            STEAM_PAY_APPLY_RSP = 1048583,
            [global::ProtoBuf.ProtoEnum(Name = @"STEAM_PAY_REQ", Value = 1048584)]
            STEAM_PAY_REQ = 1048584,
            [global::ProtoBuf.ProtoEnum(Name = @"STEAM_PAY_RSP", Value = 1048585)]
            STEAM_PAY_RSP = 1048585,
        }

        /// <summary>
        /// Push codes with no REQ/RSP pairing, valued 12288 to 12319; this is the only enum below
        /// 65536. 12289, 12290 and 12313 have no member, and every other value in that range has
        /// exactly one.
        /// </summary>
        [global::ProtoBuf.ProtoContract(Name = @"ClientNotify")]
        public enum ClientNotify
        {
            /// <summary>
            /// 12288 is 3 × 4096, and the next member is at 12291.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name = @"CLIENT_FIND_MATCH_NOTIFY", Value = 12288)]
            CLIENT_FIND_MATCH_NOTIFY = 12288,
            [global::ProtoBuf.ProtoEnum(Name = @"CLIENT_KICKOFF_NOTIFY", Value = 12291)]
            CLIENT_KICKOFF_NOTIFY = 12291,
            [global::ProtoBuf.ProtoEnum(Name = @"CLIENT_SYNC_USER_DATA", Value = 12292)]
            CLIENT_SYNC_USER_DATA = 12292,
            [global::ProtoBuf.ProtoEnum(Name = @"CLIENT_PUSH_CHAT", Value = 12293)]
            CLIENT_PUSH_CHAT = 12293,
            [global::ProtoBuf.ProtoEnum(Name = @"CLIENT_UPDATE_SOCIAL_INFO_NOTIFY", Value = 12294)]
            CLIENT_UPDATE_SOCIAL_INFO_NOTIFY = 12294,
            [global::ProtoBuf.ProtoEnum(Name = @"CLIENT_INVITE_MATCH_NOTIFY", Value = 12295)]
            CLIENT_INVITE_MATCH_NOTIFY = 12295,
            [global::ProtoBuf.ProtoEnum(Name = @"CLIENT_TEAM_MATCH_JOIN_NOTIFY", Value = 12296)]
            CLIENT_TEAM_MATCH_JOIN_NOTIFY = 12296,
            [global::ProtoBuf.ProtoEnum(Name = @"CLIENT_TEAM_MATCH_LEADER_QUIT_NOTIFY", Value = 12297)]
            CLIENT_TEAM_MATCH_LEADER_QUIT_NOTIFY = 12297,
            /// <summary>
            /// The identifier and Name read BGEIN, so lookups by name must match that spelling. The
            /// value 12298 follows 12297, the leader-quit notify.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name = @"CLIENT_TEAM_MATCH_BGEIN_MATCH_NOTIFY", Value = 12298)]
            CLIENT_TEAM_MATCH_BGEIN_MATCH_NOTIFY = 12298,
            [global::ProtoBuf.ProtoEnum(Name = @"CLIENT_GAME_FINAL_REPORT", Value = 12299)]
            CLIENT_GAME_FINAL_REPORT = 12299,
            [global::ProtoBuf.ProtoEnum(Name = @"CLIENT_PUSH_FRIEND_REJECT_NOTIFY", Value = 12300)]
            CLIENT_PUSH_FRIEND_REJECT_NOTIFY = 12300,
            [global::ProtoBuf.ProtoEnum(Name = @"CLIENT_LUA_PUSH", Value = 12301)]
            CLIENT_LUA_PUSH = 12301,
            [global::ProtoBuf.ProtoEnum(Name = @"CLIENT_PUSH_MATCH_CANCEL_NOTIFY", Value = 12302)]
            CLIENT_PUSH_MATCH_CANCEL_NOTIFY = 12302,
            [global::ProtoBuf.ProtoEnum(Name = @"CLIENT_PUSH_HORSE_LAMP", Value = 12303)]
            CLIENT_PUSH_HORSE_LAMP = 12303,
            [global::ProtoBuf.ProtoEnum(Name = @"CLIENT_PUSH_ADD_LEVEL", Value = 12304)]
            CLIENT_PUSH_ADD_LEVEL = 12304,
            [global::ProtoBuf.ProtoEnum(Name = @"CLIENT_PUSH_MAIL_UPDATE_NOTIFY", Value = 12305)]
            CLIENT_PUSH_MAIL_UPDATE_NOTIFY = 12305,
            [global::ProtoBuf.ProtoEnum(Name = @"CLIENT_PUSH_UPDATE_MYSTERY_BOX_CONF", Value = 12306)]
            CLIENT_PUSH_UPDATE_MYSTERY_BOX_CONF = 12306,
            [global::ProtoBuf.ProtoEnum(Name = @"CLIENT_PUSH_UPDATE_MALL_CONF", Value = 12307)]
            CLIENT_PUSH_UPDATE_MALL_CONF = 12307,
            [global::ProtoBuf.ProtoEnum(Name = @"CLIENT_PUSH_ITEM_GET_NOTIFY", Value = 12308)]
            CLIENT_PUSH_ITEM_GET_NOTIFY = 12308,
            [global::ProtoBuf.ProtoEnum(Name = @"CLIENT_PUSH_RANK_V2_IS_UNDER_MAINTENANCE", Value = 12309)]
            CLIENT_PUSH_RANK_V2_IS_UNDER_MAINTENANCE = 12309,
            [global::ProtoBuf.ProtoEnum(Name = @"CLIENT_PUSH_GET_COMPENSATION", Value = 12310)]
            CLIENT_PUSH_GET_COMPENSATION = 12310,
            [global::ProtoBuf.ProtoEnum(Name = @"CLIENT_PUSH_CASH_BUY_GOODS", Value = 12311)]
            CLIENT_PUSH_CASH_BUY_GOODS = 12311,
            /// <summary>
            /// CLINET and FIUND are part of the exact identifier and Name. 12313, just after this
            /// value, has no member.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name = @"CLINET_PUSH_GROWTH_FIUND", Value = 12312)]
            CLINET_PUSH_GROWTH_FIUND = 12312,
            /// <summary>
            /// This name starts with LUA_ and uses CLINET as given. By value it continues the
            /// sequence at 12314.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name = @"LUA_CLINET_PUSH_UPDATE_OPERATION_ACTIVITY_CONF", Value = 12314)]
            LUA_CLINET_PUSH_UPDATE_OPERATION_ACTIVITY_CONF = 12314,
            [global::ProtoBuf.ProtoEnum(Name = @"CLIENT_PUSH_BATTLE_CARD_LEVEL_NOTIFY", Value = 12315)]
            CLIENT_PUSH_BATTLE_CARD_LEVEL_NOTIFY = 12315,
            [global::ProtoBuf.ProtoEnum(Name = @"CLIENT_PUSH_UPDATE_FLOW_MODE_CONF", Value = 12316)]
            CLIENT_PUSH_UPDATE_FLOW_MODE_CONF = 12316,
            [global::ProtoBuf.ProtoEnum(Name = @"CLIENT_PUSH_UPDATE_FLOW_MODE2_CONF", Value = 12317)]
            CLIENT_PUSH_UPDATE_FLOW_MODE2_CONF = 12317,
            [global::ProtoBuf.ProtoEnum(Name = @"CLIENT_PUSH_GAMEON_TOURNAMENT_INFO", Value = 12318)]
            CLIENT_PUSH_GAMEON_TOURNAMENT_INFO = 12318,
            /// <summary>
            /// The highest push value, 12319. Its non-EX counterpart is
            /// LUA_CLINET_PUSH_UPDATE_OPERATION_ACTIVITY_CONF at 12314.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name = @"LUA_CLINET_PUSH_UPDATE_OPERATION_ACTIVITY_EX_CONF", Value = 12319)]
            LUA_CLINET_PUSH_UPDATE_OPERATION_ACTIVITY_EX_CONF = 12319,
        }

        /// <summary>
        /// Seven pairs with no gaps, starting at 983042, two above 15 × 65536. 983040 and 983041
        /// have no member, the same two-value offset MatchSvrCmd's first run uses.
        /// </summary>
        [global::ProtoBuf.ProtoContract(Name = @"AccountSvrCmd")]
        public enum AccountSvrCmd
        {

            [global::ProtoBuf.ProtoEnum(Name = @"ACCOUNT_CREATE_TOURIST_ACCOUNT_REQ", Value = 983042)]
            ACCOUNT_CREATE_TOURIST_ACCOUNT_REQ = 983042,
            [global::ProtoBuf.ProtoEnum(Name = @"ACCOUNT_CREATE_TOURIST_ACCOUNT_RSP", Value = 983043)]
            ACCOUNT_CREATE_TOURIST_ACCOUNT_RSP = 983043,
            [global::ProtoBuf.ProtoEnum(Name = @"ACCOUNT_GET_UID_BY_ACCOUNT_REQ", Value = 983044)]
            ACCOUNT_GET_UID_BY_ACCOUNT_REQ = 983044,
            [global::ProtoBuf.ProtoEnum(Name = @"ACCOUNT_GET_UID_BY_ACCOUNT_RSP", Value = 983045)]
            ACCOUNT_GET_UID_BY_ACCOUNT_RSP = 983045,
            /// <summary>
            /// GET_UID_BY_ACCOUNT and CREATE_UID_BY_ACCOUNT are separate pairs. They share wording
            /// with MYSQL_GET_UID_BY_ACCOUNT (856100) and MYSQL_INSERT_ACCOUNT_UID (856096) but not
            /// their numbers.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name = @"ACCOUNT_CREATE_UID_BY_ACCOUNT_REQ", Value = 983046)]
            ACCOUNT_CREATE_UID_BY_ACCOUNT_REQ = 983046,
            [global::ProtoBuf.ProtoEnum(Name = @"ACCOUNT_CREATE_UID_BY_ACCOUNT_RSP", Value = 983047)]
            ACCOUNT_CREATE_UID_BY_ACCOUNT_RSP = 983047,
            [global::ProtoBuf.ProtoEnum(Name = @"ACCOUNT_TRANSFER_ACCOUNT_REQ", Value = 983048)]
            ACCOUNT_TRANSFER_ACCOUNT_REQ = 983048,
            [global::ProtoBuf.ProtoEnum(Name = @"ACCOUNT_TRANSFER_ACCOUNT_RSP", Value = 983049)]
            ACCOUNT_TRANSFER_ACCOUNT_RSP = 983049,
            [global::ProtoBuf.ProtoEnum(Name = @"ACCOUNT_COPY_ACCOUNT_REQ", Value = 983050)]
            ACCOUNT_COPY_ACCOUNT_REQ = 983050,
            [global::ProtoBuf.ProtoEnum(Name = @"ACCOUNT_COPY_ACCOUNT_RSP", Value = 983051)]
            ACCOUNT_COPY_ACCOUNT_RSP = 983051,
            [global::ProtoBuf.ProtoEnum(Name = @"ACCOUNT_GET_MY_ACCOUNTS_REQ", Value = 983052)]
            ACCOUNT_GET_MY_ACCOUNTS_REQ = 983052,
            [global::ProtoBuf.ProtoEnum(Name = @"ACCOUNT_GET_MY_ACCOUNTS_RSP", Value = 983053)]
            ACCOUNT_GET_MY_ACCOUNTS_RSP = 983053,
            /// <summary>
            /// The by-other-account form of tourist creation is its own pair at 983054, not a
            /// variant of 983042.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name = @"ACCOUNT_CREATE_TOURIST_ACCOUNT_BY_OTHER_ACCOUNT_REQ", Value = 983054)]
            ACCOUNT_CREATE_TOURIST_ACCOUNT_BY_OTHER_ACCOUNT_REQ = 983054,
            [global::ProtoBuf.ProtoEnum(Name = @"ACCOUNT_CREATE_TOURIST_ACCOUNT_BY_OTHER_ACCOUNT_RSP", Value = 983055)]
            ACCOUNT_CREATE_TOURIST_ACCOUNT_BY_OTHER_ACCOUNT_RSP = 983055,
        }

        /// <summary>
        /// The base value is 720896 = 11 × 65536. The chat and offline-message pairs sit at the
        /// base up to 720905, and the dirty-word and GM command pairs sit 4096 higher, from 724992
        /// to 725001.
        /// </summary>
        [global::ProtoBuf.ProtoContract(Name = @"ChatSvrCmd")]
        public enum ChatSvrCmd
        {

            [global::ProtoBuf.ProtoEnum(Name = @"CHAT_REQ", Value = 720896)]
            CHAT_REQ = 720896,
            [global::ProtoBuf.ProtoEnum(Name = @"CHAT_RSP", Value = 720897)]
            CHAT_RSP = 720897,
            [global::ProtoBuf.ProtoEnum(Name = @"CHAT_GET_OFFLINE_MSG_REQ", Value = 720898)]
            CHAT_GET_OFFLINE_MSG_REQ = 720898,
            [global::ProtoBuf.ProtoEnum(Name = @"CHAT_GET_OFFLINE_MSG_RSP", Value = 720899)]
            CHAT_GET_OFFLINE_MSG_RSP = 720899,
            [global::ProtoBuf.ProtoEnum(Name = @"CHAT_DEL_OFFLINE_MSG_REQ", Value = 720900)]
            CHAT_DEL_OFFLINE_MSG_REQ = 720900,
            [global::ProtoBuf.ProtoEnum(Name = @"CHAT_DEL_OFFLINE_MSG_RSP", Value = 720901)]
            CHAT_DEL_OFFLINE_MSG_RSP = 720901,
            [global::ProtoBuf.ProtoEnum(Name = @"CHAT_GET_TYPEALL_MSG_REQ", Value = 720902)]
            CHAT_GET_TYPEALL_MSG_REQ = 720902,
            [global::ProtoBuf.ProtoEnum(Name = @"CHAT_GET_TYPEALL_MSG_RSP", Value = 720903)]
            CHAT_GET_TYPEALL_MSG_RSP = 720903,
            [global::ProtoBuf.ProtoEnum(Name = @"CHAT_READ_OFFLINE_MSG_REQ", Value = 720904)]
            CHAT_READ_OFFLINE_MSG_REQ = 720904,
            [global::ProtoBuf.ProtoEnum(Name = @"CHAT_READ_OFFLINE_MSG_RSP", Value = 720905)]
            CHAT_READ_OFFLINE_MSG_RSP = 720905,
            /// <summary>
            /// Checking and replacing dirty words are separate pairs, at 724992 and 724994.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name = @"CHAT_CHECK_DIRTY_REQ", Value = 724992)]
            CHAT_CHECK_DIRTY_REQ = 724992,
            [global::ProtoBuf.ProtoEnum(Name = @"CHAT_CHECK_DIRTY_RSP", Value = 724993)]
            CHAT_CHECK_DIRTY_RSP = 724993,
            [global::ProtoBuf.ProtoEnum(Name = @"CHAT_REPLACE_DIRTY_REQ", Value = 724994)]
            CHAT_REPLACE_DIRTY_REQ = 724994,
            [global::ProtoBuf.ProtoEnum(Name = @"CHAT_REPLACE_DIRTY_RSP", Value = 724995)]
            CHAT_REPLACE_DIRTY_RSP = 724995,
            /// <summary>
            /// Three GM command pairs whose wording matches MAIN_GM_ADD_ITEM,
            /// MAIN_GM_ADD_HERO_SKIN_CARD_ALL and MAIN_GM_ADD_RUNE_ALL. Their numbers, 724996 to
            /// 725001, differ from those MainSvrCmd members.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name = @"CHAT_GM_CMD_ITEM_ADD_REQ", Value = 724996)]
            CHAT_GM_CMD_ITEM_ADD_REQ = 724996,
            [global::ProtoBuf.ProtoEnum(Name = @"CHAT_GM_CMD_ITEM_ADD_RSP", Value = 724997)]
            CHAT_GM_CMD_ITEM_ADD_RSP = 724997,
            [global::ProtoBuf.ProtoEnum(Name = @"CHAT_GM_CMD_ADD_HERO_SKIN_CARD_ALL_REQ", Value = 724998)]
            CHAT_GM_CMD_ADD_HERO_SKIN_CARD_ALL_REQ = 724998,
            [global::ProtoBuf.ProtoEnum(Name = @"CHAT_GM_CMD_ADD_HERO_SKIN_CARD_ALL_RSP", Value = 724999)]
            CHAT_GM_CMD_ADD_HERO_SKIN_CARD_ALL_RSP = 724999,
            [global::ProtoBuf.ProtoEnum(Name = @"CHAT_GM_CMD_ADD_RUNE_ALL_REQ", Value = 725000)]
            CHAT_GM_CMD_ADD_RUNE_ALL_REQ = 725000,
            [global::ProtoBuf.ProtoEnum(Name = @"CHAT_GM_CMD_ADD_RUNE_ALL_RSP", Value = 725001)]
            CHAT_GM_CMD_ADD_RUNE_ALL_RSP = 725001,
        }

    }

}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
