/*
 * Drags a target entity toward a point in front of the caster. Start resolves the target and the
 * start point, spawns a hook effect that traces a logic transform and a chain effect attached
 * between hook and caster, and applies a drag buff. UpdateSelf moves the logic transform toward
 * the end point by DragSpeed per frame and pins the target to it. It finishes on arrival or when
 * the target dies, and on arrival it drops the target to ground height. An optional DragDelay
 * holds the movement until a timeout sets IsStartDrag. OnBeforeReset removes the buff and the
 * timeout, and Reset releases both effects.
 */
using System;

namespace DRALEBEX
{
    //拖拽阶段
    public class KOpDrag : KBaseAction
    {
        /// <summary>
        /// Added in Start and removed in OnBeforeReset; both calls must use this same id.
        /// </summary>
        private const int DragBuffID = 167;
        /// <summary>
        /// Animation played on the target during the drag delay, and only if the target's animation
        /// component has it.
        /// </summary>
        private const string HIT_ACTION = "Hit";

        /// <summary>
        /// Set in InitParam as caster distance divided by DragSpeed and used as the play time of
        /// the hit animation.
        /// </summary>
        private LFixed mPlayTime;
        public DragActionInfo Model;
        Vec3 startPos;
        KernalEntity target;
        /// <summary>
        /// Its position is the drag point that the hook traces and the target is pinned to; its
        /// rotation faces away from the caster.
        /// </summary>
        KLogicTransform dargTF;   //用逻辑Transform 比较好控制
        KernalEntity mHookEffect;//勾链分开。 勾头作为表现移动        
        KernalEntity mChainEffect;//attach  到 mHookEffect上
        bool IsStartDrag;
        /// <summary>
        /// Id of the pending delay timeout; StartDrag sets it to -1 once the timeout fires.
        /// </summary>
        int StartDragTimeoutID;
        /// <summary>
        /// Created once in the constructor, so every SetTimeout call reuses one delegate instead of
        /// converting the method group again.
        /// </summary>
        System.Action<ITimerContext> mStartDrag;

        public KOpDrag()
        {
            Model = new DragActionInfo();
            this.SetEditorInfo(Model);
            this.dargTF = new KLogicTransform();
            mStartDrag = StartDrag;
        }

        public static void SetUp(KActionReflector R)
        {
            R.Regist<KOpDrag>(E_ActionFactoryID.DRAG_CONTROL_ID, "拖拽阶段");
        }

        protected override void OnEditorInfoChange()
        {
            this.Model = this.EditorInfo as DragActionInfo;
        }



        /// <summary>
        /// Shorthand for the logic transform's position, the point everything in this action moves.
        /// </summary>
        Vec3 dargPos
        {
            get
            {
                return dargTF.position;
            }
            set
            {
                dargTF.position = value;
            }
        }


        protected override void Start(KBaseAction prevNode)
        {
            base.Start(prevNode);
            InitParam(prevNode);
            var teamId = SkillInfo.Entity.Model.TeamID;

            // Casters with skin id 1 get the effect with skin 1 and no audio flag; all others pass
            // their own skin id and ask for audio.
            if (SkillInfo.GetCasterSkinID != 1)
            {
                mHookEffect = KCache.Factory.CreateSkillEntity(
                    Model.HookEffect,
                    null,
                    SkillInfo.GetCasterSkinID,
                    teamId,
                    skillEnt: SkillInfo.Entity,
                    needAudio: true
                    );
            }
            else
            {
                mHookEffect = KCache.Factory.CreateSkillEntity(
                  Model.HookEffect,
                  skinId: 1,
                  teamID: teamId,
                  skillEnt: SkillInfo.Entity
                  );
            }


            mHookEffect.Transform.position = dargTF.position;
            mHookEffect.Transform.rotation = dargTF.rotation;
            //不能先设置:会导致location:跳到camp 一次
            mHookEffect.SetTraceTarget(dargTF);

            mChainEffect = KCache.Factory.CreateSkillEntity(
                      Model.ChainEffect,
                    null,
                    skinId: SkillInfo.GetCasterSkinID,
                    teamID: teamId,
                    skillEnt: SkillInfo.Entity,
                    needAudio: true);


            // The chain hangs from the hook at the NULL point and from the caster's BODY_6 point,
            // and follows its target once the attach type is set on the next line.
            mChainEffect.AttachTo(mHookEffect,
                AttachPointConvertor.ToInt(E_AttachPoint.NULL),
                SkillInfo.Entity,
                AttachPointConvertor.ToInt(E_AttachPoint.BODY_6));
            mChainEffect.AttachData.SetAttachType(AttachInfo.CREATE_FOLLOW_TARGET);

            // 即使配错了, 至少还不抛Exception
            if (target != null)
            {
                // The buff and START_2 apply only when a target survived the filtering in
                // InitParam.
                AddBuff(DragBuffID, target);
                EventTiming((int)E_ChildActionTiming.START_2);
            }

            // The delay applies only with a target; without a target, or with a delay of zero,
            // dragging starts on the first update.
            if (target != null && Model.DragDelay > (LFixed)0)
            {
                IsStartDrag = false;
                //拖拽前摇特效--外部传入
                StartDragTimeoutID = SetTimeout(mStartDrag, Model.DragDelay);
                // The target plays its hit pose while it waits, timed to the whole drag length.
                PlayBlowFlyAction();
            }
            else
            {
                IsStartDrag = true;
            }
        }

