
/*
 * Instant check that succeeds when the missing power (maximum minus current) is no larger than a
 * share of the maximum, and fails otherwise. Start reads the optional hit target and both power
 * values from the parent action. It scales the maximum by the config's StrengthPower ratio, rounds
 * up, and compares. No event fires when the skill has no parent, config data or hero config. The
 * hit target is passed on to later actions as parameter 1.
 */
namespace DRALEBEX
{
    //强化能量本源原子--检测强化能量是否为最大值 
    public class KOpCheckIsStrengthPower : KInstantAction
    {
        public CheckIsStrengthPowerActionInfo Model;
        private KernalEntity mHitTarget = null;

        public KOpCheckIsStrengthPower()
        {
            Model = new CheckIsStrengthPowerActionInfo();
            this.SetEditorInfo(Model);
        }

        public static void SetUp(KActionReflector R)
        {
            R.Regist<DRALEBEX.KOpCheckIsStrengthPower>(EActionType.KOpCheckIsStrengthPower, "检测是否为强化能量值");
        }

        protected override void OnEditorInfoChange()
        {
            this.Model = this.EditorInfo as CheckIsStrengthPowerActionInfo;
        }

        protected override void Reset()
        {
            base.Reset();
            this.mHitTarget = null;
        }

        protected override void Start(KBaseAction parent)
        {
            base.Start(parent);
            if (StringExt.Filled(Model.HitTarget))
            {
                //获取传入的目标实体
                this.SetParamValue(parent, Model.HitTarget, out mHitTarget);
            }

            // The whole check is skipped, with no success or failure event, unless all three of
            // these links exist.
            if (SkillInfo.Parent != null && SkillInfo.Parent.ConfigData != null && SkillInfo.Parent.ConfigData.HeroConfig != null)
            {
                LFixed nowPower = LFixed.zero;
                base.SetParamValue_Fixed(parent, Model.PowerNow, out nowPower);

                LFixed maxPower = LFixed.zero;
                base.SetParamValue_Fixed(parent, Model.PowerMax, out maxPower);

                LFixed power = SkillInfo.Parent.ConfigData.StrengthPower;
                // The threshold is rounded up. A ratio of 0.3 gives 30 for a maximum of 100, and
                // 31.5 ceiled to 32 for a maximum of 105.
                LFixed strengthPower = (Fix.ToFix((power * maxPower).ceil));
                LFixed currentPower = maxPower - nowPower;

                // Example: maximum 100 and threshold 30. Current 75 leaves 25 missing and
                // succeeds; current 65 leaves 35 and fails. Exactly 30 missing succeeds.
                if (currentPower > strengthPower)
                {
                    EventTiming((int)E_ActionStatus.EXECUTE_FAILL, null);
                    return;
                }
                else
                {
                    EventTiming((int)E_ActionStatus.EXECUTE_SUCCESS, null);
                    return;
                }
            }
        }

        protected override CommonActionParam GetInstantActionParam(int id)
        {
            CommonActionParam paramRet = new CommonActionParam();
            switch (id)
            {
                case 1: paramRet.O = this.mHitTarget; break;
            }
            return paramRet;
        }
    }
}
