/*
 * Drives a thrown sticky charge as a small state machine: it flies along a parabola from the
 * caster's start point, sticks to the first qualifying enemy its sweep finds, drops straight down
 * after hitting a wall or coming loose, and rests on the floor until Bomb starts the skill named
 * by Model.SummonBombSkillID. Start seeds timers and card-adjusted limits, then UpdateSelf runs
 * the handler for the current state each frame and explodes the charge when the fuse time passes
 * or BombKingEntity dies. Charges sharing one BombKingEntity keep a per-target list in its skill
 * status, which caps how many can stick to one target and can refresh their stick timers together.
 * A silence buff on the skill's entity is held only while the state is Fly.
 */
namespace DRALEBEX
{
    using UnityEngine;
    using System;
    using System.Collections.Generic;

    public class KOpStickyChargeMove : KOpBaseEntrance
    {
        /// <summary>
        /// Editor data for this action; OnEditorInfoChange swaps in the new instance, so every read
        /// below goes through this field.
        /// </summary>
        public StickyChargeMoveActionInfo Model;
        #region 移动相关
        /// <summary>
        /// Parent entity of the caster, set in Start; its death triggers the explosion and its
        /// skill status holds the adhere lists.
        /// </summary>
        private KernalEntity BombKingEntity;//炸弹王entity
        /// <summary>
        /// The entity this action moves: every state writes this entity's transform.
        /// </summary>
        private KernalEntity CasterEntity;//炸弹Entity
        private Vec3 StartPos;//投掷点
        private Rot StartRot;//投掷方向
        /// <summary>
        /// Time elapsed since Start, compared against Model.BombTime each frame to set off the
        /// explosion.
        /// </summary>
        private LFixed SumTime;//总时间
        /// <summary>
        /// How long one stick lasts: the card value of the first id in
        /// Model.AdhereTimeCardEffectIDL when there is one, else Model.AdhereTime.
        /// </summary>
        private LFixed SumAdhereTime;//总粘着时间
        /// <summary>
        /// Set once by Bomb; it stops the explosion skill from starting twice and makes UpdateSelf
        /// return FINISHED.
        /// </summary>
        private bool IsBomb;//是否爆炸
        #region 状态枚举
        /// <summary>
        /// Fly, Stick and Drop each have an update handler; None and Floor have none, so in those
        /// states the charge stays still until it explodes.
        /// </summary>
        enum State 
        {
            None, 
            Fly, 
            Stick, 
            Drop,
            Floor
        }
        /// <summary>
        /// Starts as None, the enum default, which lets SetState(Fly) in Start count as a change.
        /// </summary>
        State state;
        #endregion
        #region 作用域
        /// <summary> B型作用域 </summary>
        private KCircleInfo mChecker;
        /// <summary> B型作用域 </summary>
        private KCircleInfo mWallChecker;
        #endregion

        #region 飞行状态使用的参数
        /// <summary>
        /// 是否为第一次作用域检测
        /// </summary>
        private bool IsFirstScane;
        /// <summary>
        /// 飞行总时间
        /// </summary>
        private LFixed FlySumTime;
        /// <summary>
        /// 抛物线初始高度
        /// </summary>
        private LFixed Hight;
        /// <summary>
        /// 抛物线最大长度
        /// </summary>
        private LFixed MaxLength;
        /// <summary>
        /// 抛物线参数
        /// </summary>
        private LFixed ParabolaParam;
        /// <summary>
        /// 飞行方向
        /// </summary>
        private Vec3 FlyDir;
        /// <summary>
        /// 出生点地面高度
        /// </summary>
        private LFixed StartFloorHight;
        #endregion

        /// <summary>
        /// Working position for the current fly step: UpdateFly fills it with the straight-line
        /// target, OnScane may replace it with the hit position, and the parabola height is then
        /// applied to it.
        /// </summary>
        private Vec3 TempVec3;


        #endregion

        #region 特效
        /// <summary>
        /// Trail effect attached to the caster; created once in InitTailEffect and left in Reset to
        /// run out on its configured duration.
        /// </summary>
        private KOpAttachEffect mTailEffect;   //尾迹特效
        #endregion

