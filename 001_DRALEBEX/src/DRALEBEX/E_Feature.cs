namespace DRALEBEX
{
    /// <summary>
    /// Used by KCarAI.
    /// </summary>
    public static class E_Feature
    {
        public const int TalentCarBuff = 0;
    }
}
