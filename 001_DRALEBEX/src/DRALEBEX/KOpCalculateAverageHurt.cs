/*
 * Adds up the damage a target entity takes over repeating time windows and exposes the running
 * total to child actions. Start resolves the target, defaulting to the skill's own entity, sets
 * the caster's hurt-threshold flag and registers for "25" notifications on the target. Each such
 * message adds its damage to mHurtTotal. UpdateSelf advances a timer by the fixed frame time; at
 * the end of each DuringTime window it fires event 1 and then clears the total. Reset unregisters
 * the listener.
 */
namespace DRALEBEX
{
    public class KOpCalculateAverageHurt : KBaseAction
    {
        public AverageHurtActionInfo Model;

        public KOpCalculateAverageHurt()
        {
            Model = new AverageHurtActionInfo();
            SetEditorInfo(Model);
        }

        public static void SetUp(KActionReflector R)
        {
            R.Regist<KOpCalculateAverageHurt>(ActionType.O_CALCULATE_AVERAGE_HURT, "计算免伤值");
        }

        protected override void OnEditorInfoChange()
        {
            Model = EditorInfo as AverageHurtActionInfo;
        }

        public override void OnMessage(ref EventArgumentsF e)
        {
            switch (e.type)
            {
                case "25":
                    OnValueChange(ref e);
                    break;
            }
        }

        #region parameter
        private int mHurtTotal;
        private KernalEntity targetEntity;
        private KernalEntityModel mTargetModel;
        private LFixed mElapsedTime;
        private LFixed mTotalTime;
        private void OnValueChange(ref EventArgumentsF e)
        {
            if (mTargetModel != null)
            {
                ThreeValue valueChange = e.param as ThreeValue;
                // The message carries the entity ID in b and the amount in c, both truncated to
                // int. Messages about other entities are ignored.
                int targetId = (int)valueChange.b.L;
                int hurtValue = (int)valueChange.c.L;
                if (targetId == mTargetModel.ID)
                {
                    mHurtTotal += hurtValue;
                }
            }
        }
        public override CommonActionParam GetParentActionParam(int id)
        {
            CommonActionParam result;
            result = new CommonActionParam();
            switch (id)
            {
                case 1:
                    // id 1 returns the total accumulated so far in the current window; id 2
                    // returns the target.
                    result = mHurtTotal;
                    break;
                case 2:
                    result.O = targetEntity;
                    break;
            }
            return result;
        }
        #endregion

        #region life cycle
        protected override void Start(KBaseAction parent)
        {
            base.Start(parent);
            if (StringExt.Filled2(Model.TargetDesc))
            {
                SetParamValue(parent, Model.TargetDesc, out targetEntity);
            }
            else
            {
                targetEntity = SkillInfo.Entity;
            }

            // Sets the flag on the skill's own entity, which is not necessarily the resolved
            // target.
            SkillInfo.Entity.Model.SetNeedCalculateHurtThreshold(true);
            mTargetModel = targetEntity != null ? targetEntity.Model : null;
            mTotalTime = Model.DuringTime;
            if (targetEntity != null)
            {
                targetEntity.KNotifier.Regist("25", this);
            }
        }

        protected override void Reset()
        {
            base.Reset();
            if (mTargetModel != null)
            {
                mTargetModel = null;
            }
            if (targetEntity != null)
            {
                // Unregisters before dropping the reference, so the target stops calling back into
                // this action.
                targetEntity.KNotifier.Remove("25", this);
                targetEntity = null;
            }

            mHurtTotal = 0;
            mElapsedTime = 0;
        }

        protected override void OnBeforeReset()
        {
        }
        #endregion

        protected override KActionResult UpdateSelf()
        {
            LFixed deltaTime = GameConfig.FTime;
            mElapsedTime += deltaTime;
            if (mElapsedTime >= mTotalTime)
            {
                mElapsedTime = 0;
                // Event 1 fires before the total is cleared, so handlers that read id 1 see the
                // whole window's sum. Example: with DuringTime 2 and a frame time of 0.5, it fires
                // on every fourth update.
                EventTiming(1);
                mHurtTotal = 0;
            }
            return KActionResult.CONTINUE;
        }
    }
}
