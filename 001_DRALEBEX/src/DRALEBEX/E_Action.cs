namespace DRALEBEX
{
    /// <summary>
    /// Used by KOpCtrlActionMap, KOpCtrlActionParam, KOpDamagePercentValue ....
    /// </summary>
    public enum E_Action
    {
        /// <summary>
        /// Starts at 0, so a default E_Action is DescInfoPosition_FindParams_LogicPosition.
        /// </summary>
        DescInfoPosition_FindParams_LogicPosition = 0,
        DescInfoPosition_FindParams_ViewPosition = 1,
        DeathCountBombMove_FindTarget = 2,
        DamagePercentValue_FindTarget = 3,
        DamagePercentValue_FindDamageValue = 4,
        Save = 5,
        Find = 6,
        Remove = 7,
        Init = 8,
    }
}
