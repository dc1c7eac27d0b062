namespace DRALEBEX
{
    /// <summary>
    /// Used by KOpBuff.
    /// </summary>
    public static class TDConstantData
    {
        public const int NORMAL_ATK_ADD_TALENT_ID = 0;
    }
}
