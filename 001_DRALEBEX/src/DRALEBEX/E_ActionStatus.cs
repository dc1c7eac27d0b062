namespace DRALEBEX
{
    /// <summary>
    /// Used by KOpCheckIsStrengthPower, KOpCheckMoving, KOpCheckNumberInRange ....
    /// </summary>
    public enum E_ActionStatus
    {
        EXECUTE_SUCCESS = 1,
        EXECUTE_FAILL = 2,
        EXECUTE_ING = 3,
    }
}
