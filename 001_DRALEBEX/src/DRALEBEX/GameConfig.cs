/*
 * Holds the client's process-wide settings in one static class. Fixed ids, resource paths and
 * tuning numbers are constants, mutable switches are static fields, and the server entries are
 * gathered into ServerList for listing. Many timing and limit values come from the E_ConstantValue
 * table. Some properties read the table on first use and keep the result in a private field whose
 * starting value means "not yet loaded"; others read the table on every access. The static
 * constructor sets Windows from the running platform, and helper methods map game modes to maps
 * and robot hero ids, read the view-quality setting and build hero effect paths.
 */
using System;
using UnityEngine;
using System.Collections.Generic;


using proto;

namespace DRALEBEX
{
    /// <summary>
    /// 0.global control
    /// </summary>
    public static class GameConfig
    {
        /// <summary>
        /// The mode column of X_GameMode. The training modes come first; PVE_TEACH (1) is the
        /// one-player mode that GameModeEntranceButton shows without time and versus count.
        /// </summary>
        public enum ModeType
        {
            /// <summary>
            /// Later members count up from 1 with no gaps, so BOT_1V1_INIT_TRAIN is 2 and
            /// PVP_MP_RANING is 7; inserting or reordering members shifts every value after it.
            /// </summary>
            PVE_TEACH = 1,
            BOT_1V1_INIT_TRAIN,
            BOT_1V1,
            PVP_SP_NOTRANING,
            PVP_MP_NOTRANING,
            PVP_SP_RANING,
            PVP_MP_RANING,
        }

        /// <summary>
        /// Sound types of MAudioManager.StopVoidceByType; the battle music is type 4, the one the
        /// battle result stops.
        /// </summary>
        public enum SoundType
        {
            EFFECT = 4,
        }

        /// <summary>
        /// GlobalFunction.GetBattleResult: 1 when the player's team won, -1 lost, 0 draw.
        /// </summary>
        public enum BattleResultType
        {
            TEAM_A = 1,
        }

        //热更新资源模式,L代表流畅，M代表精美，H代表高清
        public static string HMQ_L = "L";
        public static string HMQ_M = "L";
        public static string HMQ_H = "H";
        /// <summary>
        /// Starts at E_DisplayQuality.HIGH and is overwritten by GetHeroModelQualityStr each time
        /// that method runs.
        /// </summary>
        public static int HeroModelQuality = E_DisplayQuality.HIGH;
        // default ==1  cancel true =101
        public static readonly int TRAIN_MODE = 1;
        public static PlatFormMode GamePlatFormMode = PlatFormMode.MobileMode;
        public static int TEAM_A_COUNT = 3;
        public static int TEAM_B_COUNT = 7;
        public static string testText = string.Empty;
        /// <summary>
        /// 认证版本
        /// </summary>
        public static string ServerResVersion = "0.0.0";
        public static string ServerAppVersion = "0.0.0";
        public static readonly string DefaultAppVersion = "0.0.0";
        public static bool bCheckCodeVersion = false;

        public static string mAppBuildTime = string.Empty;
        public static string LoginServerName = string.Empty;
        public static bool isOpenGameOnPlat = false;
        public static bool bWaitPermissionRequest = true;

        public static bool bAccountSceneIsInLogin = true;

        /// <summary>
        /// These ids are compile-time constants, so their values are copied into every assembly
        /// that reads them and a change needs all of those rebuilt.
        /// </summary>
        public const int GOLD_ID = 9000;
        public const int DIAMOND_ID = 9001;
        public const int REEL_ID = 9002;
        public const int RUNE_MONEY = 9004;
        public const int HERO_DEBRIS = 9005;
        public const int UNIVERSE_TOKEN = 9033;
        public const int SLIVER_KEY = 9041;
        public const int GOLD_KEY = 9042;
        public const int ENERGY = 9043;
        public const int ESSENCE = 9044;

        public const int HERO_STORE_TYPE = 3;
        public const int SKIN_STORE_TYPE = 4;

        /// <summary>
        /// Item-type codes for store entries, separate from the store-type codes HERO_STORE_TYPE
        /// and SKIN_STORE_TYPE above; the number 3 is both STORE_GIFT_ITEMTYPE and HERO_STORE_TYPE,
        /// so the two sets must not be mixed.
        /// </summary>
        public const int STORE_HERO_ITEMTYPE = 1;
        public const int STORE_SKIN_ITEMTYPE = 2;
        public const int STORE_GIFT_ITEMTYPE = 3;
        public const int STORE_ITEM_ITEMTYPE = 4;
        public const int STORE_CARD_ITEMTYPE = 5;
        public const int STORE_CHEST_ITEMTYPE = 21;
        public const int STORE_REBORN_ACCELERATE_EFFECT = 28;

        public const int RUNE_PERCENT_TYPE = 2;
        public const int RUNE_CRIT_TYPE = 3;
        public const int RUNE_REDUCE_TIEM_TYPE = 11;
        public const int RUNE_REDUCE_SHOT_HARM = 16;
        public const int RUNE_REDUCE_ZONE_HARM = 17;
        public const int RUNE_REDUCE_SKILL_HARM = 25;

        /// <summary>
        /// HERO_TYPE_X_ITEM and HEAD_TYPE_X_ITEM are also used as entries of DEAD_ADD_BUFF, which
        /// therefore holds 17, 18, 19 and 20; changing either constant changes that list too.
        /// </summary>
        public const int HERO_TYPE_X_ITEM = 18;
        public const int HEAD_TYPE_X_ITEM = 19;
        public const int SKIN_TYPE_X_ITEM = 11;
        public const int RUNE_TYPE_X_ITEM = 21;
        public const int GIFT_ITEM_TYPE = 17;
        public const int ON_RECHARGE = 1;
        public const int UN_RECHARGE = 0;