        #region 回调
        /// <summary>
        /// OnScane cached as a delegate in the constructor so every ScaneR call reuses one
        /// instance.
        /// </summary>
        Func<KPhys.ContentList, Vec3, bool> mOnScane;//注册的回调
        #endregion

        #region 粘着相关
        /// <summary>
        /// Entity the charge is attached to; only SetStickTarget changes it.
        /// </summary>
        private KernalEntity StickTarget;//被粘住的目标
        /// <summary>
        /// Copy of the target's DistinguishSign taken when attaching; UpdateStick drops the charge
        /// once the live value differs.
        /// </summary>
        private int TargetDistinguishSign;//敌我识别标记
        /// <summary>
        /// Time spent stuck to the current target; another charge's RefreshAdhereTime may reset it
        /// to zero.
        /// </summary>
        private LFixed StickTime;//粘住时间
        #endregion
        #region 累计粘着相关
        /// <summary> 最大粘着数量 </summary>
        private int MaxAdhereCount;
        /// <summary> key: target entity - val: List&lt;KOpStickyChargeMove&gt; </summary>
        private const string ARKey = "AdhereRecord";
        #endregion
        public KOpStickyChargeMove()
        {
            Model = new StickyChargeMoveActionInfo();
            this.SetEditorInfo(Model);
            mOnScane = OnScane;
        }
        public static void SetUp(KActionReflector R)
        {
            R.Regist<KOpStickyChargeMove>(E_ActionType.A_CHARGE_MOVE,"炸弹王粘性炸弹抛出移动");
        }
        protected override void OnEditorInfoChange()
        {
            Model = EditorInfo as StickyChargeMoveActionInfo;
        }

        /// <summary>
        /// Exposes BombKingEntity to child actions under id 1; any other id returns an empty param.
        /// </summary>
        public override CommonActionParam GetParentActionParam(int id)
        {
            CommonActionParam result = new CommonActionParam();
            switch (id)
            {
                case 1: result.O = this.BombKingEntity; break;
            }
            return result;
        }        
        /// <summary>
        /// Order matters: CasterEntity, BombKingEntity and StartPos must be set before InitFly
        /// reads them, and SetState(Fly) comes last so the Fly entry timing and silence buff follow
        /// a fully initialised action.
        /// </summary>
        protected override void Start(KBaseAction prevNode)
        {
            base.Start(prevNode);
            IsFirstScane = true;
            SumTime = LFixed.zero;
            SumAdhereTime = LFixed.zero;
            CasterEntity = SkillInfo.CasterEntity;
            BombKingEntity = CasterEntity.GetParentEntity();
            StartPos = CasterEntity.Transform.position;
            StartRot = CasterEntity.Transform.GetRot();
            #region 堆积数初始化
            // The card value is rounded to an int, and a result of 0 means no cap in
            // AddAdhereRecord; for example a card value of 2.6 gives a cap of 3.
            MaxAdhereCount = (int)KBaseAction.KCache.CardUtil.GetCardValue(Model.MaxAdhereCountCardEffect, CasterEntity, Fix.ToFix(Model.MaxAdhereCount)).round;
            #endregion
            #region 粘着时间初始化
            // Only the first card effect id in the list is used; a null or empty list falls back
            // to the raw Model.AdhereTime.
            if (Model.AdhereTimeCardEffectIDL != null && Model.AdhereTimeCardEffectIDL.Count > 0)
            {
                int SkillCardEffectID = Model.AdhereTimeCardEffectIDL[0];
                SumAdhereTime = KBaseAction.KCache.CardUtil.GetCardValue(SkillCardEffectID, CasterEntity, Model.AdhereTime);
            }
            else
            {
                SumAdhereTime = Model.AdhereTime;
            }
            #endregion
            InitFly();
            InitTailEffect();
            InitStick();
            InitDrop();
            SetState(State.Fly);
        }


