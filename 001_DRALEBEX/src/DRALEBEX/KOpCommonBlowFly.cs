// ======================================================================
//   [公共技能原子] 通用击飞原子
// ======================================================================
//   * 父类:     KOp
//          - 自定义:
// ---------------------------------------------------------
//
// 输入参数:
//      - 击飞关键参数
//      - 碰撞检测
//
// 创建时间: 2017/7/10
// ---------------------------------------------------------


namespace DRALEBEX
{
    /// <summary>
    /// Knocks a target entity along a direction for a set time, optionally lifting it in an arc, as
    /// a per-frame skill action. Start resolves parameters and skips the flight when a filter
    /// matches. Otherwise it adds buff 141, plays the Hit animation, and may sink the obstacle
    /// level so the target passes through obstacles. Each UpdateSelf moves the target by velocity
    /// times frame time, corrects the move through KMove, fires event 3 when the move is shortened
    /// and event 2 when time runs out. Reset undoes the buff, height and obstacle changes.
    /// </summary>
    public class KOpCommonBlowFly : KBaseAction
    {
        // 击飞buff ID
        private static readonly int BLOW_FLY_BUFF = 141;

        // 击飞Action动作名称
        private static readonly string FLY_ACTION = "Hit";

        public CommonBlowFlyActionInfo Model;
        // 击飞的目标
        private KernalEntity mTarget = null;
        // 碰撞检查
        private KCircleInfo mChecker = null;
        // 真实飞行速度
        private LFixed mTrueSpeed;
        // 临时计时
        private LFixed mTempTime;
        // 是否已经飞行
        private bool mIsFinished;
        // 飞行方向
        private Vec3 mBlowDir;
        // 击飞速度
        private Vec3 mVel;

        // 开始高度
        private LFixed mStartHeight;
        // 飞行顶点
        private LFixed mTopHeight;
        // 当前高度
        private LFixed mCurHeight;
        // 高度差
        private LFixed mHeightGap;

        // 每帧修改的高度数值
        private LFixed mDeltaY;

        // 播放时间
        private LFixed mPlayTime;

        // 是否穿透
        // 目标是否可穿透
        bool mIsTraversing;

        public KOpCommonBlowFly()
        {
            Model = new CommonBlowFlyActionInfo();
            SetEditorInfo(Model);
        }

        public static void SetUp(KActionReflector R)
        {
            R.Regist<KOpCommonBlowFly>(E_KActionType.KOpCommonBlowFly, "通用击飞原子");
        }

        /// <summary>
        /// Command "26" and the start height are set before the filter check, so filtered targets
        /// still receive the command, and Reset has a height to restore.
        /// </summary>
        protected override void Start(KBaseAction prevNode)
        {
            base.Start(prevNode);
            InitParam(prevNode);

            if (mTarget != null)
            {
                // 添加enitity多状态属性
                mTarget.KNotifier.DispatchCmd("26");
                // 当前Y轴高度
                mStartHeight = mTarget.Transform.position.y;

                // 加入隐身判断之后的返回
                if (HasFilterCondition())
                {
                    // A filtered target finishes on its first update with no buff, animation or
                    // movement; mChecker stays unset, but UpdateSelf returns before using it.
                    mIsFinished = true;
                    return;
                }


                // The target's hit circle; UpdateSelf moves it to each corrected position.
                mChecker = mTarget.Model.TriggerInfo.mHitCircleInfo;

                // 初始化移动速度
                mVel = mBlowDir * mTrueSpeed;

                // 计算飞行高度
                CalculateFlyHeight();

                // 添加buff
                MakeBuff(true);
                // 播放击飞动作
                PlayBlowFlyAction();

                // Reset sets the level back to NONE and pushes the target out of barriers.
                if (mIsTraversing && mTarget.KMove != null)
                {
                    mTarget.KMove.SetObstacleLevel(KPhys.ObstacleLevel.SUNKEN);
                }
            }
            else
            {
                mIsFinished = true;
            }
        }

