/*
 * Stops the current skill animation on the skill's entity at a configured priority, either for the
 * upper body only or for the whole body together with its movement, and then fires the Status1
 * timing.
 */
namespace DRALEBEX
{
    public class KOpStopActionInstant : KInstantAction
    {

        public StopActionInstantActionInfo Model;

        public KOpStopActionInstant()
        {
            Model = new StopActionInstantActionInfo();
            this.SetEditorInfo(Model);
        }
        public static void SetUp(KActionReflector R)
        {
            R.Regist<KOpStopActionInstant>(E_ActionType.A_STOPACTION,"停止动作");
        }
        protected override void OnEditorInfoChange()
        {
            Model = EditorInfo as StopActionInstantActionInfo;
        }
        protected override void Start(KBaseAction parent)
        {
            base.Start(parent);
            KAnimComponent kAnimComp = SkillInfo.Entity.KAnim;
            E_KActPriority KActPriority = KernalCache.Instance.ActPriority;
            E_KActPriority.PriorityInfo priorityInfo = null;
            // Only Default and Skill_Down_1 map to a priority; any other value passes null to the
            // stop calls.
            switch (Model.Priority)
            {
                case E_ActionPriority.Default:
                    priorityInfo = KActPriority.P_Skill;
                    break;
                case E_ActionPriority.Skill_Down_1:
                    priorityInfo = KActPriority.P_Skill_Down1;
                    break;
            }
            if (Model.isOnlyUpBody)
            {
                kAnimComp.Decision.StopSkillUp(priorityInfo);
            }
            else
            {
                // Movement is stopped only on a full-body stop, when the entity has a move
                // component and Model.DontStopMove is false.
                if (SkillInfo.Entity.KMove != null && !Model.DontStopMove)
                    SkillInfo.Entity.KMove.OnStopCmd_Internal();
                kAnimComp.Decision.StopSkill(priorityInfo);
            }
            EventTiming((int)KE_EventTiming.EET_Status1, null);
        }
        protected override CommonActionParam GetInstantActionParam(int id)
        {
            return new CommonActionParam();
        }
    }
}
