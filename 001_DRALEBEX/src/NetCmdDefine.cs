/// <summary>
/// Numeric command identifiers for network traffic, split by channel: E_NetMatchCmd for match
/// commands, E_NetReplayCmd for replay fetching, E_NetZoneCmd for requests, responses and client
/// pushes outside those, and E_UdpFlag for send reliability. Every member is const, so its value is
/// copied into each compiled caller and changing a number means rebuilding all code that uses it.
/// In E_NetMatchCmd a notification is mostly its request plus 10000, while replay and zone
/// responses are their request plus one. Numbers repeat across structs, so a value only has meaning
/// together with the set it came from.
/// </summary>
public struct E_NetMatchCmd
{
    /// <summary>
    /// Input commands take the consecutive values 1 to 11, and as ushort constants they fit a
    /// 16-bit field without a cast.
    /// </summary>
    public const ushort REQ_MOVE = 1;
    public const ushort REQ_STOP = 2;
    public const ushort REQ_ATTACK = 3;
    public const ushort REQ_SYNC = 4;
    public const ushort SEND_SKILL_CTRL = 5;
    public const ushort CHANGE_CARD = 6;
    public const ushort LEVEL_UP = 7;
    public const ushort CHANGE_LOCK_TYPE = 8;
    public const ushort CHANGE_LOCK_TARGET = 9;
    public const ushort REQ_RELOAD = 10;
    public const ushort REQ_ROTATE = 11;
    /// <summary>
    /// Frame recovery and ping use 101 and 102, leaving 12 to 100 unassigned in this struct.
    /// </summary>
    public const ushort GET_LOST_FRAME = 101;
    public const ushort REQ_PING = 102;
    /// <summary>
    /// Request and response ping share 102, and C# rejects duplicate case labels, so a switch can
    /// list only one of them and the direction has to come from context.
    /// </summary>
    public const ushort RSP_PING = 102;
    /// <summary>
    /// Selection request 1023 is answered by 11023, the plus 10000 offset that most notifications
    /// in this struct follow.
    /// </summary>
    public const ushort GAME_SELECT_KING = 1023;
    public const ushort GAME_FINAL_KING = 11023;
    public const ushort GAME_SELECT_HERO_V2 = 1025;
    public const ushort GAME_SELECT_CARD_V2 = 1028;
    public const ushort GAME_NOTIFY_CARD_SELECTED_V2 = 1029;
    /// <summary>
    /// Confirm 1026 and unconfirm 11026 keep the same 10000 offset, though they are declared after
    /// 1028 and 1029, so source order is not numeric order here.
    /// </summary>
    public const ushort GAME_SELECT_HERO_CONFIRM_V2 = 1026;
    public const ushort GAME_SELECT_HERO_UNCONFIRM_V2 = 11026;
    public const ushort GAME_NOTIFY_HERO_SELECTED_V2 = 1027;
    /// <summary>
    /// Load begin 11002 has no 1002 request in this struct; load progress 1003 and finish 1004 lead
    /// to the game begin notification at 11004.
    /// </summary>
    public const ushort GAME_NOTIFY_LOAD_BEGIN = 11002;
    public const ushort GAME_LOAD_SCENE_PROGRASS = 1003;
    public const ushort GAME_LOAD_FINISH = 1004;
    public const ushort GAME_NOTIFY_GAME_BEGIN = 11004;
    public const ushort GAME_END = 1006;
    public const ushort GAME_NOTIFY_GAME_END = 11006;
    public const ushort GAME_END_REPORT = 1010;
    /// <summary>
    /// This is the first uint member in a run of ushort ones: C# narrows only int constants
    /// implicitly, so passing it where a ushort is expected needs an explicit cast, while the
    /// ushort members widen to uint freely.
    /// </summary>
    public const uint GAME_SELECT_RUNE_V3_PAGE = 1024;
    public const ushort GAME_SELECT_RUNE_PAGE = 0;
    public const ushort GAME_NOTIFY_SELECT_RUNE_PAGE = 0;
    /// <summary>
    /// Heartbeat 1000 is the same number as E_NetReplayCmd.RECORD_GET_GAME_INFO_REQ, so only the
    /// struct separates the two.
    /// </summary>
    public const ushort GAME_HEART_BEAT = 1000;
    public const ushort GAME_FORCE_LEAVE = 1008;
    public const ushort GAME_LOG = 2000;
    public const ushort GAME_GET_FRAME = 1102;
    public const ushort GAME_NOTIFY_SYNC_FRAME = 11102;
    /// <summary>
    /// From here on every member is uint; init info keeps the 10000 pairing, 1103 answered by
    /// 11103, as chat does below with 3000 and 13000.
    /// </summary>
    public const uint GAME_GET_INIT_INFO = 1103;
    public const uint GAME_NOTIFY_SYNC_INIT_INFO = 11103;
    public const uint GAME_CHAT = 3000;
    public const uint GAME_NOTIFY_CHAT = 13000;
    /// <summary>
    /// 11004 is also GAME_NOTIFY_GAME_BEGIN, and comparing the two yields true because the ushort
    /// widens to uint, so the value alone cannot separate begin from the all-stats report.
    /// </summary>
    public const uint GAME_ALL_STAT_REPORT = 11004;
    public const uint GAME_CHECK_INFO_REPORT = 1005;
    /// <summary>
    /// Status check pairs by 10000 (1107 with 11107), but the king status pair below is 11109 and
    /// 11110, one apart, with GAME_NOTIFY_UNSYNC taking 11108 between the two schemes.
    /// </summary>
    public const uint GAME_STATUS_CHECK_REQ = 1107;
    public const uint GAME_STATUS_CHECK_RSP = 11107;
    public const uint GAME_STATUS_KING_REQ = 11109;
    public const uint GAME_STATUS_KING_RSP = 11110;
    public const uint GAME_NOTIFY_UNSYNC = 11108;
    public const uint GAME_SELECT_SKIN = 1013;
    public const uint GAME_SURRENDER = 1012;
    /// <summary>
    /// Prepare 1020 and cancel 1030 are answered at 11020 and 11030; timeout 11022 and
    /// GAME_NOTIFY_ALL_PREPARE 11021 have no request of their own here.
    /// </summary>
    public const uint GAME_PREPARE = 1020;
    public const uint GAME_NOTIFY_PREPARE = 11020;
    public const uint GAME_CANCEL_PREPARE = 1030;
    public const uint GAME_NOTIFY_CANCEL_PREPARE = 11030;
    public const uint GAME_NOTIFY_PREPARE_TIMEOUT = 11022;
    public const uint GAME_NOTIFY_ALL_PREPARE = 11021;
    /// <summary>
    /// Error 2001 sits next to log 2000, outside both the 1000s request block and the 11000s
    /// notification block.
    /// </summary>
    public const uint GAME_ERROR = 2001;
}

