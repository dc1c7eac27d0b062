/*
 * Places a circular obstacle for a skill. Start spawns the configured effect entity on the terrain
 * at the start position and arms a timeout of Model.Time. The first UpdateSelf builds one
 * KCircleInfo collider tied to that effect, registers it with the physics' dynamic circles and
 * collects entities already standing inside it, which are told to get out of the barrier on the
 * following update. The action finishes when the timeout armed in Start fires or when a
 * STOP_ACTION_NODE message matches its action ID. Reset unregisters the message, releases the
 * effect, and removes and releases every collider.
 */
using System;
using System.Collections.Generic;

namespace DRALEBEX
{
    /// <summary>
    /// 释放障碍。
    /// 放置障碍物，控制它的存在时机
    /// </summary>
    public class KOpObstacle : KBaseAction
    {
        public ObstacleActionInfo Model;
        /// <summary>
        /// Set by a matching stop message; UpdateSelf then returns FINISHED on its next call.
        /// </summary>
        private bool mTriggerStopped = false;

        /// <summary>
        /// Start position read from the parent in InitParam; Start places the effect at this x and
        /// z with the terrain height, and CreateChecker places the collider here.
        /// </summary>
        private Vec3 StartPos;
        private KernalEntity mObstacleEffect;
        /// <summary>
        /// Optional entity from the parent; when set and the obstacle is not divisional, the
        /// collider is tagged as a trap whose caster ID is this entity's ID.
        /// </summary>
        private KernalEntity mTrapEntity;
        /// <summary>
        /// False until the first UpdateSelf builds the collider, so the collider is created once
        /// per run.
        /// </summary>
        private bool isCreateChecker = false;
        /// <summary>
        /// Raised only by ObstacleOver when the end timeout fires.
        /// </summary>
        private bool isOver = false;
        /// <summary>
        /// Handle of the end timeout, used to cancel it on a stop message or before reset; Reset
        /// sets it to -1.
        /// </summary>
        private int mObstacleTimeout = 0;
        private Action<ITimerContext> mObstacleOver;

        /// <summary>
        /// Colliders owned by this node; CreateChecker fills it with one circle, and Reset removes
        /// each one from the dynamic circles and releases it.
        /// </summary>
        private List<KTrigger> mCheckerList = new List<KTrigger>();
        /// <summary>
        /// Move components of entities found inside the new circle; they are gathered in
        /// CreateChecker and pushed out, then cleared, on the next UpdateSelf.
        /// </summary>
        private List<KMoveComponent> mTempCheckerList = new List<KMoveComponent>();
        /***************************** 成员方法 *****************************/
        public KOpObstacle()
        {
            Model = new ObstacleActionInfo();
            SetEditorInfo(Model);
            mObstacleOver = ObstacleOver;
        }

        public static void SetUp(KActionReflector R)
        {
            R.Regist<KOpObstacle>(E_KActionType.KOpObstacle, "释放一个障碍");
        }

        protected override void OnEditorInfoChange()
        {
            Model = EditorInfo as ObstacleActionInfo;
        }

        protected override void Start(KBaseAction prevNode)
        {
            base.Start(prevNode);
            InitParam(prevNode);
            // The effect, its terrain-snapped placement and the end timeout are set up only when
            // an effect is configured; without one, no timeout is armed.
            if (Model.Effect.Filled())
            {
                int effectid = SkillInfo.Entity.Model.TeamID;

                mObstacleEffect = KCache.Factory.CreateSkillEntity(Model.Effect, SkillInfo.GetCasterSkinID, effectid, SkillInfo.Entity);

                Vec3 pos = StartPos;
                pos.y = KCache.Scene.mMapHypsogramInfo.GetHeight(pos.x, pos.z);
                mObstacleEffect.Transform.position = pos;
                mObstacleEffect.Transform.rotation = Rot.identity;
                isOver = false;
                // ObstacleOver only raises isOver; UpdateSelf turns that flag into FINISHED.
                mObstacleTimeout = SetTimeout(ObstacleOver, Model.Time);
                isCreateChecker = false;
            }

            // Listening for STOP_ACTION_NODE lets another node end the obstacle early; Reset
            // removes the registration.
            if (Model.TriggerStop)
            {
                SkillInfo.Entity.KNotifier.Regist("STOP_ACTION_NODE", this);
            }
        }
        public override void OnMessage(ref EventArgumentsF e)
        {
            // The message carries an action ID. A value of 0 stops every listening obstacle; any
            // other value stops only the one whose Model.ActionID matches, e.g. 7 stops
            // Model.ActionID 7 and leaves 8 running.
            int actionID = (int)(e.param as IntValue);
            if (actionID == 0 || Model.ActionID == actionID)
            {
                mTriggerStopped = true;
                // The pending timeout is cancelled so ObstacleOver cannot fire after the stop.
                RemoveTimeout(mObstacleTimeout);
            }
        }
        private void InitParam(KBaseAction parent)
        {
            SetParamValue_Vec3_Y0(parent, Model.StartPos, out StartPos);
            if (Model.TrapEntity.Filled())
            {
                SetParamValue(parent, Model.TrapEntity, out mTrapEntity);
            }
        }

