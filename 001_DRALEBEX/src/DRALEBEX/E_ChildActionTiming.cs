namespace DRALEBEX
{
    /// <summary>
    /// 子原子时机ID，与DragActionInfo、EffectDelayEndActionInfo的说明一致
    /// </summary>
    public enum E_ChildActionTiming
    {
        /// <summary>
        /// START_1 and START_2 are both 1, so ToString may give either name.
        /// </summary>
        START_1 = 1,
        START_2 = 1,
        END2 = 2,
        OVER_3 = 3,
    }
}