        /// <summary>
        /// Returns both checkers, unsticks (which detaches the caster and takes it off the target's
        /// adhere list), and sets HasSilenceBuff to false so its setter removes the buff if it was
        /// on.
        /// </summary>
        protected override void Reset()
        {
            base.Reset();
            if (mChecker != null)
            {
                mChecker.Release();
            }
            if (mWallChecker != null)
            {
                mWallChecker.Release();
            }
            IsFirstScane = true;
            SetStickTarget(null);
            IsBomb = false;
            HasSilenceBuff = false;
            state = State.None;
            BombKingEntity = null;
            // Instead of removing the trail at once, it is detached and given its configured
            // duration to finish; a zero duration hides its display immediately.
            if (mTailEffect != null)
            {
                mTailEffect.mAttachEntity = null;
                LFixed during = Model.SkillEffectConfigDic[Model.TailEffect].Duration;
                mTailEffect.SetDuring(during);
                if (during == LFixed.zero)
                {
                    mTailEffect.GetEffect().KDisplay.SetActive(false);
                }
                mTailEffect = null;
            }
        }

        /// <summary>
        /// Fires EET_BeReset, the same timing SetState fires when leaving Stick.
        /// </summary>
        protected override void OnBeforeReset()
        {
            EventTiming((int)KE_EventTiming.EET_BeReset, null);
        }

        #region 炸弹逻辑
        /// <summary>
        /// SetState(None) runs before the IsBomb guard, so even a repeat call halts state updates;
        /// only the first call looks up the summon skill on the parent skill list and starts its
        /// first node. A missing skill still marks the charge as exploded.
        /// </summary>
        private void Bomb()
        {
            SetState(State.None);
            if (this.IsBomb)
                return;
            this.IsBomb = true;
            KSkillInfo bombInfo = this.SkillInfo.mParent.GetSkillInfoBySkillID(Model.SummonBombSkillID);

            if (bombInfo != null)
            {
                KBaseAction node = bombInfo.CreateFirst();
                bombInfo.Entry.AddToList(node);
                node.InvokeStart(null);
            }
        }
        #endregion        
        /// <summary>
        /// Each frame: advance the fuse, run the current state's handler, then test both explosion
        /// triggers. The tests run after the handler, so a Bomb call made by OnScane during
        /// UpdateFly also finishes the action in that same frame.
        /// </summary>
        protected override KActionResult UpdateSelf()
        {
            SumTime += GameConfig.FTime;
            switch (this.state)
            {
                case State.Fly:
                    UpdateFly();
                    break;
                case State.Stick:
                    UpdateStick();
                    break;
                case State.Drop:
                    UpdateDrop();
                    break;
            }
            if (SumTime > Model.BombTime)
                Bomb();
            // Each link down to HP is checked, so a parent without a model or HP never triggers
            // the explosion here.
            if (BombKingEntity != null && BombKingEntity.Model != null 
                && BombKingEntity.Model.HP != null && BombKingEntity.Model.HP.IsDead)
                Bomb();
            if (IsBomb)
            {
                return KActionResult.FINISHED;
            }
            return KActionResult.CONTINUE;
        }
        /// <summary>
        /// Repeated states are ignored, so entry timings fire once per transition. The silence buff
        /// follows the state and is on only in Fly; entering Stick or Floor fires Status2 plus its
        /// own entry timing, entering Fly fires Status1, and leaving Stick fires BeReset. Entering
        /// Floor also calls SetAngle3D(true) on the caster's display.
        /// </summary>
        private void SetState(State state)
        {
            if (this.state == state)
                return;
            HasSilenceBuff = state == State.Fly;
            switch (state)
            {
                case State.Stick:
                    EventTiming((int)KE_EventTiming.EET_Status2, null);
                    EventTiming((int)KE_EventTiming.EET_EnterStick, null);
                    break;
                case State.Floor:
                    EventTiming((int)KE_EventTiming.EET_Status2, null);
                    EventTiming((int)KE_EventTiming.EET_EnterFloor, null);
                    CasterEntity.KDisplay.SetAngle3D(true);
                    break;
                case State.Fly:
                    EventTiming((int)KE_EventTiming.EET_Status1, null);
                    break;
                default:
                    break;
            }
            if (this.state == State.Stick)
            {
                EventTiming((int)KE_EventTiming.EET_BeReset, null);
            }
            this.state = state;
        }
        #region 飞行逻辑
        /// <summary>
        /// 初始化飞行的相关逻辑
        /// </summary>
        private void InitFly()
        {
            // Hight is the start point's height above the terrain plus one; MaxLength is the fire
            // radius of the parent's first skill times CircleRatio plus Model.FireRadiusAdjust.
            StartFloorHight = KGameScene.Current.mMapHypsogramInfo.GetHeight(StartPos.x, StartPos.z);
            Hight = StartPos.y - StartFloorHight + LFixed.one;
            FlySumTime = LFixed.zero;
            KSkillInfo skillInfo = BombKingEntity.Model.SkillStatusInfo.mSkillInfos[0];
            MaxLength = skillInfo.GetFireRadius() * skillInfo.CircleRatio + Model.FireRadiusAdjust;
            // Clamped to a small minimum so the division by MaxLength below never divides by zero.
            MaxLength = LFixed.Max(MaxLength, LFixed._01);
            // Chosen so FlyCalculateY gives Hight at distance 0 and 0 at MaxLength, since a*L*L +
            // (-a*L - h/L)*L + h = 0. Example: Accelerated -0.25, Hight 2 and MaxLength 4 give
            // ParabolaParam 1 - 0.5 = 0.5, so y is 2 at distance 0, 2 at distance 2 and 0 at
            // distance 4.
            ParabolaParam = -Fix.ToFix(Model.Accelerated) * MaxLength - Hight / MaxLength;
            FlyDir = StartRot * Vec3.forward;
            //创建作用域
            mChecker = KCircleInfo.Get();
            mChecker.mLogicTransform.position = StartPos;
            mChecker.mLogicTransform.rotation = StartRot;
            mChecker.mLogicTransform.Angle = (short)StartRot.Angle;
            mChecker.radius = Model.FlyCheckRadius;
            mChecker.CalculatePoints();
            // mWallChecker has its own radius and only decides whether a wall or edge counts in
            // HitWall; mChecker with FlyCheckRadius is the circle ScaneR sweeps.
            mWallChecker = KCircleInfo.Get();
            mWallChecker.mLogicTransform.position = StartPos;
            mWallChecker.mLogicTransform.rotation = StartRot;
            mWallChecker.mLogicTransform.Angle = (short)StartRot.Angle;
            mWallChecker.radius = Model.WallCheckRadius;
            mWallChecker.CalculatePoints();
        }
        /// <summary>
        /// 初始化尾迹特效
        /// </summary>
        private void InitTailEffect()
        {
            // Creates the trail only when none exists yet, attached to the caster with an
            // unlimited duration that Reset later replaces.
            if (Model.TailEffect.Filled() && mTailEffect == null)
            {
                string TailEffectName = Model.TailEffect;
                if (StringExt.Filled(TailEffectName))
                {
                    mTailEffect = CreateAttachTRACING(TailEffectName, LFixed.maxValue, CasterEntity, AttachPointConvertor.ToInt(E_AttachPoint.NULL), Vec3.zero, Rot.identity,SkillInfo.GetCasterSkinID);
                }
            }
        }