        public static ulong uid = 0;

        public static short sid = 0;

        public const bool WRITE_LOG_TO_FILE = true;

        /// <summary>
        /// Each entry is created once at type initialisation, and ServerList and AutoLoginServer
        /// hold these same instances, so assigning a public field on one entry is seen through all
        /// of them.
        /// </summary>
        public static readonly ServerInfo Dev1 = new ServerInfo("Dev1", "192.168.1.205", GameConfig.DIAMOND_ID);

        public static readonly ServerInfo Dev2 = new ServerInfo("Dev2", "192.168.1.206", GameConfig.DIAMOND_ID);

        public static readonly ServerInfo Dev3 = new ServerInfo("Dev3", "192.168.1.203", GameConfig.DIAMOND_ID);

        public static readonly ServerInfo Dev4 = new ServerInfo("Dev4", "192.168.1.204", GameConfig.DIAMOND_ID);

        public static readonly ServerInfo Fw = new ServerInfo("Fw", "192.168.1.140", GameConfig.DIAMOND_ID);

        public static readonly ServerInfo XQJ = new ServerInfo("XQJ", "192.168.1.252", GameConfig.DIAMOND_ID);

        public static readonly ServerInfo test1_local = new ServerInfo("test1_local", "192.168.1.200", GameConfig.DIAMOND_ID);

        public static readonly ServerInfo Test2_tcloud = new ServerInfo("Test2_tcloud", "203.0.113.10", GameConfig.DIAMOND_ID);

        public static readonly ServerInfo Test2_2_tcloud = new ServerInfo("Test2_tcloud2", "203.0.113.11", GameConfig.DIAMOND_ID);

        public static readonly ServerInfo Test3 = new ServerInfo("Test3", "203.0.113.12", GameConfig.DIAMOND_ID);

        public static readonly ServerInfo Test4 = new ServerInfo("Test4", "192.168.1.158", GameConfig.DIAMOND_ID);

        public static readonly ServerInfo Tencent = new ServerInfo("Tencent_Cert", "203.0.113.13", GameConfig.DIAMOND_ID);

        public static readonly ServerInfo American = new ServerInfo("American", "us-test.example", GameConfig.DIAMOND_ID);

        public static readonly ServerInfo AppStore = new ServerInfo("AppStore", "appstore-conn.example", GameConfig.DIAMOND_ID);
        
        public static readonly ServerInfo PTS = new ServerInfo("PTS", "pts.example", GameConfig.DIAMOND_ID);

        public static readonly ServerInfo OfficialServer = new ServerInfo("OfficialServer", "127.0.0.1", GameConfig.DIAMOND_ID);

        /// <summary>
        /// Created with an empty address string; ServerIp is a public field, so an address can be
        /// assigned later on this shared instance.
        /// </summary>
        public static readonly ServerInfo InputIp = new ServerInfo("Input IP", string.Empty, GameConfig.DIAMOND_ID);

        /// <summary>
        /// Static fields are initialised in textual order, so every entry must be declared above
        /// ServerList; an entry declared below it would be added to the list as null.
        /// </summary>
        public static readonly ServerInfo Wellarex = new ServerInfo("Dev1", "192.168.1.173", GameConfig.DIAMOND_ID);

        /// <summary>
        /// The order of entries is the order used for listing. Dev1 and Wellarex both carry the
        /// display name "Dev1".
        /// </summary>
        public static XList<ServerInfo> ServerList = new XList<ServerInfo>()
        {
            Dev1,
            Dev2,
            Dev3,
            Dev4,
            Fw,
            XQJ,
            test1_local,
            Test2_tcloud,
            Test2_2_tcloud,
            Test3,
            Test4,
            Tencent,
            American,
            AppStore,
            InputIp,
            PTS,
	        Wellarex,
        };

        /// <summary>
        /// 自动登录服务器
        /// </summary>
        public static ServerInfo AutoLoginServer = Dev1;

        public static bool showReplayBtns = false;

        public static float IphonexOffsetX = 92;

        public static bool IsIphonex
        {
            get
            {
                return false;
            }
        }
        ///////网络模块///////////////////////////////////////////////////////////////////

        //缓冲区大小
        public const int BUFFER_SIZE = 1024 * 512;

        ////////////////////////////配置相关/////////////////////////////////////////////

        private static LFixed _ASSISTS_TIME = LFixed.minus;
        //助攻保存有效时间
        public static LFixed ASSISTS_TIME
        {
            get
            {
                // Loads the value from the constant table on the first read and keeps it.
                // LFixed.minus means "not loaded", so a table value equal to it is fetched again
                // on every read.
                if (_ASSISTS_TIME == LFixed.minus)
                {
                    _ASSISTS_TIME = E_ConstantValue.GetFloatLFixedValue(E_ConstantValue.ASSISTANT_TIME);
                }

                return _ASSISTS_TIME;
            }
        }

        ///每队的英雄数量
        public const int HEROS_PER_TEAM = 5;

        /// <summary>
        /// 技能最大等级
        /// </summary>
        public const int TALENT_MAX_LEVEL = 5;

