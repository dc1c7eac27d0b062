/*
 * Force-stops a skill in a single update: either this action's own skill, or the sibling skill
 * found by Model.ExcludeSkillID, optionally only while that skill is firing. It then returns
 * FINISHED, and CalculateParentAction places it directly under the root action.
 */
namespace DRALEBEX
{
    using UnityEngine;
    using DG.Tweening;

    public class KOpStopSkill : KInstantAction
    {
        public StopSkillActionInfo Model;

        public KOpStopSkill()
        {
            Model = new StopSkillActionInfo();
            this.SetEditorInfo(Model);
        }

        public static void SetUp(KActionReflector R)
        {
            R.Regist<KOpStopSkill>(E_ActionType.A_STOP_SKILL,"停止技能");
        }

        protected override void OnEditorInfoChange()
        {
            Model = EditorInfo as StopSkillActionInfo;
        }
        protected override void Start(KBaseAction parent)
        {
            base.Start(parent);
        }
        protected override KActionResult UpdateSelf()
        {
            // For this skill a stop needs NeedResetSkillState; FiringStopThisSkill adds the
            // condition that mFiring is set.
            if (Model.StopThisSkill)
            {
                KSkillInfo Context = SkillInfo;
                if (Model.FiringStopThisSkill)
                {
                    if (Context.mFiring)
                    {
                        if (Model.NeedResetSkillState)
                        {
                            Stop(Context);
                        }
                    }
                }
				else if (Model.NeedResetSkillState)
                {
                    Stop(Context);
                }
            }
            else
			{
			 	// The other skill is looked up on the parent skill list; a missing one is
			 	// tolerated because Stop returns on null.
			 	var ReferDef = SkillInfo.mParent.GetSkillInfoBySkillID(Model.ExcludeSkillID);
                var Reference = ReferDef;
                if (Model.FiringStopThisSkill)
                {
                    if (Reference != null && Reference.mFiring)
                    {
                        Stop(Reference);
                    }
                }
				else
                {
                    Stop(Reference);
                }
			}
            return KActionResult.FINISHED;
        }

        /// <summary>
        /// Force-stops the skill, clears ForceFinished afterwards, and unless
        /// DontClearFireStateStatus is set also clears the firing flag on the owner's angle status.
        /// </summary>
        private void Stop(KSkillInfo Context)
        {
            if (Context == null)
                return;
            Context.ForceStopSkill(true);
            Context.ForceFinished = false;
            if (!Model.DontClearFireStateStatus)
                Context.Parent.AngleInfo.mStatus.SetFiringFalseWhenForeceStop();
        }
        protected override CommonActionParam GetInstantActionParam(int id)
        {
            return new CommonActionParam();  
        }

        /// <summary>
        /// Ignores both given actions and reports KActionRoot.Current as the parent.
        /// </summary>
        public override KBaseAction CalculateParentAction(KBaseAction parentAction, KBaseAction fowardAction)
        {
            return KActionRoot.Current;
        }
    }

}
