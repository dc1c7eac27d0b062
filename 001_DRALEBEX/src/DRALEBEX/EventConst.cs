namespace DRALEBEX
{
    /// <summary>
    /// Used by KOpTalentEvent.
    /// </summary>
    public static class EventConst
    {
        public const int HURT = 0;
    }
}