        private static LFixed _LIAN_SHA_TIME = LFixed.minus;
        //连杀时间间隔
        public static LFixed LIAN_SHA_TIME
        {
            get
            {
                if (_LIAN_SHA_TIME == LFixed.minus)
                {
                    // Same caching as ASSISTS_TIME, but the table key comes from the E_Constant
                    // enum instead of an E_ConstantValue id.
                    _LIAN_SHA_TIME = E_ConstantValue.GetFloatLFixedValue((int)E_Constant.LIAN_SHA_TIME);
                }

                return _LIAN_SHA_TIME;
            }
        }

        //击杀提示时间
        public const int KILL_NOTE_ITEM_SHOW_TIME = 4;


        ///弹道信息
        public const float X_SPEED = 9f;
        public const float Y_SPEED = 22f;
        public const float ACCELERATION_Y = -60f;


        /// <summary>
        /// Starts as LFixed.minus converted to int; the getter treats a value equal to LFixed.minus
        /// as not yet loaded and replaces it with the table value on first read.
        /// </summary>
        private static int _MAX_LENGTH_CHAR_NAME = (int)LFixed.minus;
        //角色名字长度限制
        public static int MAX_LENGTH_CHAR_NAME
        {
            get
            {
                if (_MAX_LENGTH_CHAR_NAME == LFixed.minus)
                {
                    _MAX_LENGTH_CHAR_NAME = E_ConstantValue.GetIntValue(E_ConstantValue.MAX_LENGTH_CHAR_NAME);
                }

                return _MAX_LENGTH_CHAR_NAME;
            }
        }
        //聊天字数限制
        public static int MAX_CHAT_MSG_CHAR_COUNT = 0;

        //英雄最大编码，防止与装备编号冲突
        public const uint HERO_ID_MAX = 100000;

        //每日任务基数
        public const uint DAILY_MISSION_BASE_INDEX = 100000;

        //成就基数
        public const uint ACHIEVEMENT_MISSION_BASE_IDNEX = 200000;

        //展示模式的前缀
        public const string ShowModePrefix = "ModelShow_";

        //展示模式的相机坐标
        public const string ShowModeCameraPosPrefix = "ModelShowCameraPos_";

        /////////////资源路径///////////////////////////////////////////////////////////
        ////////////////技能动作////////////
        //空技能特效
        public const string EMPTY_SKILL_RES = "Empty_Skill_Res";

        //红圈
        public const string HONGQUAN_RES = "hongquan";

        //蓝圈
        public const string LANQUAN_RES = "lanquan";

        // red rect
        public const string RED_RECT_RES = "RED_RECT_RES";
        public const string BLUE_RECT_RES = "BLUE_RECT_RES";

        //看头像带底 - res纯展示
        public const string REWARD_ITEM = "UI/Common/Prefab/ImgRewardItem";

        //模型道具
        public const string UI_HERO_MODEL_RES = "Character_Show/{0}_{1}/Prefab/{2}_Show_H_V{3}";

        //模型道具的动画描述文件
        public const string UI_HERO_MODEL_ANIMATOR_DESC = "Character_Show/{0}_{1}/Animator/AnimatorObj";

        //模型道具的武器皮肤
        public const string UI_HERO_WEAPON_SKIN_RES = "Character_Show/{0}_{1}/Prefab/{2}_Show_H_WP_1_V{3}";

        //复活特效路径
        public const string RESURGENCE_EFFECT = "Scene/Effects/Prefab/fuhuo_buf";

        //红圈
        public const string ENTITY_UNDER_SIGN = "UI/Common/Prefab/daquan-target";

        //升级特效路径
        public const string LEVEL_UP_EFFECT = "Scene/Effects/Prefab/level_up";

        //入场特效路径
        public const string BATTLE_START_HERO_EFFECT = "Scene/Effects/Prefab/ruchang_effect";

        /// <summary>
        /// 强力一击路径
        /// </summary>
        public const string STRENGTH_ATTACK_EFFECT = "UI/Common/Prefab/Tx_prefab/ui25_str_skill01";

        /// <summary>
        /// 特效：英雄挂了之后显示在尸体的特效
        /// </summary>
        public const string HERO_DEAD_EFFECT = "Skill/Common/hero_death";

        /// <summary>
        /// 引导特效
        /// </summary>
        public const string BATTLE_GUILE_ARROW = "UI/Common/Prefab/battle_car_guide_arrow";

        /// <summary>
        /// 锁定目标
        /// </summary>
        public const string ENTITY_LOCKED_TARGET = "UI/Common/Prefab/LockedTarget";

        /// <summary>
        /// 科技车被占领成功，以及对应的声效
        /// </summary>
        public const string OCCUPY_SUCCESS_EFFECT = "Scene/Effects/Prefab/map03_occupied_end";

        public const string OCCUPY_SUCCESS_BOOM_EFFECT = "Scene/Effects/Prefab/car_boom";

        /// <summary>
        /// 科技车UI 占领
        /// </summary>
        public const string UI_OCCUPY_POINT_PROGRESS_RES = "UI/Common/Prefab/OccupyPointProgress";

        /// <summary>
        /// 科技车路径 攻击's path
        /// </summary>
        public const string CAR_PATH_END_EFFECT = "Scene/Effects/Prefab/map02_zhandian";

        /// <summary>
        /// 前哨站攻击'塔
        /// </summary>
        public const string TOWER_ATTACK_LINE = "Skill/Barik/fangyupaotai/Prefab/flo_fypt_01_h_ee";

        /// <summary>
        /// 前哨战脚下的圈
        /// </summary>
        public const string TOWER_CIRCLE = "Scene/Effects/Prefab/circletower";

