/*
 * Runs a circle overlap test around the skill entity on every update until something configured as
 * a target lies inside it. Start reads a move context from the parent and, if there is one,
 * creates the circle collider and listens for message "13". Each CheckLogic call recenters the
 * circle and filters contacts by tag and team against the Model flags. On a match it raises event
 * 1, broadcasts "13" on the entity's notifier and tells the move context it reached its target,
 * after which UpdateSelf finishes.
 */
using System;
using System.Collections.Generic;

namespace DRALEBEX
{
    /// <summary>
    /// 【持续做圆形检测阶段】
    /// </summary>
    public class KOpPersistentlyCircleChecking : KBaseAction
    {
        /// <summary>
        /// Context from the parent, told of a successful match through ReachedTarget; without it no
        /// checking happens.
        /// </summary>
        private IYingMoveContext mMoveContext;
        private Action mOnSignalFinishd;
        private KPhys phys;
        private KCircleInfo mChecker;
        public PersistentlyCircleCheckingActionInfo Model;
        /// <summary>
        /// Set when message "13" arrives, including the one this node broadcasts on a match; Reset
        /// clears it.
        /// </summary>
        private bool mForceTimeout;
        /// <summary>
        /// List of matching contacts; it is non-null only while CheckLogic raises event 1.
        /// </summary>
        private KPhys.ContentList mTmpList;
        /// <summary>
        /// Circle center at the last match, exposed as parameter 1.
        /// </summary>
        private Vec3 mTmpPos;

        public KOpPersistentlyCircleChecking()
        {
            Model = new PersistentlyCircleCheckingActionInfo();
            SetEditorInfo(Model);
        }
        public static void SetUp(KActionReflector R)
        {
            R.Regist<KOpPersistentlyCircleChecking>(E_KActionType.KOpPersistentlyCircleChecking, "持续做圆形检测阶段");
        }
        protected override void OnEditorInfoChange()
        {
            Model = EditorInfo as PersistentlyCircleCheckingActionInfo;
        }

        protected override void Start(KBaseAction parent)
        {
            base.Start(parent);
            SetParamValue(parent, Model.ParamID_SignalInfo, out mMoveContext);
            phys = KernalCache.Instance.Phys;
            // Without a move context the collider and the message registration are skipped, and
            // UpdateSelf keeps returning CONTINUE.
            if (mMoveContext == null)
                return;

            InitChecker();
            SkillInfo.Entity.KNotifier.Regist("13", this);
        }

        private void InitChecker()
        {
            // The collider is created once per run; Reset releases it and nulls the field, so the
            // next Start makes a fresh one.
            if(mChecker == null)
            {
                mChecker = KCircleInfo.Get();
                mChecker.radius = Model.Radius;
            }
        }
        public override CommonActionParam GetParentActionParam(int id)
        {
            CommonActionParam param = new CommonActionParam();

            switch (id)
            {
                case 1:
                    {
                        param = (CommonActionParam)mTmpPos;       //入参1：圆形检测中心
                    }
                    break;
                case 2:
                    {
                        // Parameter 2 is only meaningful during event 1, because CheckLogic
                        // releases and clears the list right after raising it.
                        param.O = mTmpList;       //入参2：圆形检测目标列表
                    }
                    break;
            }

            return param;
        }

        public override void OnMessage(ref EventArgumentsF e)
        {
            switch (e.type)
            {
                case "13":
                    mForceTimeout = true;
                    break;
            }
        }

        protected override void Reset()
        {
            base.Reset();
            mForceTimeout = false;
            SkillInfo.Entity.KNotifier.Remove("13", this);
            if (mChecker != null)
            {
                mChecker.Release();
                mChecker = null;
            }
        }

        protected override KActionResult UpdateSelf()
        {
            bool hit = false;
            if (mMoveContext == null)
            {
                return KActionResult.CONTINUE;
            }
            else
            {
                // With a context present but no collider, the action ends at once.
                if (mChecker != null)
                {
                    hit = CheckLogic();
                    if (hit)
                    {
                        mMoveContext.ReachedTarget();
                    }
                }
                else
                {
                    return KActionResult.FINISHED;
                }
            }

            if (hit)
            {
                return KActionResult.FINISHED;
            }

            return KActionResult.CONTINUE;
        }

        /// <summary>
        /// 圆形检测逻辑
        /// </summary>
        private bool CheckLogic()
        {
            bool result = false;
            // The circle is moved to the entity and its radius and points are refreshed on every
            // call, so it tracks the entity and picks up radius changes.
            mChecker.mLogicTransform.position = SkillInfo.Entity.Transform.position;
            mChecker.radius = Model.Radius;
            mChecker.CalculatePoints();
            KPhys.ContentList L = phys.Check(mChecker);
            mTmpList = null;
            // Matches are cloned into a pooled list so they can be handed to child nodes during
            // event 1.
            KPhys.ContentList tmpCptList = KPhys.ContentList.Get();
            int camp = SkillInfo.Parent.TeamID;
            if(L.Count > 0)
            {
                for(int i = 0,max = L.Count;i < max;++ i)
                {
                    KPhys.Content c = L[i];
                    KTrigger trigger = c.Target;
                    if(trigger == null)
                    {
                        continue;
                    }

                    // Walls and edges each have their own flag, while obstacles and sunken areas
                    // share CheckBarrier. Entities are split by TeamID against the parent's team
                    // into CheckTeamate and CheckEnemies.
                    switch(trigger.Tag)
                    {
                        case E_TagI.WALL:
                            {
                                if(Model.CheckWall)
                                {
                                    tmpCptList.Add(c.Clone());
                                    result = true;
                                }
                            }
                            break;
                        case E_TagI.EDGE:
                            {
                                if(Model.CheckEdge)
                                {
                                    tmpCptList.Add(c.Clone());
                                    result = true;
                                }
                            }
                            break;
                        case E_TagI.OBSTACLE:
                            {
                                if(Model.CheckBarrier)
                                {
                                    tmpCptList.Add(c.Clone());
                                    result = true;
                                }
                            }
                            break;
                        case E_TagI.SUNKEN:
                            {
                                if (Model.CheckBarrier)
                                {
                                    tmpCptList.Add(c.Clone());
                                    result = true;
                                }
                            }
                            break;
                        case E_TagI.ENTITY:
                            {
                                KTrigger entityTrigger = trigger as KTrigger;
                                if (entityTrigger != null && entityTrigger != null)
                                {
                                    KernalEntityModel tmpModel = entityTrigger.Entity.Model;
                                    if (tmpModel.TeamID == camp)//我方
                                    {
                                        if (Model.CheckTeamate)
                                        {
                                            tmpCptList.Add(c.Clone());
                                            result = true;
                                        }
                                    }
                                    else
                                    {
                                        if (Model.CheckEnemies)
                                        {
                                            tmpCptList.Add(c.Clone());
                                            result = true;
                                        }
                                    }
                                }
                            }
                            break;
                    }
                }
            }
            // On a match the list and center are published for child nodes, event 1 is raised, and
            // "13" is sent to every listener on the entity, this node included.
            if(result)
            {
                mTmpList = tmpCptList;
                mTmpPos = mChecker.center;
                EventTiming(1, null);
                SkillInfo.Entity.KNotifier.DispatchCmd("13");
            }
            // The pooled list is released whether or not anything matched, and mTmpList is cleared
            // again.
            tmpCptList.Release();
            mTmpList = null;
            return result;
        }
    }
}
