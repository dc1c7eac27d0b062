/*
 * Reports whether each game feature or mode is available. Most members are read-only properties
 * that ask FuncOpenUtils.IsOpen about one E_BlockFuncion value on every read, so nothing is cached
 * and a read reflects whatever that call returns at that moment. Two members are plain static
 * fields instead, and are set by assignment rather than by FuncOpenUtils.
 */
using UnityEngine;

namespace DRALEBEX
{
    public static class ModelActiveConfig
    {
        /// <summary>
        /// A writable static field, not a FuncOpenUtils lookup. It starts false and changes only
        /// when code assigns it.
        /// </summary>
        public static bool IsInTestModeForUS = false;
        /// <summary>
        /// Each read calls IsOpen again, so callers see a change without any refresh step.
        /// </summary>
        public static bool IsFightModelOpen { get { return FuncOpenUtils.IsOpen(E_BlockFuncion.SIMPLE_BATTLE); } }
        public static bool IsDailyTaskOpen { get { return FuncOpenUtils.IsOpen(E_BlockFuncion.DailyTaskModel); } }
        public static bool IsSignInOpen { get { return FuncOpenUtils.IsOpen(E_BlockFuncion.SIGNIN_MODEL); } }
        public static bool IsRuneOpen { get { return FuncOpenUtils.IsOpen(E_BlockFuncion.RUNE); } }
        public static bool IsFirstWinUpdateOpen { get { return FuncOpenUtils.IsOpen(E_BlockFuncion.FIRST_WIN_UPDATE); } }
        public static bool IsAutoSureStart { get { return FuncOpenUtils.IsOpen(E_BlockFuncion.AUTO_SURE_START); } }

        public static bool IsCompetiveOpen { get { return FuncOpenUtils.IsOpen(E_BlockFuncion.RANK_BATTLE); } }

        /// <summary>
        /// Nothing here combines this module flag with the individual mode flags below. Each mode
        /// flag is answered by its own block value alone.
        /// </summary>
        public static bool IsModeGameModuleOpen { get { return FuncOpenUtils.IsOpen(E_BlockFuncion.MORE_GAME_MODEL); } }
        public static bool IsModeThreeTowerOpen { get { return FuncOpenUtils.IsOpen(E_BlockFuncion.THREE_ESCORT_TOWER); } }
        public static bool IsModeOccupyCarOpen { get { return FuncOpenUtils.IsOpen(E_BlockFuncion.OCCUPY_CAR); } }
        /// <summary>
        /// This property reads the RANDOM_FIGHT block value.
        /// </summary>
        public static bool IsModeDeathMatchOpen { get { return FuncOpenUtils.IsOpen(E_BlockFuncion.RANDOM_FIGHT); } }
        public static bool IsModeTrainOpen { get { return FuncOpenUtils.IsOpen(E_BlockFuncion.TRANING_MODE); } }

        public static bool IsSettingOpen { get { return FuncOpenUtils.IsOpen(E_BlockFuncion.SystemSettingModel); } }
        public static bool IsPersonalInfoOpen { get { return FuncOpenUtils.IsOpen(E_BlockFuncion.PersonalInfoModel); } }
        public static bool IsMailOpen { get { return FuncOpenUtils.IsOpen(E_BlockFuncion.MailModel); } }
        public static bool IsFriendModeOpen { get { return FuncOpenUtils.IsOpen(E_BlockFuncion.FriendModel); } }
        public static bool IsAchivementOpen { get { return FuncOpenUtils.IsOpen(E_BlockFuncion.AchivementModel); } }
        public static bool IsBackpackOpen { get { return FuncOpenUtils.IsOpen(E_BlockFuncion.BackpackModel); } }
        public static bool IsStoreOpen { get { return FuncOpenUtils.IsOpen(E_BlockFuncion.STORE); } }
        public static bool IsRechargeOpen { get { return FuncOpenUtils.IsOpen(E_BlockFuncion.RechargeModel); } }
        public static bool IsFirstRechargeOpen { get { return FuncOpenUtils.IsOpen(E_BlockFuncion.FirstRecharge); } }

        public static bool IsPurchaseFunctionOpen { get { return FuncOpenUtils.IsOpen(E_BlockFuncion.PurchaseFunction); } }


        public static bool IsStoreFreeHeroOpen { get { return FuncOpenUtils.IsOpen(E_BlockFuncion.FreeHeroPageInStore); } }

        public static bool IsCardFunctionOpen { get { return FuncOpenUtils.IsOpen(E_BlockFuncion.CARD); } }
        public static bool IsFogOfWarFunctionOpen { get { return FuncOpenUtils.IsOpen(E_BlockFuncion.FogOfWarMode); } }

        /// <summary>
        /// Like IsInTestModeForUS, this is a plain field that any code can reassign. It starts true
        /// and is never checked against FuncOpenUtils.
        /// </summary>
        public static bool IsGuideModeOpen = true;
    }
}
