/*
 * Computes a damage value that grows with the share of health the target has lost, then hands it
 * to child actions. Start resolves the target and takes a base value, either from the parent's
 * buff value or from the buff table. It adds an optional integer bonus, computes HitValue once and
 * fires event 1. Children read id 1 for the target and id 2 for the value.
 */
namespace DRALEBEX
{
    public class KOpBulletHpPercentHit : KInstantAction
    {
        public BulletHpPercentHitActionInfo Model;
        private KernalEntity TargetInfo;
        private LFixed HitValue;
        public KOpBulletHpPercentHit()
        {
            Model = new BulletHpPercentHitActionInfo();
            SetEditorInfo(Model);

        }

        public static void SetUp(KActionReflector R)
        {
            R.Regist<KOpBulletHpPercentHit>(ActionType.O_BULLET_HP_PERCENT_HIT, "根据已经损失的生命值百分比即时计算伤害");
        }

        protected override void OnEditorInfoChange()
        {
            Model = EditorInfo as BulletHpPercentHitActionInfo;
        }

        protected override void Start(KBaseAction parent)
        {
            base.Start(parent);
            SetParamValue(parent, Model.DescTarget, out TargetInfo);

            LFixed originValue = LFixed.zero;
            if (StringExt.Filled(Model.ParentBuffValue))
            {
                SetParamValue_Fixed(parent, Model.ParentBuffValue, out originValue);
            }
            else
            {
                // Without ParentBuffValue, the base value comes from the buff table row for
                // BuffId, evaluated for the caster.
                originValue = Fix.ToFix(BuffInstantValueHelper.GetBuffTableInstantValue(Model.BuffId, SkillInfo.CasterEntity, SkillInfo));
            }
            int additionalValue = 0;
            if (StringExt.Filled(Model.AdditionalValue))
            {
                SetParamValue_Int(parent, Model.AdditionalValue, out additionalValue);
            }

            CalculateHitValue(originValue, additionalValue);

            EventTiming(1);
        }
        private void CalculateHitValue(LFixed originValue, int additionalValue)
        {
            // The lost ratio is divided by LoseHpPercent and floored to whole steps, and each step
            // adds AddHitPercent. Example: HP ratio 0.35, LoseHpPercent 0.2, AddHitPercent 0.5,
            // origin 100, bonus 10. The lost share is 0.65, and 0.65/0.2 = 3.25 floors to 3,
            // giving 100*(3*0.5+1)+10 = 260.
            HitValue = originValue * (((1 - TargetInfo.Model.HP.GetRatio()) / Model.LoseHpPercent).floor * Model.AddHitPercent + 1) + additionalValue;
        }

        protected override CommonActionParam GetInstantActionParam(int id)
        {
            CommonActionParam result;
            result = new CommonActionParam();
            switch (id)
            {
                case 1:
                    result.O = TargetInfo;
                    break;
                case 2:
                    result = HitValue;
                    break;
            }
            return result;
        }

        protected override void Reset()
        {
            base.Reset();
            TargetInfo = null;
            HitValue = LFixed.zero;
        }
    }
}
