/*
 * Computes a distance-scaled damage value for one target when it starts and hands it to child
 * actions. Start measures the distance from an area center to the target; the center is a
 * parameter or, by default, the caster's position. It then feeds a base value from the buff table,
 * that distance, maxRange and the configured values into HurtFomula.F_1 and truncates the result
 * to int. It fires event 1, children read id 1 for the damage and id 2 for the target, and
 * UpdateSelf finishes on its first tick.
 */
namespace DRALEBEX
{
    public class KOpCalculateHurtValue : KBaseAction
    {
        public CalculateHurtValueActionInfo Model;

        public KOpCalculateHurtValue()
        {
            Model = new CalculateHurtValueActionInfo();
            SetEditorInfo(Model);
        }

        public static void SetUp(KActionReflector R)
        {
            R.Regist<KOpCalculateHurtValue>(ActionType.O_CALCULATE_HURT_VALUE, "计算伤害阶段");
        }

        protected override void OnEditorInfoChange()
        {
            Model = EditorInfo as CalculateHurtValueActionInfo;
        }

        protected override void Start(KBaseAction parent)
        {
            base.Start(parent);
            KernalEntity paramDescTarget = null;
            SetParamValue(parent, Model.paramDescTarget, out paramDescTarget);
            if (paramDescTarget == null)
            {
                // With no target, nothing is computed and no event fires.
                return;
            }
            Vec3 circleCenter;
            LFixed circleDistance = LFixed.zero;
            LFixed range = LFixed.zero;
            // 默认施法者
            KernalEntity casterEntity = SkillInfo.Entity;
            // 区域中心
            if (StringExt.Filled(Model.CircleCenter))
            {
                // A parameter center is read with the _Y0 variant of the reader, while the
                // target's position is used as it is.
                SetParamValue_Vec3_Y0(parent, Model.CircleCenter, out circleCenter);
            }
            else
            {
                // 默认施法者
                circleCenter = casterEntity.Transform.position;
            }

            Vec3 againstPos = paramDescTarget.Transform.position;

            circleDistance = (circleCenter - againstPos).fastMagnitude;

            range = Model.maxRange;

            // 计算伤害系数
            int id = Model.hurtBuffID;

            LFixed hurtBase = Fix.ToFix(BuffInstantValueHelper.GetBuffTableInstantValue(id, SkillInfo.CasterEntity, SkillInfo));
            // hurtBase is passed twice, as the first argument and again in the sixth slot, and
            // Model.valE goes in the last slot. The inline labels give the formula's own parameter
            // names.
            mHurtValue = (int)HurtFomula.F_1(
                    hurtBase,      // paramRelevant 基础伤害系数
                    circleDistance, // enmWhat
                    range,    // paramWhat
                    Model.valC,     // valC
                    Model.valD,     // valD
                    hurtBase,       // valE
                    Model.valE);    // dirMode

            mTargetEntity = paramDescTarget;

            EventTiming(1);
        }

        #region parameter area
        private int mHurtValue;
        private KernalEntity mTargetEntity;
        public override CommonActionParam GetParentActionParam(int id)
        {
            CommonActionParam result;
            result = new CommonActionParam();
            switch (id)
            {
                case 1:
                    result = mHurtValue;
                    break;
                case 2:
                    result.O = mTargetEntity;
                    break;
            }
            return result;
        }
        #endregion

        #region life cycle
        protected override void Reset()
        {
            base.Reset();

        }
        #endregion

        protected override KActionResult UpdateSelf()
        {
            return KActionResult.FINISHED;
        }
    }
}
