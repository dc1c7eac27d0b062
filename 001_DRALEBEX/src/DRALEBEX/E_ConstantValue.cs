namespace DRALEBEX
{
    /// <summary>
    /// 固定值id，对应X_ConstantValue表
    /// </summary>
    public class E_ConstantValue
    {
        /// <summary>
        /// 小地图光点存在时间（秒）
        /// </summary>
        public const int MINIMAP_LIGHT_TIPS_TIME = 1;

        /// <summary>
        /// 车辆位置箭头
        /// </summary>
        public const int CAR_LOCATION_ARROW = 2;

        /// <summary>
        /// 在草丛里隐藏逗留xx毫秒x
        /// </summary>
        public const int HIDING_IN_GRASS_TIME = 3;

        /// <summary>
        /// 玩家自己头顶可以发送的特殊消息持续时间?(单位：秒)
        /// </summary>
        public const int MINIMAP_SPECAIL_CHAT_TIME = 10;

        ///// <summary>
        ///// 施放技能后等待时间（秒？）
        ///// </summary>
		public const int GUIDE_AFTER_USESKILL_WAIT = 17;
        ///// <summary>
        ///// 移动镜头时间（秒）
        ///// </summary>
		public const int GUIDE_MOVE_CAMERA_TIME = 18;
        ///// <summary>
        ///// 移动到点击技能按钮后等待时间
        ///// </summary>
		public const int GUIDE_AFTER_MOVE_CAMERA_WAIT = 19;
        ///// <summary>
        ///// 移摇杆后等待时间（秒）
        ///// </summary>
		public const int GUIDE_AFTER_MOVE_JOYSTICK = 21;
        //培训中，小地图时间
        public const int GUIDE_ARROW_GIFT_ID = 22;
        /// <summary>
        /// 引导_夺萌宠 --收萌宠速度条速度 （ 每秒增加的百分比）
        /// </summary>
        public const int GUIDE_OCCPY_SPEED = 23;


        /// <summary>
        /// 补给站__加血Buff加成_每种Buff...
        /// </summary>
        public const int SUPPLY_HP_BUFF = 28;

        /// <summary>
        /// 补给站HP_BUFF各种重置时间 (秒）
        /// </summary>
        public const int SUPPLY_RESET_TIME = 31;
        // 各种HP_BUFF重置时间 (秒）
        public const int HP_BUFF_RESET_TIME = 32;
        //炮台被击中提示冷却时间 (秒）
        public const int BASTION_HIT_TIPS_GAP = 33;
        //补给站复活时间(秒） 
        public const int SUPPLY_RELIVE_TIME = 34;
        //持续加血buff  查询间隔
        public const int SUPPLY_CONTINUE_BUFF_CHECK_GAP = 35;
        //持续加血buff 的ID
        public const int SUPPLY_CONTINUE_BUFF_ID = 36;
        //近期范围
        public const int SUPPLY_BIG_BUFF_RANGE = 37;
        //远期范围
        public const int SUPPLY_SIMPLE_BUFF_RANGE = 38;

        ///// <summary>
        ///// 引导_移动镜头对准自己时间（秒）
        ///// </summary>
		public const int GUIDE_MOVE_TO_PLAYER_TIME = 57;
        ////头顶提示气泡停留10秒
        public const int GUIDE_HEAD_TIPS_STAY_TIME = 58;
        ///// <summary>
        ///// 选英雄cd时间（秒）
        ///// </summary>
		public const int GAME_SELECT_HERO_CD = 63;
        ///// <summary>
        ///// 选英雄霸主时间（秒）
        ///// </summary>
		public const int GAME_SELECT_KING_TIME = 6002;
        ///// <summary>
        ///// 信息内容长度上限
        ///// </summary>
		public const int MAX_CHAT_MSG_CHAR_COUNT = 82;
        ///// <summary>
        ///// 第几次战场进入引导
        ///// </summary>
		public const int BATTLE_GUIDE_STEP = 84;

        ///// <summary>
        ///// 计算是不是需要add血瓶的时间间隔 2 s
        ///// </summary>
        public const int HP_BUFF_CHECK_FRAME = 89;

        ///// <summary>
        ///// 血瓶增加的Buff范围
        ///// </summary>
        public const int HP_BUFF_RADIUS = 91;

        ///// <summary>
        ///// 上阵时间1
        ///// </summary>
        public const int FIGHTING_TIME1 = 92;

        ///// <summary>
        ///// 上阵时间2
        ///// </summary>
        public const int FIGHTING_TIME2 = 93;

        /// <summary>
        /// 狙击边境模式瞄准镜停留时间
        /// </summary>
        public const int GAME_CARMODE_ADDITIONAL_TIME = 94;
       
        /// <summary>
        /// 瞄准镜范围
        /// </summary>
        public const int GAME_CARMODE_NOTE_DISTANCE = 95;
        ///// <summary>
        ///// 开战标识符倒计时
        ///// </summary>
        public const int BATTLE_BEGIN_CD = 96;
        ///// <summary>
        ///// 大厅首场胜利开局倒计时
        ///// </summary>
        public const int FIRST_WIN_CD = 97;
        ///// <summary>
        ///// 摇杆半径(px)
        ///// </summary>
        public const int JOYSTICK_HALF_RADIUS = 98;
        ///// <summary>
        ///// 多杀seconds内生效
        ///// </summary>
        public const int CONTINUE_KILL = 99;
        ///// <summary>
        ///// 助攻有效时间
        ///// </summary>
        public const int ASSISTANT_TIME = 100;
        ///// <summary>
        ///// 昵称长度上限 16个字符 33个字节
        ///// </summary>
        public const int MAX_LENGTH_CHAR_NAME = 101;
        ///// <summary>
        ///// 符文页名长度上限 16个字符 33个字节
        ///// </summary>
        public const int MAX_LENGTH_RUNEPAGE_NAME = 102;
        ///// <summary>
        ///// 拉黑原因长度上限 16个字符 33个字节
        ///// </summary>
        public const int MAX_LENGTH_REJECT_REASION = 103;

        ///// <summary>
        ///// 开始反回城倒计时读条0.5終了切换英雄選出画面
        ///// </summary>
        public const int READY_TO_SELECT_HERO = 104;

        ///// <summary>
        ///// 战场总时间 1000 * 60 * 25
        ///// </summary>
        public const int BATTLE_TOTAL_TIME = 105;

        ///// <summary>
        ///// 单人获得社交信息的时间间隔（毫秒）
        ///// </summary>
        public const int GET_SOCAIL_INFO_INTERVAL_TIME = 106;
        ///// <summary>
        ///// 胜利总积分
        ///// </summary>
        public const int GAME_SCORE_MAX = 107;

        /// <summary>
        /// 行商小队模式积分总数量 int
        /// </summary>
        public const int GAME_OCCUPY_CAR_SCORE_MAX = 120;


        /// <summary>
        /// 边境之宝个人采集石头数量要求 int
        /// </summary>
        public const int GAME_GEM_STONE_LIMIT = 121;

        /// <summary>
        /// 边境之宝个人采集石头持续时间 int
        /// </summary>
        public const int GAME_GEM_WIN_COUNT_DOWN = 122;

        /// <summary>
        /// 行商小队模式 每过<gap/>秒出现阻碍者持续时间x
        /// </summary>
        public const int OCCUPY_CAR_ZHANGAI_PLAY_TIME = 1076;
        /// <summary>
        /// 允许触发引导的开始时间 int
        /// </summary>
        public const int GUIDE_TRIGGER_BEGIN = 123;

        /// <summary>
        /// 允许触发引导的开始时间 int
        /// </summary>
        public const int GUIDE_TRIGGER_END = 124;

        /// <summary>
        /// 边境之宝 ♂倒计时刷新感叹号的无敌时间
        /// </summary>
        public const int OCCUPY_REFRESH_WUDI_TIME = 125;

        /// <summary>
        /// 炮台提供的额外buff
        /// </summary>
        public const int BASTION_EXTRA_BUFF = 201;
        /// <summary>
        /// 辅助塔提供的额外buff
        /// </summary>
        public const int SUPPLY_EXTRA_BUFF = 202;
        /// <summary>
        /// BOSS提供的额外buff
        /// </summary>
        public const int BOSS_EXTRA_BUFF = 203;

        // 行商小队模式地图上积分的间隔时间
        public const int GAME_OCCUPY_ADDITIONAL_TIME = 206;

        /// <summary>
        /// 低于此值ping无，表现为满格
        /// </summary>
        public const int PING_SIMPLE = 135;
        /// <summary>
        /// 大于此值ping红，表现为无格
        /// </summary>
        public const int PING_BAD = 136;

        /// <summary>
        /// 多杀时间限制
        /// </summary>
        public const int MULTI_TIME_KILL = 3000;
        /// <summary>
        /// 敏感词长度下限
        /// </summary>
        public const int SENSITIVE_MIN = 3001;
        /// <summary>
        /// 敏感词长度上限
        /// </summary>
        public const int SENSITIVE_MAX = 3002;

        /// <summary>
        /// 特殊英雄id，用来记录广告金色面板的开启
        /// </summary>
        public const int SPECIAL_HERO_ID = 500;

        /// <summary>
        /// 评价分享的配置
        /// </summary>
        public const int RATE_APP_CONFIG = 9000;

        /// <summary>
        /// 怪王战场怪王最终血量
        /// </summary>
        public const int KING_EXTRA_HP = 9001;
        /// <summary>
        /// 前后台切换时间
        /// </summary>
        public const int BACKGROUND_TO_FRONT_TIME = 9002;
        /// <summary>
        /// 怪王战场怪王转换
        /// </summary>
        public const int KING_CHANGE_PERIOD = 9003;
        /// <summary>
        /// 怪王战场怪王转换时血量比例
        /// </summary>
        public const int KING_HP_RATIO = 9005;

        public const int GOLD_REWARD_UPPER = 126;
        public const int EXP_REWARD_UPPER = 127;
        public const int MiniMap_Tower_Warning_In_Seconds = 128;
        public const int MiniMap_Tower_WarningShow_Time_In_Seconds = 129;
        public const int PVP_WAN_PAO_QI_MING_DISPLAY_COUNTDOWN_UI_SECODNE = 130;
        public const int DC_Bourn_StartBuffId = 131;

        /// <summary>
        /// Whether a limited-time hero not yet owned may be used in matching and in rank (above 0).
        /// </summary>
        public enum Value
        {
            LIMITED_TIME_HERO_MATCH = 9006,
            LIMITED_TIME_HERO_RANK = 9007,
        }

        /// <summary>
        /// Ids are keys into the X_ConstantValue table, not values. An id missing from the table
        /// returns an empty string, which the typed getters below turn into zero.
        /// </summary>
        public static string GetValue(int id)
        {
            if (TBL.X_ConstantValue.Data.map.ContainsKey(id))
            {
                return TBL.X_ConstantValue.Data.map[id].val;
            }
            return string.Empty;
        }

        /// <summary>
        /// A missing or empty entry gives 0. Text that is present but not a valid float makes
        /// float.Parse throw.
        /// </summary>
        public static float GetFloatValue(int id)
        {
            var resValue = GetValue(id);
            if (resValue.Filled())
                return float.Parse(resValue, System.Globalization.CultureInfo.InvariantCulture);
            else
                return 0;
        }

        /// <summary>
        /// Same rule as GetFloatValue, but parsed straight into fixed point. An empty entry gives
        /// LFixed.zero.
        /// </summary>
        public static LFixed GetFloatLFixedValue(int id)
        {
            var resValue = GetValue(id);
            if (resValue.Filled())
                return LFixed.Parse(resValue);
            else
                return LFixed.zero;
        }

        /// <summary>
        /// A missing entry gives 0. A decimal text such as "1.5" makes int.Parse throw, so ids read
        /// with this getter must hold whole numbers.
        /// </summary>
        public static int GetIntValue(int id)
        {
            var resValue = GetValue(id);
            if (resValue.Filled())
                return int.Parse(resValue);
            else
                return 0;
        }

        /// <summary>
        /// Parses as int first, so any fraction in the table is rejected before conversion to fixed
        /// point.
        /// </summary>
        public static LFixed GetIntLFixedValue(int id)
        {
            int intValue = GetIntValue(id);
            return Fix.ToFix(intValue);
        }

        /// <summary>
        /// A missing entry gives 0. Negative text makes uint.Parse throw, so ids read here must
        /// hold non-negative whole numbers.
        /// </summary>
        public static uint GetUIntValue(int id)
        {
            var resValue = GetValue(id);
            if (resValue.Filled())
                return uint.Parse(resValue);
            else
                return 0;
        }

        /// <summary>
        /// Converts through the uint getter, so the same non-negative whole-number rule applies.
        /// </summary>
        public static LFixed GetUIntLFixedValue(int id)
        {
            uint intValue = GetUIntValue(id);
            return Fix.ToFix(intValue);
        }

    }
}
