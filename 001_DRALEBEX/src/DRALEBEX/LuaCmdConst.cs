/*
 * String constants whose values equal their own names, for comparing command names as text.
 */
namespace DRALEBEX
{
    public class LuaCmdConst
    {
        public const string OPEN_MAIN_VIEW = "OPEN_MAIN_VIEW";
        public const string LOAD_ACTIVITY_CFG = "LOAD_ACTIVITY_CFG";
        public const string LOAD_ACTIVITY_EX_CFG = "LOAD_ACTIVITY_EX_CFG";
        public const string UPDATE_PLAYER_INFO = "UPDATE_PLAYER_INFO";
    }
}
