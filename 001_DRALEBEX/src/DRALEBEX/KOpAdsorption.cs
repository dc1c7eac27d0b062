
/*
 * Pulls a target entity horizontally toward a circle centre over ContinueTime. Start resolves the
 * target and the centre, drops the target's obstacle level and works out a constant velocity. Each
 * update moves the target's hit-circle transform one frame along that velocity. The pull ends when
 * time is up, the target is within Radius of the centre, or it touches a barrier. Event 1 fires
 * when the pull starts and event 2 before reset, when the target is also moved out of any barrier.
 */
namespace DRALEBEX
{
    public class KOpAdsorption : KBaseAction
    {
        private KernalEntity mCurTarget;
        public AdsorptionActionInfo Model;
        /// <summary>
        /// The target's hit circle, whose transform each update moves.
        /// </summary>
        private KCircleInfo mChecker;
        private Vec3 mDir;
        private Vec3 mVel;
        private LFixed ContinueTime;
        /// <summary>
        /// Pooled circle of radius one used only for barrier checks; Reset releases it.
        /// </summary>
        private KCircleInfo mCollisionChecker;
        private LFixed mTempTime;
        private Vec3 nearestDtpos;
        private KMoveComponent mMove;
        /// <summary>
        /// Radius squared, so distances can be compared without a square root.
        /// </summary>
        private LFixed maxDistance2;
        private Vec3 ptCenter;


        private bool mFinished;
        public KOpAdsorption()
        {
            Model = new AdsorptionActionInfo(); SetEditorInfo(Model);
        }

        public static void SetUp(KActionReflector R)
        {
            R.Regist<KOpAdsorption>(E_KActionType.KOpAdsorption, "吸附原子");
        }

        protected override void OnEditorInfoChange()
        {
            Model = EditorInfo as AdsorptionActionInfo;
        }

        public override CommonActionParam GetParentActionParam(int id)
        {
            CommonActionParam result = new CommonActionParam();
            switch (id)
            {
                case 1:
                    result.O = mCurTarget;
                    break;
            }
            return result;
        }
        protected override void Start(KBaseAction parent)
        {
            base.Start(parent);
            this.SetParamValue<KernalEntity>(parent, Model.Target, out mCurTarget);

            if (null != mCurTarget && null != mCurTarget.KMove)
            {
                mCurTarget.KMove.SetObstacleLevel(KPhys.ObstacleLevel.NONE);
            }

            SetParamValue_Vec3_Y0(parent, Model.CircleCenter, out ptCenter);
            maxDistance2 = Model.Radius.pow_2;

            // A missing or filtered target ends on the first update, without event 1.
            if (null == mCurTarget || IsFilterContition())
            {
                mFinished = true;
                return;
            }

            KernalEntityModel model = mCurTarget.Model;
            // Without trigger info there is no checker to move and no event 1.
            if (model == null || model.TriggerInfo == null) return;

            mChecker = model.TriggerInfo.mHitCircleInfo;

            ContinueTime = Model.ContinueTime;
            mMove = mCurTarget.KMove;
            KLogicTransform tf = mCurTarget.Transform;
            Vec3 entityPos = tf.position;
            Vec3 dir = (ptCenter - entityPos).normalizedWithoutY;
            Vec3 checkPos = mChecker.mLogicTransform.position;
            // The speed covers the whole distance in ContinueTime: 6 units over 2 gives 3 per unit
            // of time.
            LFixed speed = Vec3.Distance(checkPos, ptCenter) / ContinueTime;
            mVel = dir * speed;

            mCollisionChecker = KCircleInfo.Get();
            EventTiming(1);
        }

        protected override void Reset()
        {
            base.Reset();
            mFinished = false;
            // The obstacle level and the barrier exit are touched only when both a target and its
            // move component were set.
            if (null != mCurTarget && null != mMove)
            {
                mMove.SetObstacleLevel(KPhys.ObstacleLevel.NONE);
                mMove.GetOutOfBarrier();
                mMove = null;
            }
            mCurTarget = null;
            mTempTime = 0;
            mChecker = null;
            maxDistance2 = 0;

            if (mCollisionChecker != null)
            {
                mCollisionChecker.Release();
                mCollisionChecker = null;
            }
        }

        protected override void OnBeforeReset()
        {
            EventTiming(2);
        }



        public bool IsFilterContition()
        {
            // Targets immune to adsorption, or under F_MASSIVEBEAT, freeze or sleep, are not
            // pulled.
            if (
                KOpBuff.BuffImmune.CanImmuneBuffType(mCurTarget, E_BuffType.F_ANTIADSORB) ||//不可吸附状态
                mCurTarget.Model.AllBuffs.HasBuffType(E_BuffType.F_MASSIVEBEAT) ||
                mCurTarget.Model.AllBuffs.HasBuffType(E_BuffType.F_FREEZE) ||//冰冻
                mCurTarget.Model.AllBuffs.HasBuffType(E_BuffType.F_SLEEP)//睡眠
                )
            {
                return true;
            }
            return false;
        }

        protected override KActionResult UpdateSelf()
        {
            if (mFinished)
                return KActionResult.FINISHED;

            if (mTempTime < ContinueTime)
            {
                mTempTime += GameConfig.FTime;
                nearestDtpos = mVel * GameConfig.FTime;

                if (mChecker == null || mChecker.mLogicTransform == null) return KActionResult.CONTINUE;

                Vec3 oldPos = mChecker.mLogicTransform.position;
                Vec3 destPos = oldPos + nearestDtpos;

                // Tested on the position before this frame's move.
                if (IsNearCenter(ptCenter, oldPos))
                    return KActionResult.FINISHED;

                // The move component may correct the step before it is applied.
                mMove.AdjustMovePos(ref oldPos, ref destPos);
                mChecker.mLogicTransform.position = destPos;

                if (CollisionDetection()) return KActionResult.FINISHED;
            }
            else
                return KActionResult.FINISHED;
            return KActionResult.CONTINUE;
        }

        private bool CollisionDetection()
        {
            mCollisionChecker.mLogicTransform.CopyFrom(mChecker.mLogicTransform);
            mCollisionChecker.radius = LFixed.one;
            mCollisionChecker.CalculatePoints();
            // The result is cloned and released on both exits.
            KPhys.ContentList L = KBaseAction.KCache.Phys.Check(mCollisionChecker, null, false).Clone();
            bool isOnBarrier = false;
            for (int i = 0, count = L.Count; i < count; ++i)
            {
                KPhys.Content item = L[i];
                KTrigger targetTrigger = item.Target;
                if (targetTrigger != null)
                {
                    switch (targetTrigger.Tag)
                    {
                        case E_TagI.WALL:
                        case E_TagI.OBSTACLE:
                        case E_TagI.SUNKEN:
                        case E_TagI.CLIFF:
                            isOnBarrier = true;
                            break;
                    }
                }
                // Checked per entry, so the first barrier found ends the scan.
                if (isOnBarrier)
                {
                    L.Release(false);
                    return true;
                }
            }
            L.Release(false);
            return false;
        }

        private bool IsNearCenter(Vec3 center, Vec3 nowPos)
        {
            LFixed dx = nowPos.x - center.x;
            LFixed dz = nowPos.z - center.z;
            if (dx.pow_2 + dz.pow_2 > maxDistance2)
            {
                return false;
            }
            return true;
        }
    }
}