        /// <summary>
        /// 能量的特效
        /// </summary>
        public const string POWER_POINT_DESTROY_EFFECT = "Scene/Effects/Prefab/map10_nengliangti_dead";




        /// <summary>
        /// Filled only by GetHeroExtResPath and never cleared here, so its entries last for the
        /// whole process.
        /// </summary>
        private static Dictionary<string, string> HeroExtResPathCache = new Dictionary<string, string>();

        /// <summary>
        /// The readonly keyword fixes only the array reference; elements can still be overwritten
        /// and every reader would see the change. ThreeTowerRes and SingleTowerRes list the same
        /// four paths in the same order.
        /// </summary>
        public static readonly string[] EscortCarRes = { GameConfig.BATTLE_GUILE_ARROW };

        public static readonly string[] OccupyCarRes = { GameConfig.BATTLE_GUILE_ARROW, GameConfig.OCCUPY_SUCCESS_EFFECT, GameConfig.OCCUPY_SUCCESS_BOOM_EFFECT, GameConfig.CAR_PATH_END_EFFECT, GameConfig.UI_OCCUPY_POINT_PROGRESS_RES };

        public static readonly string[] ThreeTowerRes = { GameConfig.OCCUPY_SUCCESS_EFFECT, GameConfig.TOWER_ATTACK_LINE, GameConfig.TOWER_CIRCLE, GameConfig.UI_OCCUPY_POINT_PROGRESS_RES };

        public static readonly string[] ThreeDestroyTowerRes = { GameConfig.TOWER_ATTACK_LINE, GameConfig.TOWER_CIRCLE, GameConfig.POWER_POINT_DESTROY_EFFECT };

        public static readonly string[] SingleTowerRes = { GameConfig.OCCUPY_SUCCESS_EFFECT, GameConfig.TOWER_ATTACK_LINE, GameConfig.TOWER_CIRCLE, GameConfig.UI_OCCUPY_POINT_PROGRESS_RES };

        ////////////////////////资源路径 end//////////////////////////////////////////

        /// <summary>
        /// 机器人的皮肤編號,默认随机
        /// </summary>
        public const uint ROBOT_HERO_SKIN_ID = 0;

        //重连间隔
        public static int RECONNECTION_INTERVAL = 5;

        //心跳时长
        public static int HEART_DURING = 5;

        //网络连接超时时长：以秒计
        public const float RspTimeoutDuring = 10.0f;

        public const bool IS_KEY_BOARD_CTRL_ROLE = true;

        /// <summary>
        /// 选择英雄界面，展示默認位置
        /// </summary>
        public static Vector3 PosForShowModeInSelectHeroView = new Vector3(1.1f, -0.55f, -101.3f);
        /// <summary>
        /// Unity converts the Vector4 to Vector3 implicitly and drops the fourth component, so this
        /// stores (2, 0, 0).
        /// </summary>
        public static Vector3 RotationForShowModeInSelectHeroView = new Vector4(2f, 0, 0);

        /// <summary>
        /// 选择英雄界面，展示默認位置
        /// </summary>
        public static Vector3 PosForShowModeInHeroInfoView = new Vector3(1.1f, -0.55f, -101.3f);
        /// <summary>
        /// Same Vector4-to-Vector3 conversion, storing (2, 10.1, 0).
        /// </summary>
        public static Vector3 RotationForShowModeInHeroInfoView = new Vector4(2f, 10.1f, 0);

        /// <summary>
        /// 场景加载的比列
        /// </summary>
        public const float GAME_LOAD_SCENE_COEFFICIENT = 0.5f;


        public static bool HaveSendDisconnetedZoneMsg = false;

        public static bool HaveSendDisconnetedMatchMsg = false;

        public static float ACTIVE_RECT_FOR_JOYSTICK_X = (float)0.4;
        public static float ACTIVE_RECT_FOR_JOYSTICK_Y = (float)0.6;

        //自己车的队友数量，不包含自己
        public static int SELF_TEAMMATE_COUNT_GUIDE = 1;
        //自己车的敌人数量
        public static int ENEMY_COUNT_GUIDE = 0;

        /// <summary>
        /// pve的玩家sid
        /// </summary>
        public static uint PVE_PLAYER_SID = 100;


        public static float HIGH_MAIN_CAMERA_STATE = 65;
        public static float LOW_MAIN_CAMERA_STATE = 53;

        public static int CachedUdpPkg = 0;

        public static float  UPDATE_NET_STATE_INTERVAL_TIME = 3f;
        public static float UPDATE_NET_SHOW_TIPS_TIME = 5f;
        public static float RESEND_CMD_INTERVAL_TIME = 3f;

        //网速检测和显示
        public static int UPDATE_NET_PING_DELTA_TIME_IN_BATTLE = 1;
        public static int UPDATE_NET_PING_DELTA_TIME_IN_MAIN_SCENE = 10;

        /// <summary>
        /// Copied from RspTimeoutDuring (10 seconds) when the class initialises; afterwards it is a
        /// separate mutable field, and changing it does not affect RspTimeoutDuring.
        /// </summary>
        public static float CHECK_MATCHING_STATE_INTERVAL_TIME = RspTimeoutDuring;

