/*
 * Reads a buff count from the parent's parameters, combines it with the effect index stored in the
 * user status under "OpSelectEffect", and moves the result between two bands of three, firing
 * Status1 when it switched bands and Status2 when it fell outside both. The resolved targets and
 * the final count are exposed to child actions as parameters 1 to 3.
 */
using System;

namespace DRALEBEX
{
    /// <summary>
    /// strix 专用，用来检测技能是否发生了改变
    /// </summary>
    public class KOpStrixSkillChange : KInstantAction
    {
        public StrixSkillChangeActionInfo Model;
        private KernalEntity mDescTarget;
        private KernalEntity mTransTarget;

        private int mBuffCount;

        public KOpStrixSkillChange()
        {
            Model = new StrixSkillChangeActionInfo();
            this.SetEditorInfo(Model);
        }

        public static void SetUp(KActionReflector R)
        {
            R.Regist<KOpStrixSkillChange>(E_ActionType.A_Strix_SKILL_CHANGE, "检测strix 技能改变");
        }

        protected override void OnEditorInfoChange()
        {
            Model = EditorInfo as StrixSkillChangeActionInfo;
        }

        protected override void Start(KBaseAction parent)
        {
            base.Start(parent);
            mBuffCount = 0;
            SetParamValue(parent, Model.DescTarget, out mDescTarget);
            // TransTarget is optional; when it is not filled mTransTarget stays null.
            if (Model.TransTarget.Filled())
            {
                SetParamValue(parent, Model.TransTarget, out mTransTarget);
            }
            SetParamValue_Int(parent, Model.BuffCount, out mBuffCount);
            // A count of zero or less stops here without firing any timing.
            if (mBuffCount <= 0)
            {
                return;
            }

            var userStatus = SkillInfo.GetUserStatus();
            var sls = userStatus["OpSelectEffect"] as KOpSelectEffect;
            int effectId = 0;
            // Without a stored selection effectId stays 0 and the count is used as is; a stored
            // index of 0 or less ends without a timing.
            if (sls != null)
            {
                effectId = sls.effectIndex;
                if (effectId <= 0)
                {
                    return;
                }
            }
            // The larger of the stored index and the parameter count wins; for example an index of
            // 4 and a count of 2 give 4.
            mBuffCount = Math.Max(effectId, mBuffCount);
            var buffCount = 3;
            // Bands: 1 to 3 move up by 3 and 4 to 6 move down by 3. Example: count 2 becomes 5,
            // count 5 becomes 2, and count 7 stays 7 and fires Status2.
            if (mBuffCount > 0 && mBuffCount < buffCount + 1)
            {
                mBuffCount += buffCount;
                this.EventTiming((int)KE_EventTiming.EET_Status1);
            }
            else if (mBuffCount > buffCount && mBuffCount < 2 * buffCount + 1)
            {
                mBuffCount -= buffCount;
                this.EventTiming((int)KE_EventTiming.EET_Status1);
            }
            else
            {
                this.EventTiming((int)KE_EventTiming.EET_Status2);
            }

        }

        protected override CommonActionParam GetInstantActionParam(int id)
        {
            CommonActionParam result = new CommonActionParam();

            switch (id)
            {
                case 1: { result.O = mDescTarget; break; }
                // Id 2 returns the count after the band shift.
                case 2: { result = mBuffCount; break; }
                case 3: { result.O = mTransTarget; break; }
				
            }
            return result;
        }

        protected override void Reset()
        {
            base.Reset();
            mDescTarget = mTransTarget = null;
            mBuffCount = 0;
        }
    }
}
