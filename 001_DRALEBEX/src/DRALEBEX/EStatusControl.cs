namespace DRALEBEX
{
    /// <summary>
    /// Used by MokoaXuanZhuanWaiKe, PipSkill, RuckusSkill.
    /// </summary>
    public static class EStatusControl
    {
        public const int EDashBoardShow = 0;
        public const int EDeactive = 1;
        public const int ERangeCircle = 2;
        public const int ECheckAim = 3;
        public const int EShow = 4;
    }
}
