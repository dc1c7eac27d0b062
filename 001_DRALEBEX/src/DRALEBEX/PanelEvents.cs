/*
 * Collects string event keys as constants, grouped by the existing comments into login, matching,
 * battle, main-scene, shop, chat, mail, rune and other sections, plus one shared Notifier
 * instance. The class holds no logic: each key is only text, and two parts of the program name the
 * same event only when their strings are exactly equal. A few constants carry a value that differs
 * from their field name, and several similar-looking keys hold different strings, so code should
 * reference the constant rather than retype the text. Because C# copies const values into every
 * compiled caller, a changed value takes effect only where callers are rebuilt.
 */
namespace DRALEBEX
{
    /// <summary>
    /// Although not declared static, the class has no instance members; every key and the notifier
    /// are reached through the type name.
    /// </summary>
    public class PanelEvents
    {
        //--panle info

        //--login panel
        public const string PANEL_OPEN_ACCOUNT_VIEW = "PANEL_OPEN_LOGIN"; //--open AccountView;
        /// <summary>
        /// The constant just above carries the value PANEL_OPEN_LOGIN, while this one carries
        /// PANEL_OPEN_LOGIN_VIEW, so the two name separate events despite their similar text.
        /// </summary>
        public const string PANEL_OPEN_LOGIN_VIEW = "PANEL_OPEN_LOGIN_VIEW"; //--open LoginView;
        /// <summary>
        /// Separate from PANEL_SERVERS_OPEN and OPEN_SELECT_MATCH_SERVER_VIEW further down; each of
        /// the three is its own string.
        /// </summary>
        public const string PANEL_OPEN_SERVERS_VIEW = "PANEL_OPEN_SERVERS_VIEW"; //--open SelectServerView;


        /// <summary>
        /// Its value matches the field name, as with most keys here; the exceptions are noted where
        /// they occur.
        /// </summary>
        public const string PANEL_OPEN_MODEL_MATCH = "PANEL_OPEN_MODEL_MATCH"; //--open modelmatchnotice pnael;

        public const string PANEL_OPEN_READY_ENTER_GAME = "PANEL_OPEN_READY_ENTER_GAME"; //open ReadyEnterGameView

        /// <summary>
        /// The REDAY spelling is part of both the field and the value, so only code using this
        /// constant, or this exact text, matches it.
        /// </summary>
        public const string PANEL_REDAY_ENTER_GAME_ALL_PREPARED = "PANEL_REDAY_ENTER_GAME_ALL_PREPARED";

        /// <summary>
        /// Hero selection has three unrelated keys: this one, the jump key just below and
        /// PANEL_SELECT_HERO further down; raising one never reaches listeners of another.
        /// </summary>
        public const string PANLE_OPEN_SELECT_HERO = "PANLE_OPEN_SELECT_HERO";

        public const string PANEL_JUMP_TO_HERO_VIEW = "PANEL_JUMP_TO_HERO_VIEW"; //----for hero select view

        public const string PANEL_OPEN_PROGRESS = "PANEL_OPEN_PROGRESS"; //--for progress view in mainmenu;
        /// <summary>
        /// Field and value differ: this constant holds PANEL_CLOSE_PROGRESS.
        /// </summary>
        public const string PANEL_DETORY_PROGRESS_VIEW = "PANEL_CLOSE_PROGRESS"; //--for close progress panel in battle;

        public const string PANEL_OPEN_SKILL_BTNS = "PANEL_OPEN_SKILL_BTNS";

        public const string PANEL_SKILL_DESC_PANEL_IN_BATTLE = "PANEL_SKILL_DESC_PANEL_IN_BATTLE";

        public const string PANEL_OPEN_MOVE = "PANEL_OPEN_MOVE";

        public const string PANEL_OPEN_BATTLE_MAINMENU = "PANEL_OPEN_BATTLE_MAINMENU";

        public const string ON_BATTLEOVERLOAD_END = "ON_BATTLEOVERLOAD_END";

