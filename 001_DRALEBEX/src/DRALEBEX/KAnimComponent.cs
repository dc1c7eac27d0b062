/*
 * Picks the animation names for an entity's upper and lower body halves each tick. A
 * KAnimDecisionBase created in Init drives the component through IKAnimImpl. PlayUpAct and
 * PlayLowAct push an explicit action and switch that half to manual. AutoIdleUp and AutoIdleLow
 * switch a half back to automatic, where UpdateAction derives the name from MoveState and the
 * CUR_* action slots. PlayUp and PlayLow only record a changed name in mUpAct or mLowAct and raise
 * the matching replay flag. OnUpdate runs the decision first, then the automatic selection, then
 * aligns the move angle with the fire angle.
 */
namespace DRALEBEX
{
    /*
     * 攻击方式：播放攻击状态动画,直到动作完成,播放上次的循环动作
     */
    /// <summary>
    /// Holds the chosen upper and lower action names. In auto mode a half follows MoveState;
    /// otherwise it plays whatever the decision layer pushes.
    /// </summary>
    public class KAnimComponent : KernalComponent, IKAnimImpl
    {
        KAnimDecisionBase mDecision;
        const string FIRE_RUN_EXT = "_Move";

        public KernalEntity mEntity;
        KAnimAngleInfo mAngleInfo;

        // 朝向
        const int UP = 0;
        const int UP_RIGHT = 1;
        const int LEFT = 6;
        const int LEFT_UP = 7;
        const int LEFT_DOWN = 5;
        const int DOWN = 4;
        const int RIGHT = 2;
        const int RIGHT_DOWN = 3;
        const string ACT_RELOAD = "Reload";

        //是否自动上
        bool mAutoUp = false;

        /// <summary>
        /// When set, the walk and run states (plain and _SP) of either automatic half are forced to
        /// the walk or run slot named by lockedAutoState, ignoring the special slots. A
        /// lockedAutoState other than WALK or RUN plays nothing for those states.
        /// </summary>
        public bool isLockAutoState = false;
        public int lockedAutoState = E_MoveState.WALK;
        //是否自动下
        bool mAutoLow = false;

        public bool isAnimationSpeedAdaptMoveSpeed = false;
        public LFixed animationRepresentSpeed;

        /// <summary>
        /// Init still has to run after construction: it resets the action slots and sets up the
        /// decision, angle info and model, which Moving and UpdateAction read without null checks.
        /// </summary>
        public KAnimComponent()
        {
            this.mAnimatorEnable = true;

            mUpAct = this.CUR_IDLE;
            mLowAct = this.CUR_IDLE;

            CachedInt = 0;
            mNewMoveActionPrefix = string.Empty;
        }

        public KAnimDecisionBase Decision { get { return mDecision; } }

        public int CachedInt { get; set; }

        // 攻击动作需要加移动后缀
        string GetFireRunAction(string act)
        {
            // The moving-fire variant applies only while the angle info reports movement and the
            // speed data is not low speed. KernalCache supplies the variant, and it is used only
            // if HasAction finds it in the animation time info. Otherwise act comes back
            // unchanged, so a missing variant never blanks the upper half.
            KernalEntityModel model = this.mModel;
            if (this.Moving && model.SpeedData.IsLowSpeed == false)
            {
                string ret = KernalCache.Instance.GetFireRunAction(act);
                if (this.HasAction(ret))
                {
					return ret;
                }
                return act;
            }
            return act;
        }

        void IKAnimImpl.SetDesc(KernalEntity desc)
        {
            this.mEntity = desc;
        }

        /// <summary>
        /// The model and angle info are stored before the decision is built. The decision receives
        /// this component as its IKAnimImpl plus the same angle info, so both sides steer one
        /// shared KAnimAngleInfo.
        /// </summary>
        public void Init()
        {
            mEntity = Entity;
            mModel = Entity.Model;
            KAnimAngleInfo info = mModel.AngleInfo;
            this.SetAngleInfo(info);
            this.ResetDefualtAct();

            mDecision = new KAnimDecisionBase(mEntity);
            mDecision.SetImpl(this);
            mDecision.SetAngleInfo(info);
        }

        public KAnimAngleInfo AngleInfo { get { return mAngleInfo; } }

        public void SetAngleInfo(KAnimAngleInfo angleInfo)
        {
            this.mAngleInfo = angleInfo;
        }

        public bool mAnimatorEnable { get; set; }

