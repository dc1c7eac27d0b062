/*
 * Configures a search for entities around StartPos, using SearchRange and an ExtraRange;
 * SearchRange is read according to SearchRangeType. Flags choose the sides and unit kinds, whether
 * the dead count and whether the caster is excluded. Triggers 1 to 7 fire for each kind of target
 * found, 8 when nothing is found and 9 at the end. The parameters give the nearest target, the
 * full list and its count.
 */
namespace DRALEBEX
{
    using System;

    [Serializable]
    public class FindEntityInRangeActionInfo : EditorInfoNew
    {
        /// <summary>
        /// The defaults search for enemy heroes only: IsFindEnemy and IsFindHero are true, and
        /// every other kind, teammates and the dead are false. SearchRange starts at zero.
        /// ExtraRange, SearchRangeType and IsExceptSelf keep their type defaults.
        /// </summary>
        public FindEntityInRangeActionInfo()
        {
            mId = 2070;
            StartPos = string.Empty;
            SearchRange = LFixed.zero;
            IsFindTeammate = false;
            IsFindEnemy = true;
            IsFindHero = true;
            IsFindBastion = false;
            IsFindSupply = false;
            IsFindBoss = false;
            IsFindSummon = false;
            IsFindDead = false;
            IsFindCar = false;
        }

        #region 外部生成属性

        public override string[] opportunityExplain
        {
            get
            {
                string[] arr =
                {
                    "时机id：",
                    "    id = 1 : 找到我方目标",
                    "    id = 2 : 找到敌方目标",
                    "    id = 3 : 找到炮塔",
                    "    id = 4 : 找到补给点",
                    "    id = 5 : 找到召唤物",
                    "    id = 6 : 找到Boss",
                    "    id = 7 : 找到车辆",
                    "    id = 8 : 找不到目标",
                    "    id = 9 : 结束时",
                    "参数id：",
                    "    id = 1 : 最近找到的目标(desc)",
                    "    id = 2 : 所有找到的目标列表(List<DescInfo>)",
                    "    id = 3 : 所有找到的目标数量（int）",
                };
                return arr;
            }
        }

        #endregion

        #region 内部生成属性

        [ActionAttribute("起始位置（Vec3）", "coder")]
        public string StartPos { get; set; }

        [ActionAttribute("寻找范围（米）", "designer")]
        public LFixed SearchRange { get; set; }

        /// <summary>
        /// Labelled in metres, like SearchRange.
        /// </summary>
        [ActionAttribute("额外范围（米）", "designer")]
        public LFixed ExtraRange { get; set; }

        /// <summary>
        /// Edited as an enum choice among E_Skill_Range values.
        /// </summary>
        [ActionAttribute("寻找范围 取值类型", "designer", "SearchRangeType", E_EditType.ENUM, null)]
        public E_Skill_Range SearchRangeType { get; set; }

        [ActionAttribute("是否剔除自己", "designer")]
        public bool IsExceptSelf { get; set; }

        [ActionAttribute("是否寻找我方目标", "designer")]
        public bool IsFindTeammate { get; set; }

        [ActionAttribute("是否寻找敌方目标", "designer")]
        public bool IsFindEnemy { get; set; }

        [ActionAttribute("是否寻找英雄", "designer")]
        public bool IsFindHero { get; set; }

        [ActionAttribute("是否寻找炮塔", "designer")]
        public bool IsFindBastion { get; set; }

        [ActionAttribute("是否寻找补给点", "designer")]
        public bool IsFindSupply { get; set; }

        [ActionAttribute("是否寻找Boss", "designer")]
        public bool IsFindBoss { get; set; }

        [ActionAttribute("是否寻找召唤物", "designer")]
        public bool IsFindSummon { get; set; }

        [ActionAttribute("是否寻找车辆", "designer")]
        public bool IsFindCar { get; set; }

        /// <summary>
        /// Off by default, so dead units are left out unless this is enabled.
        /// </summary>
        [ActionAttribute("是否寻找死亡目标", "designer")]
        public bool IsFindDead { get; set; }

        #endregion
    }
}