        /// <summary>
        /// Converted to fixed point once at type initialisation; assigning a new LFixed here
        /// replaces the value for all later readers.
        /// </summary>
        public static LFixed HERO_LIFEBAR_VALUE_PER_CEIL = Fix.ToFix(300);
        public static LFixed BASTION_LIFEBAR_VALUE_PER_CEIL = Fix.ToFix(12500);
        public static LFixed BOSS_LIFEBAR_VALUE_PER_CEIL = Fix.ToFix(10000);
        public static LFixed SUPPLY_LIFEBAR_VALUE_PER_CEIL = Fix.ToFix(1250);
        public static int LIFEBAR_MAX_LENGTH = 182;
        public static int AUTO_CLOSE_WAITING_PANEL = 5;
        public static int AUTO_RECONNECT_TIME = 8;
        public static int AUTO_BEGIN_TIME = 8;

        private static int mMinHpChangeValue = 0;
        public static int MinHpChangeValue
        {
            get
            {
                // Zero means "not loaded", so if the table itself holds 0 the lookup repeats on
                // every read.
                if (mMinHpChangeValue == 0)
                {
                    mMinHpChangeValue = E_ConstantValue.GetIntValue((int)E_Constant.MinHpChangeValue);
                }

                return mMinHpChangeValue;
            }
        }

        private static int mMaxHpChangeValue = 0;
        public static int MaxHpChangeValue
        {
            get
            {
                // Same zero-marker caching as MinHpChangeValue.
                if (mMaxHpChangeValue == 0)
                {
                    mMaxHpChangeValue = E_ConstantValue.GetIntValue((int)E_Constant.MaxHpChangeValue);
                }

                return mMaxHpChangeValue;
            }
        }

        private static int matching_max_cd = -1;
        public static int MATCHING_MAX_CD
        {
            get
            {
                // Only negative values count as not loaded here, so a table value of 0 is kept
                // after the first read, unlike the zero-marker properties.
                if (matching_max_cd < 0)
                {
                    matching_max_cd = E_ConstantValue.GetIntValue((int)E_Constant.MATCHING_MAX_CD);
                }

                return matching_max_cd;
            }
        }


        /// <summary>
        /// 英雄技能个数
        /// </summary>
        public static int PLAYER_SKILL_COUNT = 4;

        #region 科技车类型时间

        //科技车模式赛一局额外加的时间
        private static LFixed _GAME_CARMODE_ADDITIONAL_TIME = LFixed.minus;
        public static LFixed GAME_CARMODE_ADDITIONAL_TIME
        {
            get
            {
                // Same LFixed.minus lazy cache as ASSISTS_TIME; GAME_OCCUPY_ADDITIONAL_TIME below
                // follows it as well.
                if (_GAME_CARMODE_ADDITIONAL_TIME == LFixed.minus)
                {
                    _GAME_CARMODE_ADDITIONAL_TIME = E_ConstantValue.GetFloatLFixedValue(E_ConstantValue.GAME_CARMODE_ADDITIONAL_TIME);
                }

                return _GAME_CARMODE_ADDITIONAL_TIME;
            }
        }

        //占领模式赛一局额外加的时间
        private static LFixed _GAME_OCCUPY_ADDITIONAL_TIME = LFixed.minus;
        public static LFixed GAME_OCCUPY_ADDITIONAL_TIME
        {
            get
            {
                if (_GAME_OCCUPY_ADDITIONAL_TIME == LFixed.minus)
                {
                    _GAME_OCCUPY_ADDITIONAL_TIME = E_ConstantValue.GetFloatLFixedValue(E_ConstantValue.GAME_OCCUPY_ADDITIONAL_TIME);
                }

                return _GAME_OCCUPY_ADDITIONAL_TIME;
            }
        }

        //科技车每个等级的间距
        public static float GAME_CARMODE_NOTE_DISTANCE
        {
            get
            {
                // Not cached: each read queries the constant table again.
                return E_ConstantValue.GetFloatValue(E_ConstantValue.GAME_CARMODE_NOTE_DISTANCE);
            }
        }
        #endregion

        /// <summary>
        /// 默认的科技车最大分数
        /// </summary>
        public const int OCCUPY_CAR_GAME_SCORE_MAX = 2;

        public const uint GAME_BULLET_CELL_COUNT = 30;

        public static int REPLAY_SPEED = 10;

        //阵营之间动态边框显示半径
        public const float MAX_CIRCLE_RANG = 450;
        //技能之间动态边框显示半径
        public const float SKLL_MAX_CIRCLE_RANG = 167;
        //移动之间动态边框显示半径
        public const float MOVE_MAX_CIRCLE_RANG = 140;
        //最基本一圈剩余半径
        public const float LEFT_BASE_CIRCLE_RANG = 15;
        public const int INVITATE_FRIEND_TO_TEAM_CD = 10;
        public const int INVITATE_FLUSH_NEBEABY_PLAYERS = 10;
        public const int CAN_SELECT_SAME_HERO = 1;

        //分段钻石每一段的角度
        public const int DIVITION_STAR_DETAL_RADIAN = 23;

        //跑马灯渐隐时间
        public const int BIG_SPEAKER_NOTE_FADEOUT_TIME = 10;

        public static float FrameTime = 0.062f;
        /// <summary>
        /// Converted from FrameTime once when the class initialises; assigning FrameTime later
        /// leaves FTime at the fixed-point form of 0.062.
        /// </summary>
        public static LFixed FTime = Fix.ToFix(FrameTime);

        //死亡后增加到的buff
        public static readonly XList<int> DEAD_ADD_BUFF = new XList<int>() { 17,
            GameConfig.HERO_TYPE_X_ITEM,
            GameConfig.HEAD_TYPE_X_ITEM,
            20
        };

        //有马王的时候，为马王加的特定属性
        public static readonly XList<int> KING_BUFF = new XList<int>() { 142 };

