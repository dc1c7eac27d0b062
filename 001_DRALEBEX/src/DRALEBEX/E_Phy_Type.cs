namespace DRALEBEX
{
    /// <summary>
    /// Used by KSpeedInfo.
    /// </summary>
    public static class E_Phy_Type
    {
        public const int E_BUFF_MOVE_SPEED = 0;
        public const int E_BUFF_MOVE_SPEED_ADV = 1;
    }
}