        public const string PANEL_OPEN_BATTLE_SCENE_TOP = "PANEL_OPEN_BATTLE_SCENE_TOP";

        public const string PANEL_OPEN_BATTLE_RESULT = "PANEL_OPEN_BATTLE_RESULT";

        /// <summary>
        /// Every value in this class shares one key space, so a new constant needs a string no
        /// other constant uses, or the two would name the same event.
        /// </summary>
        public const string MAIN_MATCH_RSP = "MAIN_MATCH_RSP"; //----for match statu

        public const string CLIENT_MATCH_NOTIFY = "CLIENT_MATCH_NOTIFY";

        public const string PANEL_TRIAL_HERO_SHOW = "PANEL_TRIAL_HERO_SHOW";

        /// <summary>
        /// The value adds an ENEMY prefix that the field name lacks.
        /// </summary>
        public const string SELECT_HERO_OVER = "ENEMY_SELECT_HERO_OVER"; //-----for enemy select view

        public const string GAME_LOAD_BATTLE_SCENE_PROCESS = "GAME_LOAD_BATTLE_SCENE_PROCESS"; //---for load battle scene progress

        //---main scene;
        public const string PANEL_MAIN_OPEN = "PANEL_MAIN_OPEN"; //---for main view

        //main view closed;
        public const string PANEL_MAIN_VIEW_CLOSE = "PANEL_MAIN_VIEW_CLOSE";

        //---mainscene's daily attendance view close;
        public const string PANEL_DAILY_ATTENDANCE_VIEW_CLOSE = "PANEL_DAILY_ATTENDANCE_VIEW_CLOSE";

        //---recharge view;
        public const string PANEL_RECHARGE_OPEN = "PANEL_RECHARGE_OPEN"; //--shop view;

        /// <summary>
        /// The existing shop-view notes repeat across the four recharge keys, yet each of the four
        /// holds a different string.
        /// </summary>
        public const string PANEL_FIRST_RECHARGE_OPEN = "PANEL_FIRST_RECHARGE_OPEN"; //--shop view;

        public const string PANEL_FIRST_RECHARGE_CLOSE = "PANEL_FIRST_RECHARGE_CLOSE"; //--close shop view;

        public const string PANEL_RECHARGE_VIEW_CLOSE = "PANEL_RECHARGE_VIEW_CLOSE"; //-- close shop view;

        //--diamond box;
        public const string PANEL_TREASURE_BOX_VIEW_OPEN = "PANEL_TREASURE_BOX_VIEW_OPEN";

        public const string PANEL_TREASURE_BOX_VIEW_CLOSE = "PANEL_TREASURE_BOX_VIEW_CLOSE";

        /// <summary>
        /// Show and close for the buy button are two separate keys, not one key with a flag.
        /// </summary>
        public const string PANEL_SHOW_TREASURE_BOX_BUY_BTN = "PANEL_SHOW_TREASURE_BOX_BUY_BTN";

        public const string PANEL_CLOSE_TREASURE_BOX_BUY_BTN = "PANEL_CLOSE_TREASURE_BOX_BUY_BTN";

        //---hero view
        public const string PANEL_HERO_OPEN = "PANEL_HERO_OPEN";

        //-----new store view;
        public const string PANEL_STORE_OPEN = "PANEL_STORE_OPEN";

        /// <summary>
        /// PANEL_RUNE_OPRN and the later PANEL_RUNE_OPEN and PANEL_NEWRUNE_OPEN are three distinct
        /// strings, so a listener on one hears none of the others.
        /// </summary>
        public const string PANEL_RUNE_OPRN = "PANEL_RUNE_OPRN";

        public const string PANEL_HEROREWARD_OPEN = "PANEL_HEROREWARD_OPEN";

        //--item view;
        public const string PANEL_BUY_ITEM_OPEN = "PANEL_BUY_ITEM_OPEN";

