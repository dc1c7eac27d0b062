/*
 * Sets PowerCostRatio on a skill for as long as the action runs and puts it back to one on reset.
 * A positive SkillID targets that skill through the parent skill list; otherwise the running skill
 * is used. UpdateSelf keeps the action alive until reset.
 */
namespace DRALEBEX
{
    //必须插入到流程行存在的位置
    public class KOpChangePowerCostRatio : KBaseAction
    {
        public ChangePowerCostRatioActionInfo Model;

        KSkillInfo targetSkill;

        int ActionFinishTimeout = -1;

        public KOpChangePowerCostRatio()
        {
            Model = new ChangePowerCostRatioActionInfo();
            SetEditorInfo(Model);
        }

        public static void SetUp(KActionReflector R)
        {
            R.Regist<KOpChangePowerCostRatio>(E_KActionType.KOpChangePowerCostRatio, "修改扣能量比例");
        }

        protected override void OnEditorInfoChange()
        {
            Model = EditorInfo as ChangePowerCostRatioActionInfo;
        }

        protected override void Start(KBaseAction prevNode)
        {
            base.Start(prevNode);
            if (Model.SkillID > 0)
            {
                targetSkill = SkillInfo.mParent.GetSkillInfoBySkillID(Model.SkillID);
            }
            else
            {
                targetSkill = SkillInfo;
            }
            // The ratio holds only while this action runs, because Reset overwrites it.
            targetSkill.PowerCostRatio = Model.Ratio;
        }

        public override CommonActionParam GetParentActionParam(int id)
        {
            return new CommonActionParam();
        }

        protected override void Reset()
        {
            base.Reset();
            // Restores to one rather than to the earlier value, so a ratio that was set elsewhere
            // before Start is not kept.
            targetSkill.PowerCostRatio = LFixed.one;
            targetSkill = null;
        }

        protected override KActionResult UpdateSelf()
        {
            return KActionResult.CONTINUE;
        }
    }
}
