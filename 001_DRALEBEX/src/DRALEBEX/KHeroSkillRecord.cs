namespace DRALEBEX
{

    /// <summary>
    /// 技能效果记录接口封装
    /// </summary>
    public class KHeroSkillRecord
    {
        /// <summary>
        /// 技能参数配置
        /// </summary>
        public TBL.X_Skill.Data.Values Config;

        /// <summary>
        /// 使用次数
        /// </summary>
        public int UseCount;

        /// <summary>
        /// 命中次数
        /// </summary>
        public int HitCount;

        /// <summary>
        /// 当次命中英雄总数量
        /// </summary>
        public int HitHeroTotal;

        /// <summary>
        /// 当次命中炮台总数量
        /// </summary>
        public int HitBastionTotal;

        /// <summary>
        /// 当次命中机枪总数量
        /// </summary>
        public int HitSupplyTotal;

        /// <summary>
        /// 治疗量
        /// </summary>
        public int CureTotal;

        public KHeroSkillRecord()
        {
            
        }
    }
}
