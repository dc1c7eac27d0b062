/*
 * Watches the caster on each tick during a snipe and finishes when the caster gains an
 * interrupting buff type, dies, or is stopped through IAction. Start fires event 2 and caches the
 * caster model and skill status data. An interrupting buff fires event 1 only when the
 * Model.BuffID buff is present, while death always fires it. A forced stop finishes without event
 * 1. OnBeforeReset fires event 3 whenever the action is reset.
 */
using DRALEBEX;
using static TBL.X_Skill.Data;

namespace DRALEBEX
{
    public class KOpKinessaSnipeStateCheck : KBaseAction,IAction
    {
        public KinessaSnipeStateCheckActionInfo Model;
        /// <summary>
        /// 完成符
        /// </summary>
        private bool mFinished;
        private KernalEntityModel mGasterModel;
        private KSkillPowerInfo mPowerInfo;
        private KSkillInfo mSnipeSkillInfo;
        private bool mForceStop;

        public KOpKinessaSnipeStateCheck()
            : base()
        {
            Model = new KinessaSnipeStateCheckActionInfo();
            this.SetEditorInfo(Model);
        }

        public static void SetUp(KActionReflector R)
        {
            R.Regist<KOpKinessaSnipeStateCheck>(E_KActionType.KOpKinessaSnipeStateCheck, "凯妮莎狙击状态检测");
        }

        protected override void OnEditorInfoChange()
        {
            Model = this.EditorInfo as KinessaSnipeStateCheckActionInfo;
        }

        protected override void Start(KBaseAction parent)
        {
            base.Start(parent);

            EventTiming(2);
            //初始化黑板里面的常用变量mGasterModel用作检测目标
            mGasterModel = SkillInfo.Parent;
            KSkillStatusInfo statusInfo = mGasterModel.SkillStatusInfo;
            mPowerInfo = statusInfo.GetPowerInfo(2);
            mSnipeSkillInfo = statusInfo.GetSkillInfoBySkillID(201501);
        }

        /// <summary>
        /// Id 1 hands out this action object itself; any other id gives an empty param.
        /// </summary>
        public override CommonActionParam GetParentActionParam(int id)
        {
            CommonActionParam result = new CommonActionParam();
            switch (id)
            {
                case 1:
                    result.O = this;
                    break;
            }
            return result;
        }

        protected override void Reset()
        {
            base.Reset();
            // These flags and the cached caster are cleared so a pooled instance starts its next
            // run unstopped.
            mFinished = false;
            mGasterModel = null;
            mForceStop = false;
        }

        protected override void OnBeforeReset()
        {
            EventTiming(3);
        }

        /// <summary>
        /// Only sets a flag; the stop takes effect on the next UpdateSelf.
        /// </summary>
        void IAction.InvokeStopAction()
        {
            mForceStop = true;
        }

        protected override KActionResult UpdateSelf()
        {
            // Checked first, so a forced stop ends the action without the buff or death checks and
            // without event 1.
            if (mForceStop)
            {
                return KActionResult.FINISHED;
            }

            if (mGasterModel == null)
            {
                return KActionResult.FINISHED;
            }
            
            KBuffData allBuff = mGasterModel.AllBuffs;

            // Any one of these buff types counts as an interruption; the action finishes either
            // way, but event 1 is raised only when HasSnipe holds.
            if (allBuff.HasBuffType(22) || allBuff.HasBuffType(25) || allBuff.HasBuffType(37) || allBuff.HasBuffType(34) || allBuff.HasBuffType(57) || allBuff.HasBuffType(84) || allBuff.HasBuffType(50))
            {
                //停止的时候根据是否存在某个Buff触发分支 终止后是停止继续充能。防止充能过多
                if (HasSnipe())
                {
                    EventTiming(1);
                }
                mFinished = true;
            }

            // Death raises event 1 whether or not the snipe buff is present.
            if (mGasterModel.HP.IsDead)
            {
                mFinished = true;
                EventTiming(1);
            }

            if (mFinished)
            {
                return KActionResult.FINISHED;
            }

            return KActionResult.CONTINUE;
        }

        /// <summary>
        /// 打断前根据技能释放者的黑板中所带的Buff检测看真气是否达到了使用狙击技能的必要条件
        /// </summary>
        private bool HasSnipe()
        {
            // A BuffID of 0 means no buff is configured, so the condition never holds.
            if (Model.BuffID == 0)
            {
                return false;
            }

            return mGasterModel.AllBuffs.HasBuff(Model.BuffID);
        }
    }
}
