/*
 * Waits for the surrounding skill to end. When it is reset, it fires ID_1 to the action root and
 * force-stops the skill. It uses the base UpdateSelf. CalculateParentAction attaches it to the
 * previous action's parent only when that parent is a KSkillEntry, and returns null otherwise.
 */
using UnityEngine;

namespace DRALEBEX
{
    /// <summary>
    /// 等待技能结束
    /// </summary>
    public class KOpWaitSkillStop : KBaseAction
    {

        public WaitSkillStopActionInfo Model;

        public KOpWaitSkillStop()
        {

            Model = new WaitSkillStopActionInfo();
            this.SetEditorInfo(Model);

        }

        public static void SetUp(KActionReflector R)
        {
            R.Regist<KOpWaitSkillStop>(ActionIndex.WAIT_SKILL_STOP, "等待技能结束阶段");
        }

        protected override void OnEditorInfoChange()
        {
            Model = this.EditorInfo as WaitSkillStopActionInfo;

        }


        protected override void Reset()
        {
            base.Reset();

        }

        protected override void OnBeforeReset()
        {
            // ID_1 is sent to the root before the stop, and unconditionally, whereas the stop runs
            // only when SkillInfo is set.
            EventTiming(ActionEvent.EVENT_ACT_WAIT_SKILL_STOP_ID_1, KCache.ActionRoot);
            if (SkillInfo != null)
            {
                SkillInfo.ForceStopSkill(true);
                // ForceFinished is cleared right after the forced stop.
                SkillInfo.ForceFinished = false;
            }
        }

        public override KBaseAction CalculateParentAction(KBaseAction parentAction, KBaseAction fowardAction)
        {
            if (fowardAction.ActionParent is KSkillEntry)
                return fowardAction.ActionParent;

            return null;
        }
    }
}