        public static bool IsShieldSystem = false;

        //如果是写log，必须关闭这个开关
        public static bool LogServer = true;

        public static bool ForceBeginInTestMode = true;

        public static bool IsOpenApplePay = true;

        /// <summary>
        /// 归属设备支持基础画质
        /// </summary>
        public static bool OpenHighLowRes = true;

        public static string SelectZoneIDKey = "SelectZoneID";

        public static string colonStr = string.Empty;//"："
        public static string ColonStrForTime
        {
            get
            {
                // Text id 64 is looked up only while the held string is null or empty, so a value
                // given through the setter is kept here.
                if (string.IsNullOrEmpty(colonStr))
                    colonStr = 64.GetStringById();

                var language = MultiLansMgr.Ins.Language;

                // With language CNH the held value is replaced on every read by the EN text for
                // the same id, overriding both the earlier lookup and any value given through the
                // setter.
                if (language.Equals("CNH"))
                {
                    colonStr = X_TextLoader.GetText("EN", 64);
                }

                return colonStr;
            }
            set
            {
                colonStr = value;
            }
        }

        public static bool CanShowSyncTips = true;

        public static bool AutoLogin = true;

        public static bool isGooglePlayLogin = false;

        /// <summary>
        /// bugly开关
        /// </summary>
        public static bool OpenBugly = true;

        /// <summary>
        /// meta_data key
        /// </summary>
        public static string MetaKey = "pay money";

        /// <summary>
        /// meta_data value
        /// </summary>
        public static string MetaValue = "10";

        /// <summary>
        /// 是否开启新手引导 集成时打开
        /// </summary>
        public static bool bOpenHelfShift = true;

        /// <summary>
        /// debug缓冲模式，一些加载的东西变成无用，便于debug缓冲速度变快
        /// </summary>
        public static bool bDisableBattleUI = false;

        public static string AlphatNote = "ALPHA";

        /// <summary>
        /// Read from Application once, when GameConfig is first initialised, and kept for the rest
        /// of the process.
        /// </summary>
        public static readonly string dataPath = Application.dataPath;
        public static readonly string persistentDataPath = Application.persistentDataPath;
        public static readonly string streamingAssetsPath = Application.streamingAssetsPath;

        public static Vector3 BATTLE_NUMBER_MOVE_POSITION = new Vector3(10000, 11110, 50000);

        public static Vector3 SKILL_OUT_SCENE_MOVE_POSITION = new Vector3(10000, 11110, 50000);

        private static int mMaxBattleNumberTextFont = 0;
        public static int MaxBattleNumberTextFont
        {
            get
            {
                // Zero-marker caching as in MinHpChangeValue; MinBattleNumberTextFont below works
                // the same way.
                if (mMaxBattleNumberTextFont == 0)
                {
                    mMaxBattleNumberTextFont = E_ConstantValue.GetIntValue((int)E_Constant.MaxBattleNumberTextFont);
                }

                return mMaxBattleNumberTextFont;
            }
        }

        private static int mMinBattleNumberTextFont = 0;
        public static int MinBattleNumberTextFont
        {
            get
            {
                if (mMinBattleNumberTextFont == 0)
                {
                    mMinBattleNumberTextFont = E_ConstantValue.GetIntValue((int)E_Constant.MinBattleNumberTextFont);
                }

                return mMinBattleNumberTextFont;
            }
        }

        public static Vector3 DEFAULT_BUFF_POSITION = new Vector3(1.96f,10,0);

        ////////准备框时间控制
        private static int mAutoBeginTime = 0;
        public static int AutoBeginTime
        {
            get
            {
                // Zero-marker caching again; this property neither reads nor writes the plain
                // AUTO_BEGIN_TIME field (8).
                if (mAutoBeginTime == 0)
                {
                    mAutoBeginTime = E_ConstantValue.GetIntValue((int)E_Constant.AutoBeginTime);
                }

                return mAutoBeginTime;
            }
        }

        /// <summary>
        /// This and the following table-backed properties are not cached; every read calls
        /// E_ConstantValue again.
        /// </summary>
        public static int FIRST_WIN_CD
        {
            get
            {
                return E_ConstantValue.GetIntValue(E_ConstantValue.FIRST_WIN_CD);
            }
        }

        /// <summary>
        /// 选择英雄
        /// </summary>
        public static int READY_TO_SELECT_HERO
        {
            get
            {
                return E_ConstantValue.GetIntValue(E_ConstantValue.READY_TO_SELECT_HERO);
            }
        }

        /// <summary>
        /// 选择英雄CD
        /// </summary>
        public static int GAME_SELECT_HERO_CD
        {
            get
            {
                return E_ConstantValue.GetIntValue(E_ConstantValue.GAME_SELECT_HERO_CD);
            }
        }

        public static int GAME_SELECT_KING_TIME
        {
            get
            {
                return E_ConstantValue.GetIntValue(E_ConstantValue.GAME_SELECT_KING_TIME);
            }
        }

        /// <summary>
        /// select hero ui auto close time
        /// </summary>
        public static float BATTLE_BEGIN_CD
        {
            get
            {
                return E_ConstantValue.GetFloatValue(E_ConstantValue.BATTLE_BEGIN_CD);
            }
        }

        public static float BATTLE_CD
        {
            get
            {
                return E_ConstantValue.GetFloatValue((int)E_Constant.BATTLE_CD);
            }
        }