        /// <summary>
        /// The item keys from here down to PANEL_BUY_SKIN_OPEN each hold their own field name as
        /// value.
        /// </summary>
        public const string PANEL_GETITEM_OPEN = "PANEL_GETITEM_OPEN";

        public const string PANEL_USEITEM_OPEN = "PANEL_USEITEM_OPEN";

        public const string PANEL_LUCKY_BOX_OPEN = "PANEL_LUCKY_BOX_OPEN";

        public const string PANEL_MYSTER_BOX_OPEN = "PANEL_MYSTER_BOX_OPEN";

        public const string PANEL_TREASURE_CHEST_OPEN = "PANEL_TREASURE_CHEST_OPEN";

        public const string PANEL_HERO_DETAILINFO_OPEN = "PANEL_HERO_DETAILINFO_OPEN";

        public const string PANEL_BUY_HERO_OPEN = "PANEL_BUY_HERO_OPEN";

        public const string PANEL_BUY_SKIN_OPEN = "PANEL_BUY_SKIN_OPEN";

        //---game settting open;
        public const string PANEL_GAME_SETTING_OPEN = "PANEL_GAME_SETTING_OPEN";

        public const string PANEL_GAME_BATTLE_OPEN = "PANEL_GAME_BATTLE_OPEN";

        //---for entity event;
        public const string ENTITY_PLAYER_DEAD = "ENTITY_PLAYER_DEAD";

        /// <summary>
        /// Death and revive are separate keys, and the pawn death key below is separate from the
        /// player one.
        /// </summary>
        public const string ENTITY_PLAYER_REVIVE = "ENTITY_PLAYER_REVIVE";

        public const string ENTITY_PAWNT_DEAD = "ENTITY_PAWNT_DEAD";

        public const string GAME_SCORE_CHANGED = "GAME_SCORE_CHANGED";

        //--card;

        public const string MAIN_CARD_LEVEL_UP_RSP = "MAIN_CARD_LEVEL_UP_RSP";

        public const string MAIN_CARD_USE_GROUP_RSP = "MAIN_CARD_USE_GROUP_RSP";

        public const string MAIN_CARD_USE_CARD_RSP = "MAIN_CARD_USE_CARD_RSP";

        public const string LOAD_GAME_RESOURCE_OVER = "LOAD_GAME_RESOURCE_OVER";

        /// <summary>
        /// Active and disable are two separate ULTIMAT_SKILL keys.
        /// </summary>
        public const string ULTIMAT_SKILL_ACTIVE = "ULTIMAT_SKILL_ACTIVE";

        public const string ULTIMAT_SKILL_DISABLE = "ULTIMAT_SKILL_DISABLE";

        public const string POWER_SKILL_NOT_ENOUGH = "POWER_SKILL_NOT_ENOUGH";

        /// <summary>
        /// Field and value differ: this holds CLICK_HERO_HEAD_IN_CHAT_PANEL.
        /// </summary>
        public const string UPDATE_CHAT_OPERATOR_PANEL = "CLICK_HERO_HEAD_IN_CHAT_PANEL";

        /// <summary>
        /// The value is SHOW_RED_POINTER, without the CHAT part of the field name.
        /// </summary>
        public const string SHOW_CHAT_RED_POINTER = "SHOW_RED_POINTER";

        public const string PANEL_OPEN_NEW_MODE_NOTIFIER = "PANEL_OPEN_NEW_MODE_NOTIFIER";

        //---for mail
        public const string READ_MAIL_NOTE = "READ_MAIL_NOTE";

        //--player info;
        public const string PANEL_OPEN_LEVEL_UP_NOTE = "PANEL_OPEN_LEVEL_UP_NOTE";

        public const string PANEL_OPEN_PLAYERINFO = "PANEL_OPEN_PLAYERINFO";

        public const string PANEL_OPEN_CHANGEHEAD = "PANEL_OPEN_CHANGEHEAD";

        public const string PANEL_OPEN_OPERATION_VIEW = "PANEL_OPEN_OPERATION_VIEW";

