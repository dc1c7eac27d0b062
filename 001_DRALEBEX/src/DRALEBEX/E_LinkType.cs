namespace DRALEBEX
{
    /// <summary>
    /// Used by KTrdtTowerLogic.
    /// </summary>
    public static class E_LinkType
    {
        public const int Follow = 0;
    }
}
