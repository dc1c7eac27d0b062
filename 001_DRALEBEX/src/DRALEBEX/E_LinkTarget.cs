namespace DRALEBEX
{
    /// <summary>
    /// Used by KTrdtTowerLogic.
    /// </summary>
    public static class E_LinkTarget
    {
        public const int Hang0 = 0;
    }
}
