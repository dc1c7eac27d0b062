namespace DRALEBEX
{
    /// <summary>
    /// Used by KOpBuff.
    /// </summary>
    public static class E_EffectType
    {
        public const int BT_DeBuff = 0;
    }
}
