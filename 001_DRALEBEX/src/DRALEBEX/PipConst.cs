namespace DRALEBEX
{
    /// <summary>
    /// Used by KOpPipChangeView, KOpRandomBullet, KOpRandomChoose ....
    /// </summary>
    public enum PipConst
    {
        ReturnID = 0,
    }
}
