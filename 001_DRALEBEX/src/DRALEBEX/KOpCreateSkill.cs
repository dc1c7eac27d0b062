/*
 * Instant action that asks the skill info to create the action with ID Model.CreateActionID into
 * its entry and then fires CreateEnd.
 */
namespace DRALEBEX
{
    /// <summary>
    /// 创建技能行为库
    /// </summary>
    public class KOpCreateSkill : KInstantAction
    {
        public CreateSkillActionInfo Model;

        public KOpCreateSkill()
        {
            Model = new CreateSkillActionInfo();
            SetEditorInfo(Model);
        }

        public static void SetUp(KActionReflector R)
        {
            R.Regist<KOpCreateSkill>(E_ActionTag.KOp_CreateSkill, "创建技能原子");
        }

        protected override void OnEditorInfoChange()
        {
            Model = EditorInfo as CreateSkillActionInfo;
        }

        protected override void Start(KBaseAction parent)
        {
            base.Start(parent);
            // An ID of 0 skips both the creation and the event.
            if (Model.CreateActionID != 0)
            {
                SkillInfo.CreateToEntry_New(Model.CreateActionID);

                EventTiming((int)E_EventPoint.OptEvent_CreateEnd);
            }
        }

        protected override CommonActionParam GetInstantActionParam(int id)
        {
            // No parameters are exposed; every ID returns the default value.
            return default(CommonActionParam);
        }
    }
}