        /// <summary>
        /// Moves the charge one frame along FlyDir at Model.Speed, sweeping mChecker from the
        /// previous position to the new one so OnScane can stop it on an enemy or wall. The
        /// distance is then measured from wherever the charge ended up, the parabola gives its
        /// height, and a height under the terrain lands it in Floor.
        /// </summary>
        private void UpdateFly()
        {
            FlySumTime += GameConfig.FTime;
            LFixed curFlyDistance = FlySumTime * Model.Speed;
            Vec3 orginPos = CasterEntity.Transform.position;
            Vec3 targetPos = StartPos + FlyDir * curFlyDistance;
            TempVec3 = targetPos;
            // The first sweep starts at the parent entity's position instead of the caster's, so
            // targets between the thrower and the spawn point are also scanned.
            if (IsFirstScane)
            {
                Vec3 masterPos = CasterEntity.ParentEntity.Lock().Transform.position;
                KBaseAction.KCache.Phys.ScaneR(mChecker, masterPos,targetPos, mOnScane);
                IsFirstScane = false;
            }
			else
            {
                KBaseAction.KCache.Phys.ScaneR(mChecker, orginPos, targetPos, mOnScane);
            }
            ///修改最后目标位置的真正y
            curFlyDistance = (TempVec3 - StartPos).fastMagnitude;
            TempVec3.y = FlyCalculateY(curFlyDistance);
			LFixed targetHeight = KGameScene.Current.mMapHypsogramInfo.GetHeight(TempVec3.x, TempVec3.z);
            //飞行状态碰到地面的物理逻辑
            if (state == State.Fly && TempVec3.y < targetHeight)
            {
                LFixed reayDis = targetHeight - TempVec3.y;
                TempVec3.y = targetHeight;
                SetState(State.Floor);
            }

            CasterEntity.Transform.position = TempVec3;
            mChecker.mLogicTransform.position = TempVec3;
            mWallChecker.mLogicTransform.position = TempVec3;
            mWallChecker.CalculatePoints();
        }
        private LFixed FlyCalculateY(LFixed flyDistance)
        {
            LFixed resultY = Model.Accelerated * flyDistance * flyDistance + ParabolaParam * flyDistance + Hight;
            return resultY;
        }
        #region 撞墙判定
        /// <summary>
        /// Only rectangle and circle triggers are tested; any other trigger shape counts as no hit.
        /// </summary>
        private bool HitWall(KTrigger trigger)
        {
            if (trigger is KRectInfo)
            {
                return mWallChecker.Hit(trigger as KRectInfo);
            }
            if (trigger is KCircleInfo)
            {
                return mWallChecker.Hit(trigger as KCircleInfo);
            }
            return false;
        }
        #endregion
        /// <summary>
        /// 飞行过程中作用域每次扫描到目标都会回调这个函数
        /// 在Monster或者墙壁停下
        /// </summary>
        private bool OnScane(KPhys.ContentList L, Vec3 hitPos)
        {
            // Walks the scan results in order and handles only the first qualifying one: an
            // attackable, active entity of another team, or a wall or edge that mWallChecker
            // overlaps. Returns true once it handles a hit and false if nothing qualified; all
            // other tags are passed over.
            int cnt = L.Count;
            for (int i = 0; i < cnt; i++)
            {
                KPhys.Content ct = L[i];
                KTrigger target = ct.Target;
                if (target == null)
                {
                    continue;
                }
                switch(target.Tag)
                {
                    case E_TagI.ENTITY:
                        KernalEntity entity = target.Entity;
                        if(entity != null && entity.CanBeAttacked)
                        {
                            if(entity.IsActiveEntity && entity.Model.TeamID != SkillInfo.Parent.TeamID)
                            {
                                // The hit position becomes this frame's end point, so UpdateFly
                                // places the charge at the contact point.
                                TempVec3 = hitPos;
                                // Hitting a BOMB entity explodes the charge at once instead of
                                // sticking.
                                if (entity.EntityType == (int)E_KernalEntityType.BOMB)
                                {
                                    Bomb();
                                }
                                else
                                {
                                    // Stick is entered before the target is set, so its entry
                                    // timings and the silence buff removal happen first;
                                    // SetStickTarget then attaches and records the charge.
                                    SetState(State.Stick);
                                    SetStickTarget(entity);
                                }
                                return true;
                            }
                        }
                        break;
                    case E_TagI.WALL:
                    case E_TagI.EDGE:
                        if (HitWall(target))
                        {
                            // Wall and edge hits only start a drop; UpdateDrop then lowers the
                            // charge from the hit position.
                            SetState(State.Drop);
                            TempVec3 = hitPos;
                            return true;
                        }
                        break;
                    case E_TagI.OBSTACLE:
                    case E_TagI.SUNKEN:
                    case E_TagI.MOVE:
                    case E_TagI.TEAM_A:
                    case E_TagI.TEAM_B:
                        break;
                    default:
                        break;
                }
            }
            return false;
        }
        #endregion

