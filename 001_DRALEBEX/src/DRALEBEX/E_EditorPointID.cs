namespace DRALEBEX
{
    /// <summary>
    /// 查找原子的时机ID：1找到，2未找到，3结束
    /// </summary>
    public enum E_EditorPointID
    {
        /// <summary>
        /// Starts at 1, so a default of 0 is none of these.
        /// </summary>
        Start = 1,
        NotFind = 2,
        End = 3,
    }
}