        public const string LOAD_OPERATION_TEXTURE_SUCCESS = "LOAD_OPERATION_TEXTURE_SUCCESS";

        public const string LOAD_STORE_TEXTURE_SUCCESS = "LOAD_STORE_TEXTURE_SUCCESS";

        public const string PANEL_OPEN_MINIMAP = "PANEL_OPEN_MINIMAP";

        //---wating;
        public const string PANEL_CLOSE_WAITING = "PANEL_CLOSE_WAITING";

        //--main scene's log wind
        public const string GAME_OPEN_LOG_WIND = "GAME_OPEN_LOG_WIND";
        /// <summary>
        /// With the open key above, close, previous page, next page and clear each get their own
        /// key.
        /// </summary>
        public const string GAME_CLOSE_LOG_WIND = "GAME_CLOSE_LOG_WIND";
        public const string GAME_PRE_LOG_PAGE = "GAME_PRE_LOG_PAGE";
        public const string GAME_NEXT_LOG_PAGE = "GAME_NEXT_LOG_PAGE";
        public const string GAME_CLEAR_LOG = "GAME_CLEAR_LOG";

        //--system setting
        public const string PANEL_OPEN_SYSTEM_SETTING = "PANEL_OPEN_SYSTEM_SETTING";

        public const string UPDATE_SYSTEM_SETTING = "UPDATE_SYSTEM_SETTING";

        public const string RESET_MULTISTAGE_DATA = "RESET_MULTISTAGE_DATA";

        public const string PANEL_BIG_MAP_OPEN = "PANEL_BIG_MAP_OPEN";

        /// <summary>
        /// Show and hide of the cancel button are separate keys rather than one toggle.
        /// </summary>
        public const string BTN_CANCEL_SKILL_SHOW = "BTN_CANCEL_SKILL_SHOW";

        public const string BTN_CANCEL_SKILL_HIDE = "BTN_CANCEL_SKILL_HIDE";

        public const string PANEL_BATTLE_RESULT_RANK_OPEN = "PANEL_BATTLE_RESULT_RANK_OPEN";

        //--chat
        public const string PANEL_OPEN_MAIN_CHAT = "PANEL_OPEN_MAIN_CHAT";

        /// <summary>
        /// These chat keys are unrelated to the in-fight chat keys below; each has its own string.
        /// </summary>
        public const string PANEL_OPEN_SPEAKER_PANEL = "PANEL_OPEN_SPEAKER_PANEL";

        public const string PANEL_SHOW_MENU_CHAT = "PANEL_SHOW_MENU_CHAT";

        public const string GET_CHAT_MESSAGE = "GET_CHAT_MESSAGE";

        public const string UPDATE_CHAT_FRIENDS_LIST = "UPDATE_CHAT_FRIENDS_LIST";

        //--in fight show chat_set;
        public const string PANEL_SHOW_IN_FIGHT_CHAT_SET = "PANEL_SHOW_IN_FIGHT_CHAT_SET";

        /// <summary>
        /// PANEL_SHOW_IN_FIGHT_CHAT_SET and PANEL_SHOW_IN_FIGHT_CHAT differ only by the _SET suffix
        /// yet are separate events.
        /// </summary>
        public const string PANEL_SHOW_IN_FIGHT_CHAT = "PANEL_SHOW_IN_FIGHT_CHAT";

        public const string SHOW_PLAYER_TALK_IN_FIGHT_ON_MID = "SHOW_PLAYER_TALK_IN_FIGHT_ON_MID";

        //---for open minimap's show a note
        public const string SHOW_MSG_NOTIFY_IN_MINI_MAP = "SHOW_MSG_NOTIFY_IN_MINI_MAP";

        /// <summary>
        /// ON_HEAD and the earlier ON_MID talk keys are separate strings.
        /// </summary>
        public const string SHOW_PLAYER_TALK_IN_FIGHT_ON_HEAD = "SHOW_PLAYER_TALK_IN_FIGHT_ON_HEAD";