        #region 粘着逻辑
        /// <summary>
        /// When StickTarget is already null, as after Reset, SetStickTarget(null) returns at its
        /// equality check and nothing is detached.
        /// </summary>
        private void InitStick()
        {
            StickTime = LFixed.zero;//时间清零
            SetStickTarget(null);//清空粘着目标
        }
        /// <summary>
        /// Setting the same entity does nothing. Null detaches the caster, places it at the old
        /// target's position with y set to 1, and removes it from that target's adhere list; a
        /// non-null entity attaches it at BODY_3 keeping its height offset and relative rotation,
        /// then records it. StickTarget is assigned only after these calls because
        /// RemoveAdhereRecord, including the call inside AddAdhereRecord, must still see the
        /// previous target.
        /// </summary>
        private void SetStickTarget(KernalEntity entity)
        {
            if(entity == StickTarget)
            {
                return;
            }
            if (entity == null)
            {
                CasterEntity.DisAttach();
                CasterEntity.SetTraceTarget(null);
                CasterEntity.Transform.position = StickTarget.Transform.position;
                CasterEntity.Transform.position.y = LFixed.one;
                RemoveAdhereRecord();  // 需求 #1686
            }
            else
            {
                LFixed dwHeight = CasterEntity.Transform.position.y - entity.Transform.position.y;
                Vec3 vLocalPos = new Vec3(0, (int)dwHeight, 0);
                Rot localRot = CasterEntity.Transform.rotation * entity.Transform.rotation.Inverse();
                CasterEntity.AttachTo(entity, vLocalPos, localRot, AttachPointConvertor.ToInt(E_AttachPoint.BODY_3), AttachInfo.CREATE_FOLLOW_TARGET);
                CasterEntity.SetTraceTarget(entity.Transform);
                AddAdhereRecord(entity);   // 需求 #1683  #1686
            }
            StickTarget = entity;
            if (StickTarget != null)
            {
                // Saved so UpdateStick can spot a later change of the target's side.
                TargetDistinguishSign = StickTarget.DistinguishSign;
            }
        }
        /// <summary>
        /// Ends the stick when its time runs out, the target dies, or the target's DistinguishSign
        /// changes; each case leaves through Drop, so the charge falls from where it was released.
        /// Example: with SumAdhereTime 2, the frame that brings StickTime to 2 detaches, and the
        /// StickTarget == null branch enters Drop in that same frame.
        /// </summary>
        private void UpdateStick()
        {
            StickTime += GameConfig.FTime;
            if (StickTime >= SumAdhereTime)
            {
                SetStickTarget(null);
            }
            if (StickTarget == null)//被粘着者不存在
            {
                SetState(State.Drop);
            }
            else if (StickTarget.Model.HP != null && StickTarget.Model.HP.IsDead)//被粘着者死亡
            {
                SetStickTarget(null);
                SetState(State.Drop);
            }
            else if (StickTarget.DistinguishSign != TargetDistinguishSign)//发生了阵营变化
            {
                SetStickTarget(null);
                SetState(State.Drop);
            }
        }
        #endregion
        /// <summary>
        /// 清除粘着
        /// </summary>
        public void LeaveStick()
        {
            // Acts only while stuck; AddAdhereRecord calls it on the oldest charge in a target's
            // list to keep MaxAdhereCount, and the detach inside takes that charge off the list.
            if (state == State.Stick)
            {
                SetStickTarget(null);
                SetState(State.Drop);
            }
        }
        #region 下落逻辑
        private void InitDrop()
        {

        }
        /// <summary>
        /// Falls straight down with no arc, lowering y by Model.Speed times GameConfig.FTime each
        /// frame (0.5 for speed 5 and FTime 0.1), and enters Floor once it reaches the terrain
        /// height below.
        /// </summary>
        private void UpdateDrop()
        {
            Vec3 pos = CasterEntity.Transform.position;
            LFixed curY = pos.y;
            curY -= Model.Speed * GameConfig.FTime;
            LFixed floorHight = KGameScene.Current.mMapHypsogramInfo.GetHeight(pos.x, pos.z);
            if (curY < floorHight)
            {
                curY = floorHight;
                SetState(State.Floor);
            }
            pos.y = curY;
            CasterEntity.Transform.position = pos;
        }
        #endregion