        /// <summary>
        /// 社交数据获取间隔
        /// </summary>
        public static float GET_SOCAIL_INFO_INTERVAL_TIME
        {
            get
            {
                return E_ConstantValue.GetFloatValue(E_ConstantValue.GET_SOCAIL_INFO_INTERVAL_TIME);
            }
        }

        /// <summary>
        /// Sets Windows to false only for Android and IPhonePlayer runtimes; the editor and desktop
        /// players get true. Because the class has a static constructor, all of its field
        /// initializers run just before the first access to any member.
        /// </summary>
        static GameConfig()
        {
            if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
            {
                Windows = false;
            }
            else
            {
                Windows = true;
            }
        }

        public static bool Windows
        {
            get;
            private set;
        }

        public static bool Focus
        {
            get;
            set;
        }

        public static bool ConnectedServer
        {
            get;
            set;
        }

        public static bool Launched
        {
            get;
            set;
        }

        /// <summary>
        /// The setter is private, so SetGameSid is the only way to change this from outside the
        /// class; it is separate from the short field sid.
        /// </summary>
        public static ushort gameSID {
            get;
            private set;
        }

        public static void SetGameSid(ushort sid)
        {
            GameConfig.gameSID = sid;
        }

        /// <summary>
        /// Resolves to GetMapName(1); the map depends on which E_GameMode member equals 1, and
        /// falls back to Map05 if none does.
        /// </summary>
        public static string TRAIN_MAP
        {
            get
            {
                return GameConfig.GetMapName(TRAIN_MODE);
            }

        }

        /// <summary>
        /// Any mode not listed, including unknown ids, falls back to Map05, the same map as SINGLE;
        /// SOLO4X4 and CARMODAL both return Map04.
        /// </summary>
        public static string GetMapName(int mode)
        {
            switch (mode)
            {
                case (int)E_GameMode.SINGLE://单人英雄
                    return "Map05";
                case (int)E_GameMode.TEAM3V3://科幻城堡3v3-1698空中竞技场
                    return "Map01";
                case (int)E_GameMode.TEAM5X5:// 科幻城堡5v5（目前的5v5）
                    return "Map03";
                case (int)E_GameMode.SOLO4X4://科幻城堡4X4
                    return "Map04";
                case (int)E_GameMode.XJZBTWO:
                    return "Map06";
                case (int)E_GameMode.TEAM1X1://1v1
                    return "Map08";
                case (int)E_GameMode.RTEAM3v3://3v3
                    return "Map09";
                case (int)E_GameMode.RTEAM2X2://2v2 3局2胜
                    return "Map02";
                case (int)E_GameMode.CARMODAL://3v3 科技车
                    return "Map04";
                case (int)E_GameMode.MAGMA://5v5点燃机枪台
                    return "Map07";
                case (int)E_GameMode.ENVIRONMENT://3v3 能量
                    return "Map10";
                default:
                    return "Map05";
            }
        }

        public static bool MirroredCamera { get; private set; }

        public static void SetMirroredCamera(bool val)
        {
            GameConfig.MirroredCamera = val;
        }

        public static float GAME_WROLD_MESSAGE_MOVE_X_SPEED = 2f;


        private static int chatMaxCountForCd = -1;
        public static int ChatMaxCountForCd
        {
            get
            {
                // -1 means "not loaded"; any other value, 0 included, is kept after the first
                // read.
                if (chatMaxCountForCd == -1)
                {
                    chatMaxCountForCd = E_ConstantValue.GetIntValue((int)E_Constant.CHAT_MAX_COUNT_FOR_CD);
                }

                return chatMaxCountForCd;
            }
        }

        private static int chatResetMaxCountBaseDeltaTime = -1;
        private static int chatResetMaxCountDeltaTime = -1;
        /// <summary>
        /// Returns base + (count - 1) * step, with both terms loaded lazily from the table. For
        /// example, with base 30 and step 10, count 1 gives 30 and count 3 gives 30 + 2 * 10 = 50.
        /// A count of 0 or less returns 0 without touching the table.
        /// </summary>
        public static int GetLeftCdForResetChatCount(int count)//聊天次数累积cd
        {
            if (count <= 0)
            {
                return 0;
            }

            if (chatResetMaxCountBaseDeltaTime == -1)
            {
                chatResetMaxCountBaseDeltaTime = E_ConstantValue.GetIntValue((int)E_Constant.CHAT_RESET_MAX_COUNT_BASE_DELTA_TIME);
            }

            if (chatResetMaxCountDeltaTime == -1)
            {
                chatResetMaxCountDeltaTime = E_ConstantValue.GetIntValue((int)E_Constant.CHAT_RESET_MAX_COUNT_DELTA_TIME);
            }

            return chatResetMaxCountBaseDeltaTime + (count - 1) * chatResetMaxCountDeltaTime;
        }

        private static List<int> mWorldCupSkins;

        public static List<int> WorldCupSkins
        {
            get
            {
                if (mWorldCupSkins == null)
                {
                    // Built on first access only; the same list instance is returned to every
                    // caller, so a change made by one caller is seen by all.
                    mWorldCupSkins = new List<int>();
                    string strValue = E_ConstantValue.GetValue(10000);
                    // Splits the table value on commas and parses each piece as an int.
                    // int.TryParse accepts surrounding whitespace, so "101, 103" works; pieces
                    // that fail are dropped, so "101,x,103" yields [101, 103] and an empty string
                    // yields an empty list.
                    string[] ssk = strValue.Split(new char[] { ',' });

                    for (int i = 0, len = ssk.Length; i < len; i++)
                    {
                        int skinId = 0;
                        if (int.TryParse(ssk[i], out skinId))
                        {
                            mWorldCupSkins.Add(skinId);
                        }
                    }
                }

                return mWorldCupSkins;
            }
        }

