namespace DRALEBEX
{
    /// <summary>
    /// 炮台的属性
    /// </summary>
    public class KBastionInfo : KProperty
    {
        /// <summary>
        /// 攻击目标 id
        /// </summary>
        public int AttackTargetID;

        /// <summary>
        /// 攻击范围
        /// </summary>
        public LFixed FireRange;
    }
}
