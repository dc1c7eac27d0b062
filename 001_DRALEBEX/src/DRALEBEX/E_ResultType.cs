namespace DRALEBEX
{
    /// <summary>
    /// GlobalFunction.GetBattleResult: 1 when the player's team won.
    /// </summary>
    public enum E_ResultType
    {
        RT_Win = 1,
    }
}