        public const string PANEL_SELECT_HERO_SHOW_CHAT_MSG = "PANEL_SELECT_HERO_SHOW_CHAT_MSG";

        //---for multistage ui
        public const string ADD_MULTISTAGEUI = "ADD_MULTISTAGEUI";

        //---card use interface open
        public const string PANEL_CARD_USE_OPEN = "PANEL_CARD_USE_OPEN";

        //---card and hero view interface open
        public const string PANEL_HERO_CARDS_OPEN = "PANEL_HERO_CARDS_OPEN";

        public const string PANEL_FRIENDS_OPEN = "PANEL_FRIENDS_OPEN"; //---friends view open

        //----show battle right btngroup mask
        public const string SHOW_BATTLE_RIGHT_BTNGROUNP_MASK = "SHOW_BATTLE_RIGHT_BTNGROUNP_MASK";

        /// <summary>
        /// GROUNP appears in both field and value, matching the mask key above.
        /// </summary>
        public const string PANEL_CREATE_GROUNP_OPEN = "PANEL_CREATE_GROUNP_OPEN";

        /// <summary>
        /// Mail keys are spread out: this, READ_MAIL_NOTE, GET_MAIL_LIST and NOTIFY_RELOAD_MAIL are
        /// four separate strings.
        /// </summary>
        public const string PANEL_OPEN_MAIL_VIEW = "PANEL_OPEN_MAIL_VIEW";

        public const string PANEL_INVITE_NOTIFY_OPEN = "PANEL_INVITE_NOTIFY_OPEN";

        public const string RECEIVE_ROLE_ICON_INFO = "RECEIVE_ROLE_ICON_INFO";

        public const string GET_MATCH_SERVERS = "GET_MATCH_SERVERS";

        public const string GET_MAIL_LIST = "GET_MAIL_LIST";

        public const string LOGIN_GAME_SUCCESS = "LOGIN_GAME_SUCCESS";

        public const string UPDATE_PLAYER_INFO = "UPDATE_PLAYER_INFO";

        public const string PANEL_CHAT_JUMP_FROM_FRIEND = "PANEL_CHAT_JUMP_FROM_FRIEND";

        public const string PANEL_BACKPACK_OPEN = "PANEL_BACKPACK_OPEN";

        /// <summary>
        /// Field and value differ: this holds PANEL_LOAD_BATTLE_OPEN.
        /// </summary>
        public const string PANEL_LOAD_SCENE_OPEN = "PANEL_LOAD_BATTLE_OPEN";

        public const string OPEN_UI_PANEL = "OPEN_UI_PANEL";

        public const string MOVE_JOYSTICK_CTRL = "MOVE_JOYSTICK_CTRL";

        public const string MOVE_DIRECTION_KEY = "MOVE_DIRECTION_KEY";

        public const string HERO_MAX_HP_CHANGED = "HERO_MAX_HP_CHANGED";

        public const string SHOW_NOTE_IN_BATTLE = "SHOW_NOTE_IN_BATTLE";

        public const string POINTERUP_BULLET_KEY = "POINTERUP_BULLET_KEY";

        /// <summary>
        /// Distinct from PANEL_OPEN_SERVERS_VIEW near the top.
        /// </summary>
        public const string PANEL_SERVERS_OPEN = "PANEL_SERVERS_OPEN";

        public const string PANEL_CREATE_ROLE_OPEN = "PANEL_CREATE_ROLE_OPEN";

        public const string PANEL_SELECT_HERO = "PANEL_SELECT_HERO";