        private static List<int> mSummerSkins;
        public static List<int> SummerSkins
        {
            get
            {
                if (mSummerSkins == null)
                {
                    // Same parsing and caching as WorldCupSkins, from table id 10002.
                    mSummerSkins = new List<int>();
                    string strValue = E_ConstantValue.GetValue(10002);
                    string[] ssk = strValue.Split(new char[] { ',' });

                    for (int i = 0, len = ssk.Length; i < len; i++)
                    {
                        int skinId = 0;
                        if (int.TryParse(ssk[i], out skinId))
                        {
                            mSummerSkins.Add(skinId);
                        }
                    }
                }

                return mSummerSkins;
            }
        }

        private static List<int> mMusicSkins;
        public static List<int> MusicSkins
        {
            get
            {
                if (mMusicSkins == null)
                {
                    // Same parsing and caching as WorldCupSkins, from table id 10004.
                    mMusicSkins = new List<int>();
                    string strValue = E_ConstantValue.GetValue(10004);
                    string[] ssk = strValue.Split(new char[] { ',' });

                    for (int i = 0, len = ssk.Length; i < len; i++)
                    {
                        int skinId = 0;
                        if (int.TryParse(ssk[i], out skinId))
                        {
                            mMusicSkins.Add(skinId);
                        }
                    }
                }

                return mMusicSkins;
            }
        }


        private static List<int> mForbidToRoateHeroModeSkinIds;
        public static List<int> ForbidToRoateHeroModeSkinIds
        {
            get
            {
                if (mForbidToRoateHeroModeSkinIds == null)
                {
                    // Same parsing and caching as WorldCupSkins, from table id 10003.
                    mForbidToRoateHeroModeSkinIds = new List<int>();
                    string strValue = E_ConstantValue.GetValue(10003);
                    string[] ssk = strValue.Split(new char[] { ',' });

                    for (int i = 0, len = ssk.Length; i < len; i++)
                    {
                        int skinId = 0;
                        if (int.TryParse(ssk[i], out skinId))
                        {
                            mForbidToRoateHeroModeSkinIds.Add(skinId);
                        }
                    }
                }

                return mForbidToRoateHeroModeSkinIds;
            }
        }

        public static uint ROBOT_HERO_ID
        {
            get {
                // Reads the current scene mode on every access, so the result follows mode
                // changes.
                int mode = DataManager.Instance.GlobalData.CurSceneModeType;

                return (uint)GetRobotHeroID(mode);
            }
        }

        /// <summary>
        /// TEAM1X1 gets 400001; every other mode, including unknown ones, gets 400004.
        /// </summary>
        public static int GetRobotHeroID(int gameMode) {
            switch (gameMode)
            {
                case (int)E_GameMode.TEAM1X1:
                    return 400001;

                default:
                    return 400004;
            }
        }

        public static string GetHeroModelQualityStr()
        {
            // Overwrites the shared HeroModelQuality field before mapping it: 0, 1 and 2 pick
            // HMQ_L, HMQ_M and HMQ_H, and any other value returns an empty string.
            HeroModelQuality = GetViewQuality();
            string QualityStr = string.Empty;

            switch (HeroModelQuality)
            {
                case 0:
                    QualityStr = GameConfig.HMQ_L;
                    break;
                case 1:
                    QualityStr = GameConfig.HMQ_M;
                    break;
                case 2:
                    QualityStr = GameConfig.HMQ_H;
                    break;
                default:
                    break;
            }

            return QualityStr;
        }

        public static int GetViewQuality()
        {
            uint id = SystemSetLogic.ESystemSetInfoID.VIEW_QUALITY;
            PbSetting _item = SystemSetModel.ins().getSystemSetInfoByID(id);
            // With no setting entry for VIEW_QUALITY the result is E_DisplayQuality.HIGH;
            // otherwise the stored value is cast to int unchanged.
            if (_item != null)
            {
                return (int)_item.value;
            }
            else
            {
                return E_DisplayQuality.HIGH;
            }
        }

        public static EOS GetOS()
        {
            return EOS.MACOSXEDITOR;
        }

        public static int MAX_LENGTH_RUNEPAGE_NAME
        {
            get
            {
                return E_ConstantValue.GetIntValue(E_ConstantValue.MAX_LENGTH_RUNEPAGE_NAME);
            }
        }

        public static int MAX_LENGTH_REJECT_REASION
        {
            get
            {
                return E_ConstantValue.GetIntValue(E_ConstantValue.MAX_LENGTH_REJECT_REASION);
            }
        }


        /// <summary>
        /// Builds "Skill/{name}/Prefab/{effectName}"; for example ("Barik", "fx01") gives
        /// "Skill/Barik/Prefab/fx01", and the result is cached under effectName.
        /// </summary>
        public static string GetHeroExtResPath(string name, string effectName)
        {
            // The lookup ignores name, so once an effect name is cached, later calls with a
            // different name still get the first path.
            if (HeroExtResPathCache.ContainsKey(effectName))
            {
                return HeroExtResPathCache[effectName];
            }
            // When effectName does not pass Filled(), an empty string is returned and nothing is
            // cached.
            if (effectName.Filled())
            {
                string path = string.Format("Skill/{0}/Prefab/{1}", name, effectName);
                HeroExtResPathCache.Add(effectName, path);
                return path;
            }
            return string.Empty;
        }

    }
}
