/*
 * Deducts power from a skill when started, either this skill or a sibling found through the parent
 * by ConsumeSkillID. The amount comes from a per-frame rate, the full cost or a fraction of the
 * cost, and a shortfall fires ConsumePowerFail instead of deducting.
 */
namespace DRALEBEX
{
    public class KOpConsumePower : KInstantAction
    {
        public ConsumePowerActionInfo Model;

        private LFixed mPowerRatio;

        public KOpConsumePower()
        {
            Model = new ConsumePowerActionInfo();
            SetEditorInfo(Model);
        }

        public static void SetUp(KActionReflector R)
        {
            R.Regist<KOpConsumePower>(E_KActionType.KOpConsumePower, "使用技能扣除能量");
        }

        protected override void OnEditorInfoChange()
        {
            Model = EditorInfo as ConsumePowerActionInfo;
        }

        protected override void Start(KBaseAction parent)
        {
            base.Start(parent);
            mPowerRatio = Model.ConsumePowerRatio;
            KSkillInfo dest = null;
            if (Model.ConsumeSkillID == 0)
            {
                dest = SkillInfo;
            }
            else
            {
                // If the id is not found, dest stays null and nothing is deducted.
                KSkillInfo parentSkill = SkillInfo.mParent.GetSkillInfoBySkillID(Model.ConsumeSkillID);
                if (parentSkill != null)
                {
                    dest = parentSkill;
                }
            }
            // A non-zero talent value replaces the configured ratio as a percentage: a talent
            // value of 50 gives a ratio of 0.5.
            if (Model.TalentChange && dest != null)
            {
                var talent = SkillInfo.Entity.Model.AllTalents.GetTalentByID(Model.TalentId);
                if (talent != null)
                {
                    LFixed talentNumber = talent.Value;
                    if (talentNumber != LFixed.zero)
                    {
                        mPowerRatio = talentNumber/LFixed._100;
                    }
                }
            }

            if (dest != null)
            {
                // A positive ConsumePowerValue is a rate scaled by one frame: 10 with a frame time
                // of 0.05 needs and deducts 0.5.
                if (Model.ConsumePowerValue.L > 0)
                {
                    LFixed threshold = (Model.ConsumePowerValue*GameConfig.FTime);
                    if (dest.Power.Current >= threshold)
                    {
                        dest.ConsumePowerValue(Model.ConsumePowerValue*GameConfig.FTime);
                    }
                    else
                    {
                        EventTiming((int) KBaseAction.TriggerEvent.ConsumePowerFail, null);
                    }
                }
                else if (mPowerRatio == LFixed.zero || mPowerRatio == LFixed.one)
                {
                    dest.ConsumePower();
                }
                else
                {
                    if (dest.Power.Current >= dest.PowerCost * mPowerRatio)
                    {
                        dest.ConsumePower(mPowerRatio);
                    }
                    else
                    {
                        EventTiming((int) KBaseAction.TriggerEvent.ConsumePowerFail, null);
                    }
                }
            }
            // Completed fires in every case, including a failed deduction or a skill that was not
            // found.
            EventTiming((int) KBaseAction.TriggerEvent.Completed, null);
        }

        protected override void Reset()
        {
            base.Reset();
            mPowerRatio = LFixed.zero;
        }
    }
}
