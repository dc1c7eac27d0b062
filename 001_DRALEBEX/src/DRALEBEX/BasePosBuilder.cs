namespace DRALEBEX
{
    /// <summary>
    /// The base of an attach point id (E_AttachPoint's order): BODY is the body's first point,
    /// and a bone of BonePosBuilder added to it picks the points above it.
    /// </summary>
    public static class BasePosBuilder
    {
        public enum EBasePos
        {
            BODY = 2,
        }
    }
}
