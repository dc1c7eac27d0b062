namespace DRALEBEX
{
    /// <summary>
    /// 技能使用方式
    /// </summary>
    public class SKILL_USE_TYPE
    {
        /// <summary>
        /// 默认为摇杆所在方向，人物面向方向或判定方向
        /// </summary>
        public const int DEFAULT = 0;

        /// <summary>
        /// 优先向下，如果没有选中对象则向摇杆方向
        /// </summary>
        public const int DOWN_USE = 1;

        /// <summary>
        /// 优先向上，如果没有选中对象则向摇杆方向
        /// </summary>
        public const int UP_USE = 2;

        /// <summary>
        /// 优先向下，没有则向上，再没有就按摇杆方向
        /// </summary>
        public const int DOWN_TO_UP_USE = 3;
    }
}