/// <summary>
/// Each replay response is its request plus one, 1000 with 1001 and 1002 with 1003, and 1000 and
/// 1003 also name different commands in E_NetMatchCmd.
/// </summary>
public struct E_NetReplayCmd
{
    public const uint RECORD_GET_FRAME_REQ = 1002;
    public const uint RECORD_GET_FRAME_RSP = 1003;
    public const uint RECORD_GET_GAME_INFO_REQ = 1000;
    public const uint RECORD_GET_GAME_INFO_RSP = 1001;
}

/// <summary>
/// Every pair here with a non-zero value satisfies RSP = REQ + 1, for example login 131072 and
/// 131073. Requests can be even or odd (131409, 131415), so only the offset reliably links a pair.
/// Members with no partner are client pushes or requests that have no response constant.
/// </summary>
public struct E_NetZoneCmd
{
    /// <summary>
    /// Login, logout and heartbeat fill 131072 to 131077 as three consecutive pairs.
    /// </summary>
    public const uint MAIN_LOGIN_REQ = 131072;
    public const uint MAIN_LOGIN_RSP = 131073;
    public const uint MAIN_LOGOUT_REQ = 131074;
    public const uint MAIN_LOGOUT_RSP = 131075;
    public const uint MAIN_HEARTBEAT_REQ = 131076;
    public const uint MAIN_HEARTBEAT_RSP = 131077;
    public const uint MAIN_SET_CUR_ACTION_REQ = 131222;
    /// <summary>
    /// The GM role pair is the only pair in this struct in the 172032 range.
    /// </summary>
    public const uint MAIN_GM_SET_ROLE_REQ = 172032;
    public const uint MAIN_GM_SET_ROLE_RSP = 172033;
    public const uint MAIN_MATCH_REQ = 131328;
    public const uint MAIN_MATCH_RSP = 131329;
    /// <summary>
    /// Client notifications use the block 12288 to 12319 and have no paired response, so a new push
    /// id must avoid every value already used in that block.
    /// </summary>
    public const uint CLIENT_FIND_MATCH_NOTIFY = 12288;
    public const uint MAIN_CARD_LEVEL_UP_REQ = 131084;
    public const uint MAIN_CARD_LEVEL_UP_RSP = 131085;
    public const uint MAIN_CARD_USE_GROUP_REQ = 131086;
    public const uint MAIN_CARD_USE_GROUP_RSP = 131087;
    public const uint MAIN_CARD_USE_CARD_REQ = 131088;
    public const uint MAIN_CARD_USE_CARD_RSP = 131089;
    public const uint MAIN_HERO_USE_SKIN_REQ = 131092;
    public const uint MAIN_HERO_USE_SKIN_RSP = 131093;
    public const uint MAIN_BUY_REQ = 131090;
    public const uint MAIN_BUY_RSP = 131091;
    public const uint MALL_BUY_REQ = 131124;
    public const uint MALL_BUY_RSP = 131125;
    public const uint MAIN_TOUCH_REQ = 131096;
    public const uint MAIN_TOUCH_RSP = 131097;
    public const uint MAIN_USE_EFFECT_REQ = 131409;
    public const uint MAIN_USE_EFFECT_RSP = 131410;
    public const uint CLIENT_SYNC_USER_DATA = 12292;
    public const uint CLIENT_KICKOFF_NOTIFY = 12291;
    public const uint MAIN_SETTING_REQ = 131094;
    public const uint MAIN_SETTING_RSP = 131095;
    /// <summary>
    /// Chat commands occupy 720896 to 720905; 720900 and 720901 are not assigned in this struct.
    /// </summary>
    public const uint CHAT_REQ = 720896;
    public const uint CHAT_RSP = 720897;
    public const uint CHAT_GET_OFFLINE_MSG_REQ = 720898;
    public const uint CHAT_GET_OFFLINE_MSG_RSP = 720899;
    public const uint CHAT_READ_OFFLINE_MSG_REQ = 720904;
    public const uint CHAT_READ_OFFLINE_MSG_RSP = 720905;
    public const uint CHAT_GET_TYPEALL_MSG_REQ = 720902;
    public const uint CHAT_GET_TYPEALL_MSG_RSP = 720903;
    public const uint CLIENT_PUSH_CHAT = 12293;
    /// <summary>
    /// Social pairs begin at 786432 with GET_SOCIAL_INFO, declared after ADD_FRIEND at 786434, so
    /// pairs stay adjacent in value but not in source order.
    /// </summary>
    public const uint ADD_FRIEND_REQ = 786434;
    public const uint ADD_FRIEND_RSP = 786435;
    public const uint GET_SOCIAL_INFO_REQ = 786432;
    public const uint GET_SOCIAL_INFO_RSP = 786433;
    public const uint CONFIRM_FRIEND_REQ = 786436;
    public const uint CONFIRM_FRIEND_RSP = 786437;
    public const uint SHIELD_USER_REQ = 786438;
    public const uint SHIELD_USER_RSP = 786439;
    public const uint SEARCH_ROLE_REQ = 786440;
    public const uint SEARCH_ROLE_RSP = 786441;
    public const uint CLIENT_PUSH_FRIEND_REJECT_NOTIFY = 12300;
    public const uint INFO_ROLE_ICON_INFO_MGET_REQ = 655360;
    public const uint INFO_ROLE_ICON_INFO_MGET_RSP = 655361;
    public const uint CLIENT_UPDATE_SOCIAL_INFO_NOTIFY = 12294;
    public const uint CLIENT_INVITE_MATCH_NOTIFY = 12295;
    public const uint CLIENT_TEAM_MATCH_JOIN_NOTIFY = 12296;
    public const uint CLIENT_TEAM_MATCH_BGEIN_MATCH_NOTIFY = 12298;
    public const uint CLIENT_PUSH_GET_COMPENSATION = 12310;
    public const uint TEAM_MATCH_INVITE_REQ = 131334;
    public const uint TEAM_MATCH_INVITE_RSP = 131335;
    public const uint TEAM_MATCH_KICKOUT_REQ = 131336;
    public const uint TEAM_MATCH_KICKOUT_RSP = 131337;
    public const uint TEAM_MATCH_ACCEPT_INVITE_REQ = 131338;
    public const uint TEAM_MATCH_ACCEPT_INVITE_RSP = 131339;
    public const uint TEAM_MATCH_CANCEL_REQ = 131340;
    public const uint TEAM_MATCH_CANCEL_RSP = 131341;
    public const uint TEAM_MATCH_QUIT_REQ = 131342;
    public const uint TEAM_MATCH_QUIT_RSP = 131343;
    public const uint TEAM_MATCH_RESET_REQ = 131344;
    public const uint TEAM_MATCH_RESET_RSP = 131345;
    /// <summary>
    /// Mail pairs fill 196608 to 196615 without gaps, with their update push at 12305 in the client
    /// block.
    /// </summary>
    public const uint READ_MAIL_REQ = 196608;
    public const uint READ_MAIL_RSP = 196609;
    public const uint GET_GAMEON_LIST_REQ = 131448;
    public const uint GET_GAMEON_LIST_RSP = 131449;
    public const uint BIND_TWITCH_REQ = 131446;
    public const uint BIND_TWITCH_RSP = 131447;
    public const uint JOIN_TOURNAMENT_REQ = 131444;
    public const uint JOIN_TOURNAMENT_RSP = 131445;
    public const uint GET_MAIL_ATTACH_REQ = 196610;
    public const uint GET_MAIL_ATTACH_RSP = 196611;
    public const uint DEL_MAIL_REQ = 196612;
    public const uint DEL_MAIL_RSP = 196613;
    public const uint MAIL_GET_MAIL_LIST_REQ = 196614;
    public const uint MAIL_GET_MAIL_LIST_RSP = 196615;
    public const uint CLIENT_PUSH_MAIL_UPDATE_NOTIFY = 12305;
    public const uint CLIENT_GAME_FINAL_REPORT = 12299;
    public const uint CLIENT_TEAM_MATCH_LEADER_QUIT_NOTIFY = 12297;
    /// <summary>
    /// 131364 has no response constant, and 131365 stays unassigned between it and the name
    /// duplication pair at 131366 and 131367.
    /// </summary>
    public const uint SET_INVISIBLE_BY_SEARCH_REQ = 131364;
    public const uint INVENTORY_SALE_REQ = 131122;
    public const uint INVENTORY_SALE_RSP = 131123;
    public const uint INVENTORY_USE_REQ = 131120;
    public const uint INVENTORY_USE_RSP = 131121;
    public const uint GAME_LOG_REPORT_REQ = 131104;
    public const uint GAME_LOG_REPORT_RSP = 131105;
    public const uint SET_NOVICE_GUIDE_REQ = 131130;
    public const uint SET_NOVICE_GUIDE_RSP = 131131;
    public const uint REDEEM_NOVICE_GUIDE_REWARD_REQ = 131132;
    public const uint REDEEM_NOVICE_GUIDE_REWARD_RSP = 131133;
    public const uint SET_NAME_REQ = 131362;
    public const uint SET_NAME_RSP = 131363;
    public const uint QUERY_NAME_DUPLICATION_REQ = 131366;
    public const uint QUERY_NAME_DUPLICATION_RSP = 131367;
    public const uint MISSION_REDEEM_REWARD_REQ = 131126;
    public const uint MISSION_REDEEM_REWARD_RSP = 131127;
    public const uint MAIN_DAILY_MISSION_REDEEM_REWARD_REQ = 131428;
    public const uint MAIN_DAILY_MISSION_REDEEM_REWARD_RSP = 131429;
    public const uint MAIN_DAILY_MISSION_REFRESH_REQ = 131430;
    public const uint MAIN_DAILY_MISSION_REFRESH_RSP = 131431;
    public const uint MISSION_REDEEM_ACTIVITY_REWARD_REQ = 131128;
    public const uint MISSION_REDEEM_ACTIVITY_REWARD_RSP = 131129;
    public const uint CLIENT_PUSH_MATCH_CANCEL_NOTIFY = 12302;
    public const uint PAY_REDEEM_FIRST_PAY_REWARD_REQ = 131168;
    public const uint PAY_REDEEM_FIRST_PAY_REWARD_RSP = 131169;
    public const uint PAY_DEBUG_REQ = 131170;
    public const uint PAY_DEBUG_RSP = 131171;
    public const uint OPEN_TREASURE_CHEST_REQ = 131172;
    public const uint OPEN_TREASURE_CHEST_RSP = 131173;
    /// <summary>
    /// LUA_REQ 131584 and LUA_RSP 131585 stand apart from the other 131xxx pairs, while LUA_NOTIFY
    /// takes 12301 in the client push block.
    /// </summary>
    public const uint LUA_REQ = 131584;
    public const uint LUA_RSP = 131585;
    public const uint LUA_NOTIFY = 12301;
    public const uint RUNE_BUY_REQ = 0;
    public const uint RUNE_BUY_RSP = 0;
    public const uint RUNE_MOUNT_REQ = 0;
    public const uint RUNE_MOUNT_RSP = 0;
    public const uint RUNE_PAGE_BUY_REQ = 0;
    public const uint RUNE_PAGE_BUY_RSP = 0;
    public const uint RUNE_PAGE_SELECT_REQ = 0;
    public const uint RUNE_PAGE_SELECT_RSP = 0;
    public const uint RUNE_PAGE_SET_NAME_REQ = 0;
    public const uint RUNE_PAGE_SET_NAME_RSP = 0;
    public const uint RUNE_SELL_REQ = 0;
    public const uint RUNE_SELL_RSP = 0;
    public const uint RUNE_SLOT_BUY_REQ = 0;
    public const uint RUNE_SLOT_BUY_RSP = 0;
    public const uint RUNE_UNMOUNT_REQ = 0;
    public const uint RUNE_UNMOUNT_RSP = 0;
    public const uint RUNE_UNMOUNT_ALL_REQ = 0;
    public const uint RUNE_UNMOUNT_ALL_RSP = 0;
    /// <summary>
    /// Payment pairs use 1048576 to 1048585; 1048580 and 1048581 are unassigned here, and the Steam
    /// apply pair at 1048582 is declared after the Steam pay pair at 1048584.
    /// </summary>
    public const uint IOS_PAY_REQ = 1048576;
    public const uint IOS_PAY_RSP = 1048577;
    public const uint ANDROID_PAY_REQ = 1048578;
    public const uint ANDROID_PAY_RSP = 1048579;
    public const uint STEAM_PAY_REQ = 1048584;
    public const uint STEAM_PAY_RSP = 1048585;
    public const uint STEAM_PAY_APPLY_REQ = 1048582;
    public const uint STEAM_PAY_APPLY_RSP = 1048583;
    public const uint GET_RANK_INFO_REQ = 131346;
    public const uint GET_RANK_INFO_RSP = 131347;
    public const uint MAIN_REDEEM_RANK_SETTLEMENTS_REQ = 131214;
    public const uint MAIN_REDEEM_RANK_SETTLEMENTS_RSP = 131215;
    public const uint MAIN_REDEEM_RANK_WEEK_REWARDS_REQ = 131220;
    public const uint MAIN_REDEEM_RANK_WEEK_REWARDS_RSP = 131221;
    /// <summary>
    /// Match service commands are three consecutive pairs from 393218 to 393223, two of them
    /// declared further down.
    /// </summary>
    public const uint MATCH_CHECK_MATCHING_REQ = 393218;
    public const uint MATCH_CHECK_MATCHING_RSP = 393219;
    public const uint INAPP_FEEDBACK_REQ = 131184;
    public const uint INAPP_FEEDBACK_RSP = 131185;
    /// <summary>
    /// Account service pairs lie in 983042 to 983055, apart from GET_MY_ACCOUNTS_REQ 131386 in the
    /// 131xxx range; the two my-accounts pairs have different numbers and are not interchangeable.
    /// </summary>
    public const uint ACCOUNT_CREATE_TOURIST_ACCOUNT_REQ = 983042;
    public const uint ACCOUNT_CREATE_TOURIST_ACCOUNT_RSP = 983043;
    public const uint GET_MY_ACCOUNTS_REQ = 131386;
    public const uint GET_MY_ACCOUNTS_RSP = 131387;
    public const uint ACCOUNT_GET_UID_BY_ACCOUNT_REQ = 983044;
    public const uint ACCOUNT_GET_UID_BY_ACCOUNT_RSP = 983045;
    public const uint ACCOUNT_COPY_ACCOUNT_REQ = 983050;
    public const uint ACCOUNT_COPY_ACCOUNT_RSP = 983051;
    public const uint ACCOUNT_CREATE_UID_BY_ACCOUNT_REQ = 983046;
    public const uint ACCOUNT_CREATE_UID_BY_ACCOUNT_RSP = 983047;
    public const uint ACCOUNT_GET_MY_ACCOUNTS_REQ = 983052;
    public const uint ACCOUNT_GET_MY_ACCOUNTS_RSP = 983053;
    public const uint ACCOUNT_CREATE_TOURIST_ACCOUNT_BY_OTHER_ACCOUNT_REQ = 983054;
    public const uint ACCOUNT_CREATE_TOURIST_ACCOUNT_BY_OTHER_ACCOUNT_RSP = 983055;
    public const uint CLIENT_PUSH_ADD_LEVEL = 12304;
    public const uint CLIENT_PUSH_HORSE_LAMP = 12303;
    public const uint MATCH_GAME_GET_PING_SVR_REQ = 393220;
    public const uint MATCH_GAME_GET_PING_SVR_RSP = 393221;
    public const uint MAIN_CLIENT_GET_TIPS_URL_LIST_REQ = 131384;
    public const uint MAIN_CLIENT_GET_TIPS_URL_LIST_RSP = 131385;
    public const uint SET_IMAGE_REQ = 131380;
    public const uint SET_IMAGE_RSP = 131381;
    public const uint MAIN_GET_USER_INFO_REQ = 131078;
    public const uint MAIN_GET_USER_INFO_RSP = 131079;
    public const uint GET_GAME_RECORD_BY_UNIVERSAL_ID_REQ = 131188;
    public const uint GET_GAME_RECORD_BY_UNIVERSAL_ID_RSP = 131189;
    public const uint GET_MALL_CONF_LIST_REQ = 131388;
    public const uint GET_MALL_CONF_LIST_RSP = 131389;
    public const uint MYSTERYBOX_REMOVE_ITEM_REQ = 131200;
    public const uint MYSTERYBOX_REMOVE_ITEM_RSP = 131201;
    public const uint MYSTERYBOX_LUCKY_DRAW_REQ = 131202;
    public const uint MYSTERYBOX_LUCKY_DRAW_RSP = 131203;
    public const uint MYSTERYBOX_LUCKY_BUY_REQ = 131204;
    public const uint MYSTERYBOX_LUCKY_BUY_RSP = 131205;
    public const uint MYSTERYBOX_GET_CONF_REQ = 131206;
    public const uint MYSTERYBOX_GET_CONF_RSP = 131207;
    public const uint CLIENT_PUSH_ITEM_GET_NOTIFY = 12308;
    public const uint DRAW_FREE_HERO_REQ = 131208;
    public const uint DRAW_FREE_HERO_RSP = 131209;
    public const uint RUNE2_LEVEL_UP_REQ = 131154;
    public const uint RUNE2_LEVEL_UP_RSP = 131155;
    public const uint RUNE_V3_LEVEL_UP_REQ = 131156;
    public const uint RUNE_V3_LEVEL_UP_RSP = 131157;
    public const uint RUNE_V3_REFRESH_SUPRER_RUNE_REQ = 131158;
    public const uint RUNE_V3_REFRESH_SUPRER_RUNE_RSP = 131159;
    public const uint RUNE_V3_USE_OR_DISCARD_NEW_SUPER_RUNE_REQ = 131160;
    public const uint RUNE_V3_USE_OR_DISCARD_NEW_SUPER_RUNE_RSP = 131161;
    public const uint RUNE_V3_BUY_PAGE_REQ = 131162;
    public const uint RUNE_V3_BUY_PAGE_RSP = 131163;
    public const uint MAIN_RESET_MALL_PURCHASE_QUOTA_REQ = 131390;
    public const uint MAIN_RESET_MALL_PURCHASE_QUOTA_RSP = 131391;
    public const uint CLIENT_PUSH_CASH_BUY_GOODS = 12311;
    public const uint MAIN_DRAW_LUCKY_WHEEL_REQ = 131392;
    public const uint MAIN_DRAW_LUCKY_WHEEL_RSP = 131393;
    public const uint CLIENT_PUSH_UPDATE_MALL_CONF = 12307;
    public const uint CLIENT_PUSH_UPDATE_MYSTERY_BOX_CONF = 12306;
    public const uint MAIN_DRAW_RAFFLE_ITEM_REQ = 131212;
    public const uint MAIN_DRAW_RAFFLE_ITEM_RSP = 131213;
    /// <summary>
    /// 131106 has no response constant and directly follows GAME_LOG_REPORT_RSP 131105.
    /// </summary>
    public const uint CLIENT_CRITICAL_LOG = 131106;
    public const uint MAIN_BUY_BATTLE_CARD_LEVEL_REQ = 131415;
    public const uint MAIN_BUY_BATTLE_CARD_LEVEL_RSP = 131416;
    public const uint MAIN_GET_BATTLE_CARD_REWARDS_REQ = 131413;
    public const uint MAIN_GET_BATTLE_CARD_REWARDS_RSP = 131414;
    public const uint CLIENT_PUSH_BATTLE_CARD_LEVEL_NOTIFY = 12315;
    public const uint MAIN_BATTLE_CARD_DISCOUNT_PURCHASE_REQ = 131432;
    public const uint MAIN_BATTLE_CARD_DISCOUNT_PURCHASE_RSP = 131433;
    public const uint MATCH_GET_GROUP_INFO_REQ = 393222;
    public const uint MATCH_GET_GROUP_INFO_RSP = 393223;
    public const uint MAIN_SET_USER_ZONE_REQ = 131411;
    public const uint MAIN_SET_USER_ZONE_RSP = 131412;
    /// <summary>
    /// An odd request, 131417, with response 131418 shows again that parity does not mark
    /// direction, only the one-value offset does.
    /// </summary>
    public const uint CLIENT_REPORT_GAME_NOT_CONFIRM_JOIN_REQ = 131417;
    public const uint CLIENT_REPORT_GAME_NOT_CONFIRM_JOIN_RSP = 131418;
    public const uint MYSTERY_MALL_BUY_REQ = 131218;
    public const uint MYSTERY_MALL_BUY_RSP = 131219;
    public const uint MYSTERY_MALL_REFRESH_REQ = 131216;
    public const uint MYSTERY_MALL_REFRESH_RSP = 131217;
    public const uint MAIN_GET_FLOW_MODE_CONF_LIST_REQ = 131424;
    public const uint MAIN_GET_FLOW_MODE_CONF_LIST_RSP = 131425;
    public const uint CLIENT_PUSH_UPDATE_FLOW_MODE_CONF = 12316;
    public const uint MAIN_GET_FLOW_MODE2_CONF_LIST_REQ = 131434;
    public const uint MAIN_GET_FLOW_MODE2_CONF_LIST_RSP = 131435;
    public const uint CLIENT_PUSH_UPDATE_FLOW_MODE2_CONF = 12317;
    /// <summary>
    /// Both Lua pushes fall in the 12288 to 12319 client push block, at 12314 and 12319.
    /// </summary>
    public const uint LUA_CLINET_PUSH_UPDATE_OPERATION_ACTIVITY_CONF = 12314;
    public const uint LUA_CLINET_PUSH_UPDATE_OPERATION_ACTIVITY_EX_CONF = 12319;
}

/// <summary>
/// This is a static class, not a struct like the command sets, so it cannot be instantiated;
/// RELIABLE is 1 and UNRELIABLE is 0, so an int field left at its default reads as UNRELIABLE.
/// </summary>
public static class E_UdpFlag
{
    public const int RELIABLE = 1;
    public const int UNRELIABLE = 0;
}
