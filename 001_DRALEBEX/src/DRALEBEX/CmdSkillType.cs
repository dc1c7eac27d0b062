namespace DRALEBEX
{
    /// <summary>
    /// Used by MaldambaSkill_HuiFuZhiLing, MaldambaSkill_HuiFuZhiLing_Card, MaldambaSkill_KongJuSheLing ....
    /// </summary>
    public static class CmdSkillType
    {
        /// <summary>
        /// PointDown is 0, the value of an unset int. PointUp is 2, not 1.
        /// </summary>
        public const int PointDown = 0;
        public const int DirAll = 1;
        public const int PointUp = 2;
        public const int Continue = 3;
        public const int FingerUp = 4;
        public const int DragCancel = 5;
        public const int DirCenter = 6;
    }
}