        /// <summary>
        /// Parameters are applied in order: direction, center override, play time, card effects,
        /// frame rounding, explicit play-time override, speed, then distance. For example, with a
        /// frame time of 0.05, a play time of 0.52 becomes 10 frames, or 0.5.
        /// </summary>
        void InitParam(KBaseAction parent)
        {
            this.SetParamValue<KernalEntity>(parent, Model.DescTarget, out mTarget);

            if (mTarget == null)
                return;

            if (Model.BlowDir.Filled())
            {
                SetParamValue_Vec3(parent, Model.BlowDir, out mBlowDir);
            }
            else
            {
                mBlowDir = Vec3.zero;
            }

            //作用方向中心点修正为目标的当前位置
            Vec3 mBlowCenter;
            if(Model.Center.Filled())
            {
                SetParamValue_Vec3(parent, Model.Center, out mBlowCenter);
                // A filled Center replaces BlowDir: the target is pushed directly away from the
                // center, and the Y part is dropped.
                mBlowDir = (mTarget.Transform.position - mBlowCenter).normalizedWithoutY;
            }
            else
            {
                mBlowCenter = Vec3.zero;
            }

            mIsTraversing = Model.IsTraversing;
            mPlayTime = Model.PlayTime;

            CheckCardEffect();

            //用时取整数
            mPlayTime = (mPlayTime / GameConfig.FTime).round * GameConfig.FTime;
            // The explicit parameter replaces the rounded time and is not rounded itself.
            if (Model.PlayTimeParam.Filled())
            {
                SetParamValue_Fixed(parent, Model.PlayTimeParam, out mPlayTime);
            }

            //初始飞行速度
            mTrueSpeed = Model.BlowSpeed;

            //hf伴生原子中加入表达参数，可以设定如果击飞距离不为0，则按照距离计算，且会修改击飞时间为距离/速度得到的值
            bool isDistanceApply = false;
            LFixed distanceTemp = LFixed.zero;
            // Worked case: speed 10 and time 0.5 give distance 5, and a decrease of 2 leaves 3.
            // DevidedBySpeed then sets the time to 0.3; without it, the speed becomes 6 and the
            // time stays 0.5.
            if (Model.BlowDistance.Filled())
            {
                SetParamValue_Fixed(parent, Model.BlowDistance, out distanceTemp);
                isDistanceApply = true;
            }
            else
            {
                distanceTemp = mPlayTime * mTrueSpeed;
            }

            if (Model.DistanceDecreaseValue.Filled())
            {
                LFixed fixedValue;
                SetParamValue_Fixed(parent, Model.DistanceDecreaseValue, out fixedValue);

                distanceTemp -= fixedValue;

                isDistanceApply = true;
            }

            if(isDistanceApply)
            {
                if (Model.DevidedBySpeed)
                {
                    mPlayTime = distanceTemp / mTrueSpeed;
                }
                else if (mPlayTime != LFixed.zero)
                {
                    // A zero play time leaves the speed unchanged instead of dividing by zero.
                    mTrueSpeed = distanceTemp / mPlayTime;
                }
            }
        }

        /// <summary>
        /// The owner model comes from the skill's parent entity for skills, and from
        /// SkillInfo.Parent otherwise. The play-time card list recomputes mPlayTime through
        /// CardUtil.GetCardValue from the first listed ID, with Model.PlayTime as the base.
        /// </summary>
        void CheckCardEffect()
        {
            KernalEntityModel model = null;
            if (SkillInfo.Entity.EntityType == E_KernalEntityType.SKILL)
            {
                model = SkillInfo.Entity.ParentEntity.Lock().Model;
            }
            else
            {
                model = SkillInfo.Parent;
            }

            if (Model.IsTraversingCardEffectIDL != null && Model.IsTraversingCardEffectIDL.Count > 0)
            {
                var cardList = Model.IsTraversingCardEffectIDL;
                for (int i = 0, count = cardList.Count; i < count; i++)
                {
                    var cardId = cardList[i];
                    
                    //判断卡牌的id
                    var hasCard = model.CardInfo.CheckHasCardByEffectID(cardId);

                    if (hasCard)
                    {
                        // The flag is flipped, not set, so a card can turn traversal on or off
                        // depending on the model setting; the break keeps it to a single flip.
                        mIsTraversing = !mIsTraversing;
                        break;
                    }
                }
            }

            if (Model.PlayTimeCardEffectIDL != null && Model.PlayTimeCardEffectIDL.Count > 0)
            {
                var cardList = Model.PlayTimeCardEffectIDL;
                for (int i = 0, count = cardList.Count; i < count; i++)
                {
                    int cardID = cardList[i];

                    mPlayTime = KCache.CardUtil.GetCardValue(Model.PlayTimeCardEffectIDL[0], SkillInfo.Entity, Model.PlayTime);
                }
            }
        }

