/*
 * Runs a countdown on the skill's phase info. Start sets the starting time and a count of 1. Each
 * update subtracts one frame time and publishes what remains. The action ends when the time runs
 * out, the skill is forced to finish, the caster dies, or a matching stop message arrives.
 * OnBeforeReset clears the phase info.
 */
namespace DRALEBEX
{
    public class KOpActiveCountDown : KBaseAction
    {
        public ActiveCountDownActionInfo Model;

        private LFixed mRemainTime;
        private bool mTriggerStopped;


        public KOpActiveCountDown()
        {
            Model = new ActiveCountDownActionInfo(); SetEditorInfo(Model);
        }

        public static void SetUp(KActionReflector R)
        {
            R.Regist<KOpActiveCountDown>(E_KActionType.KOpActiveCountDown, "激活状态倒计时");
        }

        protected override void OnEditorInfoChange()
        {
            Model = EditorInfo as ActiveCountDownActionInfo;
        }

        protected override void Start(KBaseAction prevNode)
        {
            base.Start(prevNode);
            InitParam(prevNode);
            SkillInfo.PhaseInfo.RemainCount = 1;
            SkillInfo.PhaseInfo.RemainTime = mRemainTime;
            SkillInfo.PhaseInfo.MaxTime = mRemainTime;
            if (Model.TriggerStop)
            {
                SkillInfo.Entity.KNotifier.Regist("STOP_ACTION_NODE", this);
            }
        }

        public override void OnMessage(ref EventArgumentsF e)
        {
            // An id of 0 stops any countdown; otherwise only a matching ActionID does.
            int actionID = (int)(e.param as IntValue);
            if (actionID == 0 || Model.ActionID == actionID)
            {
                mTriggerStopped = true;
            }
        }

        private void InitParam(KBaseAction parent)
        {
            // The start time comes from a parent parameter if one is named, else from the caster's
            // buff value of BuffType, else from the fixed Duration.
            if (StringExt.Filled(Model.OriginTime))
            {
                SetParamValue_Fixed(parent, Model.OriginTime, out mRemainTime);
            }
            else if (Model.BuffType > 0)
            {
                mRemainTime = SkillInfo.Parent.AllBuffs.GetValueByType(Model.BuffType);
            }
            else
            {
                mRemainTime = Model.Duration;
            }
        }

        protected override KActionResult UpdateSelf()
        {
            if (mTriggerStopped)
            {
                return KActionResult.FINISHED;
            }
            // The check runs before subtracting, so a time of 3 with a frame time of 0.5 continues
            // for six updates and finishes on the seventh.
            if (mRemainTime <= 0 || SkillInfo.ForceFinished)
            {
                SkillInfo.PhaseInfo.RemainTime = 0;
                return KActionResult.FINISHED;
            }

            // NotFinishWhenDead lets the countdown keep running after the caster dies.
            if (!Model.NotFinishWhenDead && SkillInfo.Parent.HP.IsRealDead)
            {
                SkillInfo.PhaseInfo.RemainTime = 0;
                return KActionResult.FINISHED;
            }
            mRemainTime -= GameConfig.FTime;
            SkillInfo.PhaseInfo.RemainTime = this.mRemainTime;
            return KActionResult.CONTINUE;
        }

        protected override void OnBeforeReset()
        {
            SkillInfo.PhaseInfo.RemainCount = 0;
            SkillInfo.PhaseInfo.RemainTime = 0;
        }

        protected override void Reset()
        {
            base.Reset();
            mRemainTime = 0;
            mTriggerStopped = false;
            // Removed unconditionally, even though Start registered only when TriggerStop was set.
            SkillInfo.Entity.KNotifier.Remove("STOP_ACTION_NODE", this);
        }
    }
}
