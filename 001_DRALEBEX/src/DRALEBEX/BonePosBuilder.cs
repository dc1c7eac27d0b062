namespace DRALEBEX
{
    /// <summary>
    /// Bones added to a BasePosBuilder base: BIP_SPINE2 is the next body point up (BODY_2, the
    /// middle); CAMERA, passed as the attach type, holds the effect to its point.
    /// </summary>
    public static class BonePosBuilder
    {
        public enum EBone
        {
            CAMERA = 0,
            BIP_SPINE2 = 1,
        }
    }
}