        private void SetEffectTag(KTrigger trigger)
        {
            // The checks run in order and only one applies. A divisional obstacle takes the
            // caster's camp (the parent entity's camp when the caster is a skill entity).
            // Otherwise a trap entity gives TRAP_ENTITY with the trap's ID as caster. If neither
            // applies, the tag stays OBSTACLE.
            E_TagI tag = E_TagI.OBSTACLE;

            if (Model.IsDivisional)
            {
                KernalEntity kernal = SkillInfo.Entity;
                if (kernal.EntityType == E_KernalEntityType.SKILL)
                {
                    tag = kernal.ParentEntity.Lock().Model.Camp;
                }
                else
                {
                    tag = kernal.Model.Camp;
                }
            }
            else if (mTrapEntity != null)
            {
                tag = E_TagI.TRAP_ENTITY;
                trigger.SetCasterID(mTrapEntity.Model.ID);
            }

            trigger.SetTag(tag);
        }
        private void ObstacleOver(ITimerContext ti)
        {
            isOver = true;
        }
        protected override void OnBeforeReset()
        {
            // The end timeout is cancelled before the reset runs, so it cannot set isOver
            // afterwards.
            RemoveTimeout(mObstacleTimeout);
        }
        protected override void Reset()
        {
            SkillInfo.Entity.KNotifier.Remove("STOP_ACTION_NODE", this);
            mTriggerStopped = false;
            base.Reset();
            ReleaseSkillEntity(ref mObstacleEffect);
            mTrapEntity = null;
            mObstacleTimeout = -1;

            // Each collider is taken out of the dynamic circle set with RemoveDelay before it is
            // released.
            if (mCheckerList != null && mCheckerList.Count > 0)
            {
                for (int i = 0, iMax = mCheckerList.Count; i < iMax; i++)
                {
                    KTrigger trigger = mCheckerList[i];
                    KCache.Phys.mDynamicCircleItems.RemoveDelay(trigger as KCircleInfo);
                    trigger.Release();
                }
                mCheckerList.Clear();
            }
            mTempCheckerList.Clear();
        }
        protected override KActionResult UpdateSelf()
        {
            // A stop message takes priority over everything else, even before the collider is
            // built.
            if(mTriggerStopped)
            {
                return KActionResult.FINISHED;
            }
            // Entities found inside the circle when it was created are pushed out here, one update
            // after creation.
            if (mTempCheckerList.Count > 0)
            {
                for (int i = 0, iMax = mTempCheckerList.Count;i < iMax;i++)
                {
                    KMoveComponent s = mTempCheckerList[i];
                    s.GetOutOfBarrier();
                }
                mTempCheckerList.Clear();
            }
            if (!isCreateChecker)
            {
                isCreateChecker = true;
                CreateChecker();
            }
            if (isOver)
            {
                return KActionResult.FINISHED;
            }
            return KActionResult.CONTINUE;
        }
        private void CreateChecker()
        {
            // The collider comes from KCircleInfo.Get and is handed back through Release in Reset.
            KCircleInfo circle = KCircleInfo.Get();

            mCheckerList.Clear();
            mCheckerList.Add(circle);
            KLogicTransform t = circle.mLogicTransform;
            t.position = StartPos;
            t.rotation = Rot.identity;
            t.localScale = Vec3.one;
            // The outer radius and the inside radius both come from the model.
            circle.radius = Model.Radius;
            circle.mSizer = Model.InsideRadius;
            circle.SetEntity(mObstacleEffect);
            SetEffectTag(circle);
            circle.CalculatePoints();
            KCache.Phys.mDynamicCircleItems.AddDelay(circle);
            mTempCheckerList.Clear();
            // Checks the new collider's overlaps and records each entity's move component once, so
            // an entity touched by several contacts is pushed out only once.
            for (int j = 0, jMax = mCheckerList.Count; j < jMax; j++)
            {
                KTrigger checker = mCheckerList[j];
                if (checker is KCircleInfo)
                {
                    KCircleInfo circleInfo = checker as KCircleInfo;
                    KPhys.ContentList result = KCache.Phys.Check(circleInfo, null);
                    for (int k = 0, kMax = result.Count; k < kMax; k++)
                    {
                        KPhys.Content c = result[k];
                        KernalEntity entity = c.Target.Entity;
                        if (entity != null)
                        {
                            KernalEntity targetEntity = entity as KernalEntity;
                            if (targetEntity.KMove != null)
                            {
                                KernalEntity targetKernal = targetEntity as KernalEntity;
                                if (!mTempCheckerList.Contains(targetKernal.KMove))
                                {
                                    mTempCheckerList.Add(targetKernal.KMove);
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
