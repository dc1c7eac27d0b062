namespace DRALEBEX
{
    /// <summary>
    /// Used by KOpBulletHitEffect.
    /// </summary>
    public static class AttachPointType
    {
        public const int BIND_POINT = 0;
    }
}
