namespace DRALEBEX
{
    /// <summary>
    /// 原子返回参数的ID
    /// </summary>
    public static class PipConst
    {
        public enum ReturnID
        {
            /// <summary>
            /// Values start at 1, so zero is not a defined return ID.
            /// </summary>
            ID1 = 1,
            ID2 = 2,
            ID3 = 3,
        }
    }
}
