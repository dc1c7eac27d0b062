namespace DRALEBEX
{
    /// <summary>
    /// Block types of the FunctionBlock table that GlobalFunction.IsUnBlocked takes; 7 is the
    /// hero block, as the hero detail screen passes it.
    /// </summary>
    public static class GlobalMode
    {
        public const int HERO = 7;
    }
}
