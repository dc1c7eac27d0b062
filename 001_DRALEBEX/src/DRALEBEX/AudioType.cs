namespace DRALEBEX
{
    /// <summary>
    /// 实体播放声音的类别
    /// </summary>
    public static class AudioType
    {
        /// <summary>
        /// Skill is 0, so an unset int reads as Skill.
        /// </summary>
        public const int Skill = 0;
        public const int SE = 1;
        public const int IDLE = 2;
        public const int Effect = 3;
    }
}
