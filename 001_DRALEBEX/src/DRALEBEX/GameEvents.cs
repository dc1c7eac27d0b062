/*
 * Defines the string keys for app, battle, skill-data and passive events, plus integer occupy
 * result codes, as constants so that senders and listeners share one spelling. Two of the five
 * classes also own a static Notifier: the app events use a plain one, while the battle events
 * build theirs through CleanWhenOutOfMatch(). The skill-data and passive classes carry keys only,
 * so the notifier that dispatches them is chosen by the calling code.
 */
namespace DRALEBEX
{
    public class E_AppEvent
    {
        public const string LAUNCH = "LAUNCH";
        public const string QUIT = "QUIT";
        public const string LAUNCH_FROM_BACKGROUND = "LAUNCH_FROM_BACKGROUND";
        public const string SWITCH_TO_BACKGROUND = "SWITCH_TO_BACKGROUND";
        public const string BACKGROUND_TO_FRONT_OVERTIME = "BACKGROUND_TO_FRONT_OVERTIME";

        /// <summary>
        /// Created once in the static initializer and shared by every user of E_AppEvent.
        /// </summary>
        public static readonly Notifier sNotifier = new Notifier();
    }

    /// <summary>
    /// Integer codes rather than event keys; the four values are distinct, so a single int compare
    /// tells one result from another.
    /// </summary>
    public class E_OCCUPY_RESULT
    {
        public const int ESCORT_SUCCEED = 1;
        public const int ESCORT_FAILED = 2;
        public const int DEFEND_SUCCEED = 3;
        public const int DEFEND_FAILED = 4;
    }

    public static class E_BattleEvent
    {
        public const string BATTLE_BEGIN = "BATTLE_BEGIN";
        public const string GAME_OCCUPY_ESCORT_CAR_START_MOVE = "GAME_OCCUPY_ESCORT_CAR_START_MOVE";
        public const string GAME_CARMODE_STAGE_SUCCESS = "GAME_CARMODE_STAGE_SUCCESS";
        public const string GAME_CARMODE_BATTLE_SUCCESS = "GAME_CARMODE_BATTLE_SUCCESS";
        public const string GAME_CARMODE_BATTLE_FAIL = "GAME_CARMODE_BATTLE_FAIL";
        public const string GAME_OCCUPY_RESTART_READY_CD = "GAME_OCCUPY_RESTART_READY_CD";
        public const string GAME_OCCUPY_WINNER_TEAM = "GAME_OCCUPY_WINNER_TEAM";
        public const string GAME_OCCUPY_RESULT = "GAME_OCCUPY_RESULT";
        public const string GAME_OCCUPY_ESCORT_RESULT = "GAME_OCCUPY_ESCORT_RESULT";
        public const string GAME_BOSS_DEAD = "GAME_BOSS_DEAD";
        public const string GAME_BOSS_START_CREATE = "GAME_BOSS_START_CREATE";
        public const string BASTION_DESTROY = "BASTION_DESTROY";
        public const string BASTION_DEAD_END = "BASTION_DEAD_END";
        public const string BATTLE_USE_SKILL = "BATTLE_USE_SKILL";
        public const string BATTLE_FORCE_STOP_SKILL = "BATTLE_FORCE_STOP_SKILL";
        public const string BASTION_HURT = "BASTION_HURT";
        public const string BATTLE_TIPS_POINT = "BATTLE_TIPS_POINT";
        public const string BATTLE_CAR_ARRIVE = "BATTLE_CAR_ARRIVE";
        public const string BASTION_OCCUPY_POINT = "BASTION_OCCUPY_POINT";
        public const string SHOW_SKILL_MOVE = "SHOW_SKILL_MOVE";
        public const string OCCUPY_POINT_SET_UP = "OCCUPY_POINT_SET_UP";
        public const string OCCUPY_START = "OCCUPY_START";
        public const string ON_CARMODE_BEGINTIP = "ON_CARMODE_BEGINTIP";
        public const string RECV_TALENT_CMD = "RECV_TALENT_CMD";
        public const string POWER_POINT_REBORN = "POWER_POINT_REBORN";
        public const string SUPPLY_ENTITY_DEAD = "SUPPLY_ENTITY_DEAD";
        public const string OCCUPY_POINT_FINISHED = "OCCUPY_POINT_FINISHED";
        public const string KING_GAME_END = "KING_GAME_END";
        public const string CHANGE_LOCK_TYPE_SUCCEED = "CHANGE_LOCK_TYPE_SUCCEED";
        public const string CHANGE_CTRL_SKILL = "CHANGE_CTRL_SKILL";
        public const string ENEMY_IN_VISION_FIELD = "ENEMY_IN_VISION_FIELD";
        public const string ENEMY_LEAVE_VISION_FIELD = "ENEMY_LEAVE_VISION_FIELD";
        /// <summary>
        /// The string drops two underscores compared with the constant's name, so any code matching
        /// the literal text must use the value, not the name.
        /// </summary>
        public const string CHAT_POINT_SHINE_IN_BATTLE = "CHAT_POINTSHINE_INBATTLE";
        public const string PLAYER_SKILL_ENABLED = "PLAYER_SKILL_ENABLED";
        public const string AI_COUNTDOWN_START = "AI_COUNTDOWN_START";
        public const string AI_COUNTDOWN_END = "AI_COUNTDOWN_END";
        public const string AI_Trusteeship_START = "AI_Trusteeship_START";
        /// <summary>
        /// The value ends in "End" while the name ends in END; string comparison is case-sensitive,
        /// so a literal must match this exact casing.
        /// </summary>
        public const string AI_Trusteeship_END = "AI_Trusteeship_End";
        public const string Buff_ChangeValue = "Buff_ChangeValue";

