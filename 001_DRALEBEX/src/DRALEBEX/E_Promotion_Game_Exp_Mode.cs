/*
 * Integer codes for the kinds of event that award experience. The promotion handlers use them as
 * the exp_typ key when reading the experience table and as the mode passed to each hero's AddExp.
 * GetGameExpModeString turns a code into a short Chinese label for display.
 */
namespace DRALEBEX
{
	public static class E_Promotion_Game_Exp_Mode
	{

		/// <summary>
		/// 1.击杀敌方英雄奖励经验/当多个英雄(6-7英雄)参与，总经验值平均分配给所有参与英雄(6-7个)。
		/// 2.助攻任何英雄（含友方），会被5秒(共享击杀类型)判定为击杀，（击杀连杀算法一致）
		/// 3.参考MOBA模式：助攻会获得经验
		/// </summary>
		public const int KILL_HERO = 0;
		
		/// <summary>
		/// 获得时间区间设定后，极少英雄提升经验（攻防回复天赋提升+活动道具炼金产生乘法属性提升+符文提升）
		/// </summary>
		public const int TIME = 1;

		/// <summary>
		/// 占点系统中，单个英雄获得( 增量比例/活动道具炼金产生乘法属性提升+符文提升)经验值
		/// </summary>
		public const int OCCUPY_POINT_RATIO = 2;

		/// <summary>
		/// 5.夺塔模式中，X时间片段,提升X(整数)经验值
		/// </summary>
		public const int OCCUPY_SUCCEED = 3;

		/// <summary>
		/// 6.在战车护送模式中，战车每移动X米，战车阵营玩家英雄提升X(整数)经验值
		/// </summary>
		public const int ESCORT_CAR_F_DISTANCE = 4;

		/// <summary>
		/// 7.在战车护送模式中，战车阵营进入激战期，战车阵营玩家提升X(整数)经验值
		/// </summary>
		public const int ESCORT_CAR_CONTEND = 5;

		/// <summary>
		/// 8.在战车护送模式中，地方战车方向反向，战车路段向后移动时，提升经验类型
		/// </summary>
		public const int ESCORT_CAR_B_DISTANCE = 6;

		/// <summary>
		/// 9.护送模式中，战车到达终点
		/// </summary>
		public const int ESOCRT_ARRIVE_TERMINAL = 7;

		/// <summary>
		/// 10.三基地模式中，摧毁补给站
		/// </summary>
		public const int DESTROY_SUPPLY_POINT = 8;

		/// <summary>
		/// 11.BOSS模式中，摧毁BOSS
		/// </summary>
		public const int KILL_BOSS = 9;

		/// <summary>
		/// 12.获取经验帮怪Xexp/连杀cxexp/血量激活（0-100）
		/// </summary>
		public const int HELP_KILL = 10;

        /// <summary>
        /// Maps a mode code to its label with a switch. Any code without a case gets the empty
        /// string set on the next line, and that includes HELP_KILL (10). For example, 3 returns
        /// the occupy-success label and 10 returns "".
        /// </summary>
        public static string GetGameExpModeString(int mode) 
        {
            string desc = string.Empty;
            switch (mode) { 
                case KILL_HERO:
                    desc = "击杀英雄";
                    break;
                case TIME:
                    desc = "游戏自然时间";
                    break;
                case OCCUPY_POINT_RATIO:
                    desc = "占点进度";
                    break;
                case OCCUPY_SUCCEED:
                    desc = "占点成功";
                    break;
                case ESCORT_CAR_F_DISTANCE:
                    desc = "车辆向前";
                    break;
                case ESCORT_CAR_CONTEND:
                    desc = "车辆争夺";
                    break;
                case ESCORT_CAR_B_DISTANCE:
                    desc = "车辆向后";
                    break;
                case ESOCRT_ARRIVE_TERMINAL:
                    desc = "车辆到达终点";
                    break;
                case DESTROY_SUPPLY_POINT:
                    desc = "摧毁补给点";
                    break;
                case KILL_BOSS:
                    desc = "击杀BOSS";
                    break;
            }
            return desc;
        }
	}
}