        /// <summary>
        /// Filters the target, sets the start point, faces the drag transform away from the caster
        /// and works out the drag's play time.
        /// </summary>
        void InitParam(KBaseAction parent)
        {
            this.SetParamValue<KernalEntity>(parent, Model.Target, out target);
            if (target != null)
            {
                // Ground-type entities are never dragged; with no target the hook still flies to
                // the configured position.
                if (target.EntityType == (int)CharType.DESTGROUND)
                {
                    target = null;
                }
                else if(target != null && target.Model != null)
                {
                    //开始拖拽时，要判断是否满足drag条件
                    if (KOpBuff.BuffImmune.CanImmuneBuffType(target, E_BuffType.ELEMENT_DRAG) 
                    || target.Model.AllBuffs.HasBuffType(E_BuffType.ELEMENT_BOUND))
                    {
                        // Immunity to the drag buff type or an existing bound buff clears the
                        // target, so the hook moves but pulls nothing.
                        target = null;
                    }
                    else if (target.Model.AllBuffs.IsImmune(E_BuffType.ELEMENT_DRAG))
                    {
                        // Immunity recorded in the target's own buff set also clears the target.
                        target = null;
                    }
                }
            }
            this.SetParamValue_Vec3(parent, Model.DefaultPos, out startPos);
            dargPos = startPos;
            // 聚怪技能
            if (target != null)
            {
                //离目标更近，不受技能配置Pos影响
                LFixed y = startPos.y;
                // Uses the target's x and z but keeps the configured y, so the hook starts right
                // on the target at the set height.
                startPos = target.Transform.position;
                startPos.y = y;
                dargPos = startPos;
            }


            // Vector from the caster to the drag point; only its x and z go into the rotation.
            var v = (dargPos - SkillInfo.Entity.Transform.position);
            dargTF.rotation = new Rot(v.x, v.z);

            if (Model.DragSpeed > LFixed.zero)
            {
                // For example, a distance of 6 at speed 12 gives 0.5; a speed of zero or less
                // gives zero and skips the division.
                mPlayTime = Vec3.Distance(dargPos, SkillInfo.Entity.Transform.position) / Model.DragSpeed;
            }
            else
            {
                mPlayTime = LFixed.zero;
            }
        }

        /// <summary>
        /// POSITION_1 is the start point, POSITION_2 the current drag point, and RESULT_POS the
        /// target, which is null when it was filtered out.
        /// </summary>
        public override CommonActionParam GetParentActionParam(int id)
        {
            var p = new CommonActionParam();
            switch (id)
            {
                case (int)ActionParamTypeID.POSITION_1:
                    p = startPos;
                    break;
                case (int)ActionParamTypeID.POSITION_2:
                    p = dargPos;
                    break;
                case (int)ActionParamTypeID.RESULT_POS:
                    p.O = target;
                    break;
                default:
                    break;
            }

            return p;
        }