        /// <summary>
        /// Built through CleanWhenOutOfMatch() rather than as a bare Notifier like the app one, and
        /// the call's return value is what gets stored.
        /// </summary>
        public static readonly Notifier sNotifier = new Notifier().CleanWhenOutOfMatch();
    }

    public class E_SkillDataEvent
    {
        public const string POWER_DATA_CHANGE = "POWER_DATA_CHANGE";
        public const string STOP_ACTION_NODE = "STOP_ACTION_NODE";
    }

    public class E_PassiveEvent
    {
        public const string GET_HURT = "GET_HURT";
        public const string GET_HURT_ADD_UP = "GET_HURT_ADD_UP";
        public const string SKILL_KILL_HERO = "SKILL_KILL_HERO";
        public const string HERO_DEAD = "HERO_DEAD";
        public const string HERO_REBORN = "HERO_REBORN";
        public const string LIFE_DANGER = "LIFE_DANGER";
        public const string EXIT_HIDING = "EXIT_HIDING";
        public const string ENTER_HIDING = "ENTER_HIDING";
        public const string IS_CRITICLE = "IS_CRITICLE";
        public const string KINESSA_OPEN_SNIPE = "KINESSA_OPEN_SNIPE";
        public const string KINESSA_CLOSE_SNIPE = "KINESSA_CLOSE_SNIPE";
        public const string KINESSA_SHOOT_SNIPE = "KINESSA_SHOOT_SNIPE";
        public const string YING_TIME_OUT = "YING_TIME_OUT";
        public const string DESTORY_SUPPLY = "DESTORY_SUPPLY";
        /// <summary>
        /// The value is RELOAD_FINISH without the BEFORE_ prefix, so anything keyed on the literal
        /// sees it under that shorter name.
        /// </summary>
        public const string BEFORE_RELOAD_FINISH = "RELOAD_FINISH";
        public const string GET_BULLET_HURT = "GET_BULLET_HURT";
        public const string JOIN_KILL = "JOIN_KILL";
        /// <summary>
        /// The name says ARMOR but the value is spelled AMORE_POSUI, and the value is what a string
        /// key comparison sees.
        /// </summary>
        public const string ARMOR_POSUI = "AMORE_POSUI";
        public const string DEFENSE_DAMAGE = "DEFENSE_DAMAGE";
        public const string BUFF_OVERLYINGCOUNT_MAX = "BUFF_OVERLYINGCOUNT_MAX";
        public const string BULLET_SLAKE = "BULLET_SLAKE";
        public const string HURT = "HURT";
        public const string DEMAGE = "DEMAGE";
        public const string WILLO_PUGONG_OVER = "WILLO_PUGONG_OVER";
        public const string CHANGE_SKILL = "CHANGE_SKILL";
        public const string OVER_CURE = "OVER_CURE";
        public const string OTHER_HERO_DEAD = "OTHER_HERO_DEAD";
        public const string OTHER_HERO_SUFFER_HURT = "OTHER_HERO_SUFFER_HURT";
        public const string DISPATCH_PARENT_PARAM = "DISPATCH_PARENT_PARAM";
        public const string TRIGGER_SUB_ACTION = "TRIGGER_SUB_ACTION";
    }
}
