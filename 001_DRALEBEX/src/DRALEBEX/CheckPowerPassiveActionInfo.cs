/*
 * A passive check that adds a skill-disabling buff when the bullet count reaches a set value. It
 * can skip the check while a target skill is active, and it can switch to an at-least comparison.
 * No timings are listed.
 */
using System;

namespace DRALEBEX
{
    /// <summary>
    /// 检测子弹达到数值，禁用技能 (被动技能原子)
    /// </summary>
    [Serializable]
    public class CheckPowerPassiveActionInfo : EditorInfoNew
    {
        public CheckPowerPassiveActionInfo()
        {
            mId = 4006;
            // Defaults to one bullet with no buff id. Both skill-related flags start off, so the
            // check runs even while another skill is active.
            BulletCount = 1;
            BuffID = 0;
            IsCheckTargetSkill = false;
            TargetSkillID = 0;
            IsExceedBulletCount = false;
        }

        public override string[] opportunityExplain
        {
            get
            {
                string[] explain = new string[]
                {

                };
                return explain;
            }
        }

        [Action("子弹数检测值这个值添加Buff", "designer")]
        public int BulletCount { get; set; }

        [Action("禁用技能的BuffID", "designer")]
        public int BuffID { get; set; }

        /// <summary>
        /// Works with TargetSkillID. When this is set, the label says nothing is checked while that
        /// skill is active.
        /// </summary>
        [Action("目标技能激活中不检测", "designer")]
        public bool IsCheckTargetSkill { get; set; }

        [Action("目标技能ID", "designer")]
        public int TargetSkillID { get; set; }

        /// <summary>
        /// When true, the label says the buff is added at or above BulletCount rather than at the
        /// exact count.
        /// </summary>
        [Action("是否大于等于检测数添加buff", "designer")]
        public bool IsExceedBulletCount { get; set; }
    }
}
