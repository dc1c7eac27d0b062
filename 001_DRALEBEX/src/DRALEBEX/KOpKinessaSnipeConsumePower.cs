/*
 * Fires event 1 once at start when the skill's owner lacks the buff Model.SignID; when that buff
 * is present the action does nothing more.
 */
using DRALEBEX;

namespace DRALEBEX
{
    public class KOpKinessaSnipeConsumePower:KInstantAction
    {
        public KinessaSnipeConsumePowerActionInfo Model;

        public KOpKinessaSnipeConsumePower()
            : base()
        {
            Model = new KinessaSnipeConsumePowerActionInfo();
            this.SetEditorInfo(Model);
        }

        public static void SetUp(KActionReflector R)
        {
            R.Regist<KOpKinessaSnipeConsumePower>(E_KActionType.KOpKinessaSnipeConsumePower, "凯妮莎狙击扣除能量逻辑");
        }

        protected override void OnEditorInfoChange()
        {
            Model = this.EditorInfo as KinessaSnipeConsumePowerActionInfo;
        }

        protected override void Start(KBaseAction parent)
        {
            base.Start(parent);

            KernalEntityModel model = SkillInfo.Parent;
            // Event 1 is the branch taken only without the sign buff, as the existing remark says,
            // so its action is skipped while the buff is held.
            if (!model.AllBuffs.HasBuff(Model.SignID))//不再执行获取对象的动作
            {
                EventTiming(1);
            }
        }
    }
}