        public string mUpAct { get; set; }
        public string mNewMoveActionPrefix { get; set; }
        public string mLowAct { get; set; }

        public bool mReplayUpAct { get; set; }
        public bool mReplayLowAct { get; set; }

        public KernalEntityModel mModel { get; set; }

        /// <summary>
        /// Reads mAngleInfo directly, so it works only after Init or SetAngleInfo has assigned it.
        /// </summary>
        public bool Moving
        {
            get
            {
                return mAngleInfo.Moving;
            }
        }

        public string CUR_IDLE { get; private set; }

        public string CUR_WALK { get; private set; }

        public string CUR_RUN { get; private set; }

        public string CUR_RELOAD { get; private set; }

        public string CUR_WALK_F_SP { get; private set; }

        public string CUR_RUN_F_SP { get; private set; }

        public bool SpecialMove { get; private set; }

        public string CUR_IDLE_SP { get; private set; }

        public bool SpecialIdle { get; private set; }

        /// <summary>
        /// Clears every walk, run and idle slot, the special upper slots and the move prefix. The
        /// reload slot is restored to "Reload" rather than emptied.
        /// </summary>
        public void ResetDefualtAct()
        {
            CUR_IDLE = string.Empty;
            CUR_WALK = string.Empty;
            CUR_RUN = string.Empty;
            CUR_RELOAD = ACT_RELOAD;
            SpecialMove = false;
            CUR_WALK_F_SP = string.Empty;
            CUR_RUN_F_SP = string.Empty;
            SpecialIdle = false;
            CUR_IDLE_SP = string.Empty;
            mNewMoveActionPrefix = string.Empty;
        }

        public void SetRunActName(string act)
        {
            CUR_RUN = act;
        }

        public void SetExChangeString(string str)
        {
            mNewMoveActionPrefix = str;
        }

        public void SetExChangeStringEmpty()
        {
            mNewMoveActionPrefix = string.Empty;
        }

        public void SetRunActDefault()
        {
            CUR_RUN = string.Empty;
        }

        public void SetWalkActName(string act)
        {
            CUR_WALK = act;
        }

        public void SetWalkActDefault()
        {
            CUR_WALK = string.Empty;
        }

        /// <summary>
        /// Unlike SetIdleActName2, the name passes through KernalCache's idle-action lookup before
        /// it is stored.
        /// </summary>
        public void SetIdleActName(string act)
        {
            this.CUR_IDLE = KernalCache.Instance.GetIdleAction(act);
        }

        public void SetIdleActName2(string act)
        {
            this.CUR_IDLE = act;
        }

        public void SetIdleActDefault()
        {
            CUR_IDLE = string.Empty;
        }

        //上的待机动画
        public void SetUpActIdleName(string act)
        {
            SpecialIdle = true;
            CUR_IDLE_SP = act;
        }

        public void SetUpActIdleDefault()
        {
            this.SpecialIdle = false;
            CUR_IDLE_SP = string.Empty;
        }

        /// <summary>
        /// One name fills both the special walk and special run slots, which the automatic upper
        /// half plays for WALK_SP and RUN_SP.
        /// </summary>
        public void SetUpActMoveName(string act)
        {
            SpecialMove = true;
            CUR_WALK_F_SP = act;
            CUR_RUN_F_SP = act;
        }

        public void SetUpActMoveDefault()
        {
            SpecialMove = false;
            CUR_WALK_F_SP = string.Empty;
            CUR_RUN_F_SP = string.Empty;
        }

        public void SetReloadActName(string act)
        {
            this.CUR_RELOAD = act;
        }

        public void SetReloadDefault()
        {
            this.CUR_RELOAD = ACT_RELOAD;
        }

        public void SetAnimatorEnable(bool b)
        {
            if (mAnimatorEnable != b)
            {
                mAnimatorEnable = b;
            }
        }

        /// <summary>
        /// Asking for the name already held returns false and leaves the replay flag alone, so
        /// repeating the same action every tick does not restart it. Only a different name sets
        /// mReplayUpAct.
        /// </summary>
        bool PlayUp(string act)
        {
            bool ret = false;
            if (this.mUpAct != act)
            {
                this.mUpAct = act;
                mReplayUpAct = true;
                ret = true;
            }
            return ret;
        }

