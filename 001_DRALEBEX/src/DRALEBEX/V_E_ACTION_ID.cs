namespace DRALEBEX
{
    /// <summary>
    /// Used by KOpCassieAddTag, KOpCassieTag.
    /// </summary>
    public static class V_E_ACTION_ID
    {
        public const int V_E_TAG_ADD_TAG_DURATION_SECTION = 3018;
        public const int V_E_TAG_ADD_TAG_SECTION = 3019;
    }
}