        public override CommonActionParam GetParentActionParam(int id)
        {
            var param = new CommonActionParam();
            switch (id)
            {
                case 1: param.O = mTarget; break;
                default: break;
            }
            return param;
        }

        // 进行飞行过滤
        bool HasFilterCondition()
        {
            // Barricades, bastions and pawns are always filtered. Other targets are filtered when
            // they can be immune to repeal, lack a model or trigger info, carry an immune-type
            // buff, are immune to repeal, are invincible, or have a zero play time.
            var ret = false;

            switch (mTarget.EntityType)
            {
                case E_KernalEntityType.BARRICADE:
                case (int)E_KernalEntityType.BASTION:
                case (int)E_KernalEntityType.PAWN:
                    {
                        ret = true;
                        break;
                    }
                default:

                    if(KOpBuff.BuffImmune.CanImmuneBuffType(mTarget, E_BuffType.REPEAL))
                    {
                        ret = true;
                        break;
                    }

                    KernalEntityModel entityModel = mTarget.Model;
                    if (entityModel == null)
                    {
                        ret = true;
                        break;
                    }
                    if (entityModel.TriggerInfo == null)
                    {
                        ret = true;
                        break;
                    }
                    if (entityModel.AllBuffs.HasBuffType(E_BuffType.IMMUNE))
                    {
                        ret = true;
                        break;
                    }
                    if (entityModel.AllBuffs.IsImmune(E_BuffType.REPEAL))
                    {
                        ret = true;
                        break;
                    }

                    KEntityStateInfo state = entityModel.EntityStateInfo;
                    if (state.Invincible || state.InvincibleHit)
                    {
                        ret = true;
                        break;
                    }
                    if (mPlayTime == 0)
                    {
                        ret = true;
                        break;
                    }
                    break;
            }

            return ret;
        }

        // 计算飞行高度
        void CalculateFlyHeight()
        {
            // Nothing is set when FlyHeight is not positive. mDeltaY is the per-frame rise that
            // reaches the top at half time: a height of 2, time 0.5 and frame time 0.05 give 0.4
            // per frame, reaching 2 after 5 frames.
            if (Model.FlyHeight > 0)
            {
                mCurHeight = mStartHeight;
                mTopHeight = mCurHeight + Model.FlyHeight;

                if (mPlayTime != LFixed.zero)
                {
                    mDeltaY = Model.FlyHeight / mPlayTime * GameConfig.FTime * 2;
                }
            }
        }

        /// <summary>
        /// The parent is always the current root action, whatever parents are passed in.
        /// </summary>
        public override KBaseAction CalculateParentAction(KBaseAction parentAction, KBaseAction fowardAction)
        {
            return KActionRoot.Current;
        }

        void MakeBuff(bool isAddBuff)
        {
            if (isAddBuff)
            {
                AddBuff(BLOW_FLY_BUFF, mTarget);
            }
            else
            {
                RemoveBuff(mTarget, BLOW_FLY_BUFF);
            }
        }

        void PlayBlowFlyAction()
        {
            var animT = mTarget.KAnim;
            if (animT != null && animT.HasAction(FLY_ACTION))
            {
                animT.Decision.PlaySkill(FLY_ACTION, mPlayTime);
            }
        }

