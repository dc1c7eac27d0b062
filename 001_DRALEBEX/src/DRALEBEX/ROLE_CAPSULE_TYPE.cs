namespace DRALEBEX
{
    /// <summary>
    /// These values select the collider returned by DescInfo.GetRoleCapsuleCollider. Any other
    /// value yields null.
    /// </summary>
    public class ROLE_CAPSULE_TYPE
    {
        /// <summary>
        /// 受击碰撞体
        /// </summary>
        public const int HIT = 1;
        /// <summary>
        /// 移动碰撞体
        /// </summary>
        public const int MOVE = 2;
    }
}
