
/*
 * Instant action that turns how long the skill was held into a charge factor. The factor blends
 * base and maximum values for move time, fly time and damage. Fly time and damage are stored in
 * the caster's skill status under fixed keys, event 1 is raised, and all three values are exposed
 * as parameters 1 to 3.
 */
namespace DRALEBEX
{
    public class KOpAshAccumulateTime : KInstantAction
    {
        public AshAccumulateTimeActionInfo Model;

        const string FlyTimeKey = "Ash_2_FlyTimeKey";
        const string DamageKey = "Ash_2_Damage";

        LFixed MoveTime;
        LFixed FlyTime;
        LFixed Damage;

        public KOpAshAccumulateTime()
        {
            Model = new AshAccumulateTimeActionInfo(); SetEditorInfo(Model);
        }

        public static void SetUp(KActionReflector R)
        {
            R.Regist<KOpAshAccumulateTime>(E_KActionType.KOpAshAccumulateTime, "艾什蓄力数值计算");
        }

        protected override void OnEditorInfoChange()
        {
            Model = EditorInfo as AshAccumulateTimeActionInfo;
        }

        protected override void Start(KBaseAction parent)
        {
            base.Start(parent);

            // Held time is the frame count from PointDownFrame to PointUpFrame times the frame
            // time.
            var realDurationTime = (this.SkillInfo.PointUpFrame - this.SkillInfo.PointDownFrame) * GameConfig.FTime;
            var perfectTime =Fix.ToFix( SkillInfo.Record.storage_capacity__time);
            LFixed factor = realDurationTime / perfectTime;
            // Capped at 1, so holding past the full charge time gives the maximum values.
            factor = LFixed.Min(factor, LFixed.one);
            
            LFixed invFactor = LFixed.one - factor;

            // Linear blend: holding for half the full time with a base of 10 and a max of 20 gives
            // 15.
            MoveTime =  factor * Model.MaxMoveTime + invFactor * Model.BaseMoveTime;
            FlyTime = factor * Model.MaxFlyTime + invFactor * Model.BaseFlyTime;
            Damage = factor * Model.MaxDamage + invFactor * Model.BaseDamage;

            // Written to the caster's skill status so the values outlast this instant action.
            var vo = SkillInfo.Parent.SkillStatusInfo.GetVO();
            vo.SetFiexed(FlyTimeKey, FlyTime);
            vo.SetFiexed(DamageKey, Damage);

            EventTiming(1);
        }

        protected override CommonActionParam GetInstantActionParam(int id)
        {
            CommonActionParam result = new CommonActionParam();
            switch (id)
            {
                case 1:
                    result = MoveTime;
                    break;
                case 2:
                    result = FlyTime;
                    break;
                case 3:
                    result = Damage;
                    break;
            }
            return result;
        }
    }
}
