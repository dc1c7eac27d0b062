namespace DRALEBEX
{
    /// <summary>
    /// Used by KPowerPackLogic, KTrdtTowerLogic.
    /// </summary>
    public static class E_ConstantValueID
    {
        public const int TRDT_Tower_Defense_Buff_Range = 0;
        public const int Power_Package_Recover = 1;
    }
}
