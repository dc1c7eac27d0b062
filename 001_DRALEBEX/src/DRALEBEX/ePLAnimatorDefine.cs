namespace DRALEBEX
{
    /// <summary>
    /// 斯特里克斯站立朝向动画
    /// </summary>
    public enum ePLAnimatorDefine
    {
        /// <summary>
        /// Values start at 1, so zero matches no facing.
        /// </summary>
        StrixStandingUp = 1,
        StrixStandingDown = 2,
        StrixStandingRight = 3,
    }
}