        //----new ui panel
        public const string PANEL_TOP_OPEN = "PANEL_TOP_OPEN";
        /// <summary>
        /// REFRESH_PANEL_TOP_OPEN is its own key, not a variant that PANEL_TOP_OPEN listeners also
        /// receive.
        /// </summary>
        public const string REFRESH_PANEL_TOP_OPEN = "REFRESH_PANEL_TOP_OPEN";
        public const string PANEL_DAILY_OPEN = "PANEL_DAILY_OPEN";
        public const string PANEL_ACHIEVEMENT_OPEN = "PANEL_ACHIEVEMENT_OPEN";
        public const string PANEL_RUNE_OPEN = "PANEL_RUNE_OPEN";
        public const string PANEL_COMPETITIVE_OPEN = "PANEL_COMPETITIVE_OPEN";
        /// <summary>
        /// The competitive open and result keys are separate strings.
        /// </summary>
        public const string PANEL_COMPETITIVE_RESULT = "PANEL_COMPETITIVE_RESULT";

        public const string PANEL_MAIN_SCENE_BOTTOM_OPEN = "PANEL_MAIN_SCENE_BOTTOM_OPEN";

        public const string PANEL_CLOSE_NOTIFY = "PANEL_CLOSE_NOTIFY";

        public const string PANEL_OPEN_NOTIFY = "PANEL_OPEN_NOTIFY";

        public const string PANEL_HERO_SHOW_CLOSE = "PANEL_HERO_SHOW_CLOSE";

        public const string PANEL_PURCHASECARD_OPEN = "PANEL_PURCHASECARD_OPEN";

        //---lua panel open and close
        public const string LUA_PANEL_OPEN = "LUA_PANEL_OPEN";

        /// <summary>
        /// Pairs with LUA_PANEL_OPEN just above; the two are separate strings.
        /// </summary>
        public const string LUA_PANEL_CLOSE = "LUA_PANEL_CLOSE";

        public const string NOTIFY_RELOAD_MAIL = "NOTIFY_RELOAD_MAIL";

        public const string PANEL_GOOGLE_PLAY_SIGN_STAT = "PANEL_GOOGLE_PLAY_SIGN_STAT";

        public const string TEST_CLOSE_NET_IN_BACK = "TEST_CLOSE_NET_IN_BACK";

        public const string SHOW_OCCUY_CAR_ICON = "SHOW_OCCUY_CAR_ICON";

        //---for new rune panel;
        public const string PANEL_NEWRUNE_OPEN = "PANEL_NEWRUNE_OPEN";

        /// <summary>
        /// The rune level-up key is separate from PANEL_NEWRUNE_OPEN, and ON_RUNEPANEL_CHANGEHERO
        /// below is a third distinct key.
        /// </summary>
        public const string PANEL_RUNE_LEVELUP_OPEN = "PANEL_RUNE_LEVELUP_OPEN";

        public const string ON_RUNEPANEL_CHANGEHERO = "ON_RUNEPANEL_CHANGEHERO";

        public const string LANGUAGE_CHANGED = "LANGUAGE_CHANGED";

        public const string ON_MINIMAP_MOVE = "ON_MINIMAP_MOVE";

        public const string GUIDE_TRIGGER = "GUIDE_TRIGGER";

        public const string OPEN_BATTLECARD_VIEW = "OPEN_BATTLECARD_VIEW";

        public const string OPEN_SELECT_MATCH_SERVER_VIEW = "OPEN_SELECT_MATCH_SERVER_VIEW";

        public const string OPEN_COMBATCARDEXPTIP_VIEW = "OPEN_COMBATCARDEXPTIP_VIEW";

        public const string CHANGE_MAIN_SCENE_BG = "CHANGE_MAIN_SCENE_BG";

        public const string TRDT_SUBTOWER_DESTROYED = "TRDT_SUBTOWER_DESTROYED";

        public const string OPEN_ACCOUNT_LOGIN_BTN = "OPEN_ACCOUNT_LOGIN_BTN";

        public const string JOIN_TOURNAMENT_SUCCESS = "JOIN_TOURNAMENT_SUCCESS";
        
        /// <summary>
        /// A single Notifier built by the static field initializer when the class is first
        /// initialized, shared by every caller. The field is public and not readonly, so assigning
        /// a new instance changes what all later readers get.
        /// </summary>
        public static Notifier notifier = new Notifier();
    }
}
