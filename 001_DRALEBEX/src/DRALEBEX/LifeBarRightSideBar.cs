/*
 * Fills one image with the power share of one of the player's skills, as a right-side part of the
 * life bar.
 */
using UnityEngine.UI;

namespace DRALEBEX
{
    public class LifeBarRightSideBar : LifeBarRightSideBase
    {
        public Image mBar;

        private bool mDisposed;
        /// <summary>
        /// Stays -1 until Init runs, and UpdateSelf does nothing before then.
        /// </summary>
        private int mSkillIndex = -1;

        private void SetValue(float value)
        {
            if (mBar != null)
            {
                mBar.fillAmount = value;
            }
        }

        public override void Init(ViewEntity entity, int skillIndex)
        {
            mSkillIndex = skillIndex;
        }

        /// <summary>
        /// Skips non-players, an index past the end of the skill list, and a null skill. Otherwise
        /// the fill is PowerCurrent / PowerMax; for example, 30 of 120 gives 0.25.
        /// </summary>
        public override void UpdateSelf(ViewEntity entity)
        {
            if (mSkillIndex < 0)
            {
                return;
            }

            if (!entity.Model.IsPlayer())
            {
                return;
            }

            var skills = entity.Model.UiInfo.SkillsInfo;
            if (mSkillIndex >= skills.Count)
            {
                return;
            }

            VSkillInfo skill = skills[mSkillIndex];
            if (skill == null)
            {
                return;
            }

            SetValue(skill.PowerCurrent / skill.PowerMax);
        }

        public override void Dispose()
        {
            if (mDisposed) return; mDisposed = true;

            mBar = mBar.TryDispose();
        }
    }
}