        bool PlayLow(string act)
        {
            bool ret = false;
            if (this.mLowAct != act)
            {
                this.mLowAct = act;
                mReplayLowAct = true;
                ret = true;
            }
            return ret;
        }
        void UpdateAction()
        {
            // flyhit is true when FlyStatus is 2 or 3; an idle state then shows "Hit" instead of
            // the idle slot. Missing speed data counts as not flyhit.
            KSpeedInfo speed = Entity.Model.SpeedData;
            bool flyhit = false;
            if (speed != null)
            {
                flyhit = (speed.FlyStatus == 2 || speed.FlyStatus == 3);
            }
            // Lower half, only while automatic. Its special states reuse the plain slots: IDLE_SP
            // plays CUR_IDLE, RUN_SP plays CUR_RUN and WALK_SP plays CUR_WALK.
            if(mAutoLow)
            {
                if (this.isLockAutoState && (this.MoveState == E_MoveState.RUN || MoveState == E_MoveState.RUN_SP || MoveState == E_MoveState.WALK || MoveState == E_MoveState.WALK_SP))
                {
                    if (this.lockedAutoState == E_MoveState.WALK)
                    {
                        this.PlayLow(this.CUR_WALK);
                    }
                    else if (this.lockedAutoState == E_MoveState.RUN)
                    {
                        this.PlayLow(this.CUR_RUN);
                    }
                }
                else
                {
                    // A MoveState outside the six E_MoveState values, including the default 0,
                    // matches no case and leaves the current action unchanged.
                    switch (this.MoveState)
                    {
                        case E_MoveState.IDLE:
                            if (!flyhit)
                            {
                                PlayLow(this.CUR_IDLE);
                            }
                            else
                            {
                                PlayLow("Hit");
                            }
                            break;
                        case E_MoveState.IDLE_SP:
                            if (!flyhit)
                            {
                                PlayLow(this.CUR_IDLE);
                            }
                            else
                            {
                                PlayLow("Hit");
                            }
                            break;
                        case E_MoveState.RUN:
                            PlayLow(this.CUR_RUN);
                            break;
                        case E_MoveState.RUN_SP:
                            PlayLow(this.CUR_RUN);
                            break;
                        case E_MoveState.WALK:
                            PlayLow(this.CUR_WALK);
                            break;
                        case E_MoveState.WALK_SP:
                            PlayLow(this.CUR_WALK);
                            break;
                    }
                }
            }
            // Upper half, only while automatic. Unlike the lower half it uses the special slots.
            // With both halves automatic and MoveState RUN_SP, the legs get CUR_RUN while the
            // upper body gets CUR_RUN_F_SP set by SetUpActMoveName.
            if (mAutoUp)
            {
                if (this.isLockAutoState && (this.MoveState == E_MoveState.RUN || MoveState == E_MoveState.RUN_SP || MoveState == E_MoveState.WALK || MoveState == E_MoveState.WALK_SP))
                {
                    if (this.lockedAutoState == E_MoveState.WALK)
                    {
                        this.PlayUp(this.CUR_WALK);
                    }
                    else if (this.lockedAutoState == E_MoveState.RUN)
                    {
                        this.PlayUp(this.CUR_RUN);
                    }
                }
                else
                {
                    switch (this.MoveState)
                    {
                        case E_MoveState.IDLE:
                            if (!flyhit)
                            {
                                PlayUp(this.CUR_IDLE);
                            }
                            else
                            {
                                PlayUp("Hit");
                            }
                            break;
                        case E_MoveState.IDLE_SP:
                            if (!flyhit)
                            {
                                PlayUp(this.CUR_IDLE_SP);
                            }
                            else
                            {
                                PlayUp("Hit");
                            }
                            break;
                        case E_MoveState.RUN:
                            PlayUp(this.CUR_RUN);
                            break;
                        case E_MoveState.RUN_SP:
                            PlayUp(this.CUR_RUN_F_SP);
                            break;
                        case E_MoveState.WALK:
                            PlayUp(this.CUR_WALK);
                            break;
                        case E_MoveState.WALK_SP:
                            PlayUp(this.CUR_WALK_F_SP);
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Each tick runs three steps in order. The decision may push actions or re-enable
        /// automatic mode through IKAnimImpl. UpdateAction then fills in whichever halves are
        /// automatic, and OnLogicUpdate adjusts facing last. The method always returns false.
        /// </summary>
        public override bool OnUpdate()
        {
            if (mDecision != null)
                mDecision.OnUpdate();

            UpdateAction();

            OnLogicUpdate();

            return false;
        }

        /// <summary>
        /// While firing and standing still, the move angle is copied from the fire angle so the
        /// body faces where it shoots. The automatic and manual lower-half branches do the same.
        /// Nothing changes while moving or when the angle info is absent.
        /// </summary>
        bool OnLogicUpdate()
        {
            if (this.mAngleInfo == null)
            {
                return false;
            }
            if (this.mAngleInfo.Firing)
            {
                if (mAutoLow == false)
                {
                    // 静止开火时方向要一致
                    if (!this.mAngleInfo.Moving)
                    {
                        this.mAngleInfo.SetMoveAngle(this.mAngleInfo.FireAngle);
                    }
                }
                else
                {
                    // 动作时始终保持方向和开火方向一致
                    if (!this.mAngleInfo.Moving)
                    {
                        this.mAngleInfo.SetMoveAngle(this.mAngleInfo.FireAngle);
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Switching the upper half to manual first stops the next UpdateAction from overwriting
        /// it. The action goes through GetFireRunAction, so a moving-fire variant is used while
        /// running.
        /// </summary>
        void IKAnimImpl.PlayUpAct(string act)
        {
            mAutoUp = false;

			PlayUp(GetFireRunAction(act));
        }

        void IKAnimImpl.PlayLowAct(string act)
        {
            mAutoLow = false;

            PlayLow(act);
        }

        /// <summary>
        /// Re-enables automatic upper selection and resolves it at once, so the upper half changes
        /// in this call rather than on the next tick.
        /// </summary>
        void IKAnimImpl.AutoIdleUp()
        {
            mAutoUp = true;
            UpdateAction();
        }

        void IKAnimImpl.AutoIdleLow()
        {
            mAutoLow = true;
            UpdateAction();
        }

        /// <summary>
        /// True only when both halves play pushed actions; false as soon as either half is
        /// automatic.
        /// </summary>
        public bool IsWhole
        {
            get
            {
                return !mAutoLow && !mAutoUp;
            }
        }

        public int MoveState { get; set; }

        /// <summary>
        /// The decision is disposed and cleared first. The entity, angle info, time info and model
        /// are then each reassigned from TryDispose's return value.
        /// </summary>
        protected override void OnDispose()
        {
            if (mDecision != null)
            {
                mDecision.Dispose();
                mDecision = null;
            }
            mEntity = mEntity.TryDispose();
            mAngleInfo = mAngleInfo.TryDispose();
            mAnimationTimeInfo = mAnimationTimeInfo.TryDispose();
                mModel = mModel.TryDispose();
        }

        public KAnimationTimeInfo mAnimationTimeInfo { get; set; }

        public bool HasAction(string act)
        {
            return mAnimationTimeInfo != null && mAnimationTimeInfo.HasAction(act);
        }

        /// <summary>
        /// Only layers 0 and 1 are accepted; any other index returns false without consulting the
        /// time info.
        /// </summary>
        public bool HasActionInLayer(string actName, int layer)
        {
            if (layer < 0 || layer > 1) return false;
            return mAnimationTimeInfo != null && mAnimationTimeInfo.HasActionInLayer(actName, layer);
        }

        /// <summary>
        /// An unknown action or missing time info yields zero, so callers get a zero duration
        /// rather than an error.
        /// </summary>
        public LFixed GetAnimTime(string act)
        {
            if (HasAction(act))
            {
                return mAnimationTimeInfo[act];
            }
            return LFixed.zero;
        }
    }

    /// <summary>
    /// Move states read by KAnimComponent.UpdateAction; 0 is not one of them.
    /// </summary>
    public static class E_MoveState
    {
        public const int IDLE = 1;
        public const int WALK = 2;
        public const int RUN = 3;
        public const int WALK_SP = 4;
        public const int RUN_SP = 5;
        public const int IDLE_SP = 6;

        /// <summary>
        /// Any value other than the six states, including 0, gives "Nothing".
        /// </summary>
        public static string PrintDebug(int moveState)
        {
            switch (moveState)
            {
                case IDLE:
                    return "IDLE";
                case WALK:
                    return "WALK";
                case RUN:
                    return "RUN";
                case WALK_SP:
                    return "WALK_SP";
                case RUN_SP:
                    return "RUN_SP";
                case IDLE_SP:
                    return "IDLE_SP";
                default:
                    return "Nothing";
            }
        }
    }
}
