namespace DRALEBEX
{
    /// <summary>
    /// Used by DRALEBEXSkill64001, DRALEBEXSkill64208, DRALEBEXSkill64301 ....
    /// </summary>
    public static class KSKillUIDef
    {
        public const int E_COMMON = 0;
        public const int E_CONFIRM = 1;
    }
}