        #region 粘着状态叠加相关
        /// <summary>
        /// record获取，防止空的情况
        /// </summary>
        private System.Collections.Generic.Dictionary<KernalEntity,System.Collections.Generic.List<KOpStickyChargeMove>> AdhereRecord
        {
            // Lazily creates, in the status object returned by BombKingEntity's
            // SkillStatusInfo.GetVO() under ARKey, a map from stuck target to the charges on it;
            // charges that reach the same status object share this map.
            get
            {
                KSharedStatus userStatus = BombKingEntity.Model.SkillStatusInfo.GetVO();
                if (!userStatus.Map.ContainsKey(ARKey))
                {
                    userStatus[ARKey] = new System.Collections.Generic.Dictionary<KernalEntity,System.Collections.Generic.List<KOpStickyChargeMove>>();
                }
                return userStatus[ARKey] as System.Collections.Generic.Dictionary<KernalEntity,System.Collections.Generic.List<KOpStickyChargeMove>>;
            }
        }

        /// <summary>
        /// Like AdhereRecord, creates an empty list for a target on first use, so callers never get
        /// null.
        /// </summary>
        private System.Collections.Generic.List<KOpStickyChargeMove> GetAdhereRecord( KernalEntity target)
        {
            System.Collections.Generic.Dictionary<KernalEntity, System.Collections.Generic.List<KOpStickyChargeMove>> ar = AdhereRecord;
            if (!ar.ContainsKey(target))
            {
                ar[target] = new System.Collections.Generic.List<KOpStickyChargeMove>();
            }
            return ar[target];
        }
        /// <summary>
        /// 需求 #1683 
        /// </summary>
        private void AddAdhereRecord(KernalEntity target)
        {
            // StickTarget still holds the previous target here, so a charge moving straight from
            // one target to another leaves the old list first.
            if (StickTarget != null)   // 移除玩家原本身上的buff
            {
                RemoveAdhereRecord();
            }
            System.Collections.Generic.List<KOpStickyChargeMove> ar = GetAdhereRecord(target);
            ar.Add(this);   // 新增自己作为该目标身上新的buff记录
            // A cap of 0 means unlimited. Otherwise the oldest entry leaves: with a cap of 3 and
            // three charges already on the target, adding a fourth makes the count 4,
            // ar[0].LeaveStick removes that oldest charge, and the list is back to 3.
            if (MaxAdhereCount != 0 
                && ar.Count > MaxAdhereCount)   // 当现有buff数量大于  当前buff的 最大可存在数量
            {
                ar[0].LeaveStick();     // 移除列表中第一个
            }
            // Resets StickTime on every charge in the list, this one included, so all charges on
            // the target stay a full SumAdhereTime from now.
            if (Model.IsRefreshAdhereTime) // 刷新粘性时间
            {
                RefreshAdhereTime(ar);
            }
            RefreshCountUIShow(ar.Count, target);
        }
        /// <summary>
        /// 需求 #1682 
        /// </summary>
        private void RemoveAdhereRecord()
        {
            // Does nothing without a target or when this charge is not in the target's list, so a
            // repeat call changes nothing.
            if(StickTarget == null)
            {
                return;
            }
            System.Collections.Generic.List<KOpStickyChargeMove> ar = GetAdhereRecord(StickTarget);
            if (!ar.Contains(this))
            {
                return;
            }
            ar.Remove(this);
            RefreshCountUIShow(ar.Count, StickTarget);
        }
        /// <summary>
        /// Sends the current count and the cap to the target's display; a null target shows
        /// nothing.
        /// </summary>
        private void RefreshCountUIShow(int count,KernalEntity target)
        {
            if(target != null)
            {
                target.KDisplay.SetBombCount(count, MaxAdhereCount);
            }
        }

        #region 状态驱动沉默buff 
        private bool mHasSilenceBuff = false;
        /// <summary>
        /// The setter acts only on a change, adding buff SilenceBuffID to SkillInfo.Entity when
        /// turned on and removing it when turned off.
        /// </summary>
        private bool HasSilenceBuff
        {
            get
            {
                return mHasSilenceBuff;
            }
            set
            {
                if (mHasSilenceBuff != value)
                {
                    mHasSilenceBuff = value;
                    if (mHasSilenceBuff)
                    {
                        AddBuff(SilenceBuffID, SkillInfo.Entity, null);
                    }
                    else
                    {
                        RemoveBuff(SkillInfo.Entity, SilenceBuffID);
                    }
                }
            }
        }
        private const int SilenceBuffID = 106;
        #endregion

        /// <summary>
        /// A null or empty list is left alone; otherwise every charge in it restarts its stick time
        /// from zero.
        /// </summary>
        public void RefreshAdhereTime(List<KOpStickyChargeMove> ar)
        {
            if (ar != null && ar.Count > 0)
            {
                for (int i = 0, imax = ar.Count; i < imax; i++)
                {
                    ar[i].StickTime = LFixed.zero;
                }
            }
        }
        #endregion
    }
}
