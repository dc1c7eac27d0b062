/*
 * Starts a skill animation on the caster without waiting for it to end. The configured priority
 * and play type choose whole-body, upper-body or lower-body playback with an unbounded duration.
 * Timing 1 fires in the same Start, and it fires even when an empty ActionName skips playback.
 */
namespace DRALEBEX
{
    public class KOpPlayActionInstant : KInstantAction
    {
        public PlayActionInstantActionInfo Model;


        public KOpPlayActionInstant()
        {
            Model = new PlayActionInstantActionInfo();
            SetEditorInfo(Model);
        }

        public static void SetUp(KActionReflector R)
        {
            R.Regist<KOpPlayActionInstant>(E_KActionType.KOpPlayActionInstant, "播放动作");
        }

        protected override void OnEditorInfoChange()
        {
            Model = EditorInfo as PlayActionInstantActionInfo;
        }

        protected override void Start(KBaseAction parent)
        {
            base.Start(parent);
            var actPrioritys = KernalCache.Instance.ActPriority;

            if (StringExt.Filled(Model.ActionName))
            {
                KAnimComponent ctrl = SkillInfo.Entity.KAnim;
                KAnimDecisionBase kAnimDecisionBase = ctrl.Decision;

                E_KActPriority.PriorityInfo actPriority = null;
                // Default maps to P_Skill and Skill_Down_1 maps to P_Skill_Down1. Any other value
                // passes a null priority.
                switch (Model.Priority)
                {
                    case E_ActionPriority.Default:
                        actPriority = actPriority = actPrioritys.P_Skill;
                        break;
                    case E_ActionPriority.Skill_Down_1:
                        actPriority = actPrioritys.P_Skill_Down1;
                        break;
                }

                // A playType not listed here plays nothing, but timing 1 below still fires.
                switch (Model.playType)
                {
                    case PlayActionInstantActionInfo.PlayType.WholeBody:
                        // KOpPlayAction passes zero as the time argument and ends its clip through
                        // its own timeout. Here the time argument is LFixed.maxValue.
                        kAnimDecisionBase.PlaySkill(Model.ActionName, LFixed.maxValue, actPriority);
                        break;
                    case PlayActionInstantActionInfo.PlayType.UpBody:
                        kAnimDecisionBase.PlaySkillUp(Model.ActionName, LFixed.maxValue, actPriority);
                        break;
                    case PlayActionInstantActionInfo.PlayType.Run:
                        kAnimDecisionBase.PlaySkillLow(Model.ActionName, LFixed.maxValue, actPriority);
                        break;
                }
            }
            EventTiming(1);
        }

        protected override CommonActionParam GetInstantActionParam(int id)
        {
            return new CommonActionParam();
        }
    }
}
