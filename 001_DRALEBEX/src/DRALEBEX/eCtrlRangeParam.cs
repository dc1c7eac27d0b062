/*
 * Gives the two values, 0 and 1, that a range parameter kind can take.
 */
namespace DRALEBEX
{
    /// <summary>
    /// 技能指示范围的参数类型
    /// </summary>
    public enum eCtrlRangeParam
    {
        General = 0,
        TargetBase = 1,
    }
}