        /// <summary>
        /// The buff removal and the height and obstacle restores use mTarget, so they must run
        /// before it is nulled. Height is restored only when FlyHeight and play time are positive,
        /// which are the only cases where UpdateHight changes it.
        /// </summary>
        protected override void Reset()
        {
            base.Reset();

            // buff置空
            MakeBuff(false);

            // 解除击飞状态，还原状态
            if (mTarget != null)
            {
                if (mTarget.Model != null && mTarget.Model.SpeedData != null)
                {
                    mTarget.Model.SpeedData.UpdateFlyStatus();
                }

                if (Model.FlyHeight > 0 && mPlayTime > 0)
                {
                    SetTargetHeight(mStartHeight);
                }

                if (mIsTraversing && mTarget.KMove != null)
                {
                    mTarget.KMove.SetObstacleLevel(KPhys.ObstacleLevel.NONE);
                    mTarget.KMove.GetOutOfBarrier();
                }
            }

            // 重置常量
            mTempTime = LFixed.zero;
            mTarget = null;
            mIsFinished = false;

            // 重置穿透
            mIsTraversing = false;

            // 重置飞行参数
            mTopHeight = LFixed.zero;
            mCurHeight = LFixed.zero;
            mHeightGap = LFixed.zero;
            mDeltaY = LFixed.zero;
        }

        /// <summary>
        /// Timing: with time 0.5 and frame time 0.05, the 10th update reaches 0.5, fires event 2
        /// and still moves the target; the 11th update returns FINISHED.
        /// </summary>
        protected override KActionResult UpdateSelf()
        {
            if (mIsFinished)
                return KActionResult.FINISHED;

            if (mTarget != null)
            {
                //挪动和进行碰撞处理
                mTempTime += GameConfig.FTime;
                if (mTempTime >= mPlayTime)
                {
                    mIsFinished = true;
                    EventTiming(2);
                }

                Vec3 currentPos = mTarget.Transform.position;
                Vec3 targetPos = currentPos + mVel * GameConfig.FTime;
                Vec3 finalPos = targetPos;

                //碰撞修正
                if (mTarget.KMove != null)
                {
                    mTarget.KMove.AdjustMovePos(ref currentPos, ref finalPos);
                }
                else
                {
                    //非移动实体不进行碰撞检测
                }

                mChecker.mLogicTransform.position = finalPos;

                //碰撞触发时
                if ((targetPos - finalPos).fastSqrMagnitude > LFixed.kEpsilon)
                {
                    EventTiming(3);
                }

                //飞行修正
                UpdateHight();
            }

            return KActionResult.CONTINUE;
        }

        //飞行修正
        private void UpdateHight()
        {
            // Height follows start + H × (1 − p³), with p = |t − T/2| / (T/2) clamped to 1. With T
            // = 1 and H = 2: t = 0 gives the start height, t = 0.5 gives +2, and t = 0.75 gives p
            // = 0.5 and +1.75.
            if (mPlayTime <= 0)
                return;

            if (Model.FlyHeight <= 0)
                return;

            LFixed halfTime = mPlayTime / 2;
            LFixed percent = MathX.Abs(mTempTime - halfTime) / halfTime;
            if (percent > LFixed.one)
                percent = LFixed.one;

            mCurHeight = mStartHeight + Model.FlyHeight * (1 - percent * percent * percent);
            SetTargetHeight(mCurHeight);
        }

        /// <summary>
        /// Only Y is replaced, so the X and Z from the collision-corrected move are kept.
        /// </summary>
        void SetTargetHeight(LFixed height)
        {
            Vec3 position = mTarget.Transform.position;
            position.y = height;
            mTarget.Transform.position = position;
        }

        protected override void OnEditorInfoChange()
        {
            // The as cast leaves Model null if the editor info is of another type.
            Model = EditorInfo as CommonBlowFlyActionInfo;
        }

    }
}