        /// <summary>
        /// Clears the target and releases both spawned effects after the base reset.
        /// </summary>
        protected override void Reset()
        {
            base.Reset();
            target = null;
            ReleaseSkillEntity(ref mHookEffect);
            ReleaseSkillEntity(ref mChainEffect);
        }

        /// <summary>
        /// END2 fires only when a target was dragged, while OVER_3 fires every time; the timeout is
        /// removed even when it already fired and its id is -1.
        /// </summary>
        protected override void OnBeforeReset()
        {
            if (target != null)
            {
                RemoveBuff(target, DragBuffID);
                EventTiming((int)E_ChildActionTiming.END2);
            }
            EventTiming((int)E_ChildActionTiming.OVER_3);
            RemoveTimeout(StartDragTimeoutID);
        }

        protected override KActionResult UpdateSelf()
        {
            var result = KActionResult.CONTINUE;
            if (IsStartDrag)
            {
                var caster = SkillInfo.Entity.Transform;
                // The end point is EndPosDelta turned by the caster's rotation and added to its
                // position; it is worked out every frame, so it follows a moving caster.
                var myEndPos = caster.rotation * Model.EndPosDelta_V3 + caster.position;

                // Exact arrival ends the drag without taking a step.
                if (myEndPos == dargPos)
                {
                    result = KActionResult.FINISHED;
                }
                else
                {
                    var frame = GameConfig.FTime;

                    // Distance covered this frame; for example, FTime 0.05 at speed 12 gives 0.6.
                    var stepDis = frame * Model.DragSpeed;

                    var delta = myEndPos - dargPos;
                    delta.y = LFixed.zero;
                    var dis = delta.fastMagnitude;

                    // Within one step the point snaps onto the end point, y included, so it never
                    // overshoots; for example, dis 0.4 against a step of 0.6 snaps.
                    if (dis <= stepDis)
                    {
                        dargPos = myEndPos;
                        result = KActionResult.FINISHED;
                    }
                    else
                    {
                        // Multiplying by 1/dis makes delta a unit direction; for example, delta
                        // (3,0,4) with dis 5 gives (0.6,0,0.8).
                        var step = delta * (LFixed.one / dis);

                        // The step is flattened before normalising, so horizontal travel is
                        // stepDis regardless of any height gap.
                        dargPos = dargPos + (step * stepDis);

                        if (myEndPos == dargPos)
                        {
                            result = KActionResult.FINISHED;
                        }
                    }
                }
            }

            // This runs even before dragging starts, so during the delay the target is held at the
            // start point.
            if (target != null)
            {
                // A dead target ends the drag at once and is no longer moved.
                if (!target.Model.HP.IsDead)
                {
                    target.Transform.position = dargPos;
                    if (result == KActionResult.FINISHED)
                    {
                        if (target.KMove != null)
                        {
                            // On arrival the target is pushed out of any barrier before its height
                            // is set.
                            target.KMove.GetOutOfBarrier();
                        }


                        //调整水平高度
                        var p = target.Transform.position;
                        // Puts the target on the terrain height map at its final x and z.
                        p.y = KernalCache.Instance.Scene.mMapHypsogramInfo.GetHeight(p.x, p.z);
                        target.Transform.position = p;
                    }
                }
                else
                {
                    result = KActionResult.FINISHED;
                }
            }

            return result;
        }

        /// <summary>
        /// Timer callback for the drag delay; the -1 marks the timeout as used.
        /// </summary>
        void StartDrag(ITimerContext it)
        {
            StartDragTimeoutID = -1;
            IsStartDrag = true;
        }

        /// <summary>
        /// 出招吹飞技能 被命中的单位也要摆出被吹飞的动作
        /// </summary>
        void PlayBlowFlyAction()
        {
            // Each guard skips the pose for a missing, model-less or dead target.
            if (target == null)
            {
                return;
            }

            if (target.Model == null)
            {
                return;
            }

            if (target.Model.ResurgenceInfo == null)
            {
                return;
            }


            if (target.Model.ResurgenceInfo.IsDead)
            {
                return;
            }

            if (target != null)
            {
                KAnimComponent anim = target.KAnim;
                if (anim != null &&
                    anim.HasAction(HIT_ACTION))
                {
                    anim.Decision.PlaySkill(HIT_ACTION, mPlayTime);
                }
            }

        }
    }

}
