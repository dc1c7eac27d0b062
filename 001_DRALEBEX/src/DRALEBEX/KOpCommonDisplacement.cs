/*
 * Moves a target entity in a single step along the skill's target direction by a configured
 * distance. If the landing spot collides with barriers or sits on a cliff, the end point is pulled
 * back along the path. Start resolves the target, builds a collision circle from the target's hit
 * circle and tests the destination. It then writes the final, ground-height position into the
 * target's hit circle and syncs the display, firing PHASE_START before the move and PHASE_END
 * after it. UpdateSelf keeps the node alive for DisappearedTime, optionally showing the target's
 * renderers during that time and hiding them once it ends.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace DRALEBEX
{
    /// <summary>
    /// 位移原子
    /// </summary>
    public class KOpCommonDisplacement : KBaseAction
    {
        public CommonDisplacementActionInfo Model = null;

        /// <summary>
        /// Target resolved from Model.Target; CheckTargetCanDisplacement copies it into
        /// mTargetEntity.
        /// </summary>
        private KernalEntity mTargetDesc = null;
        private KernalEntity mTargetEntity = null;
        private KernalEntityModel mTargetEntityModel = null;
        private Vec3 mDisplacementFrontPos = Vec3.zero;
        private Vec3 mDisplacementAfterPos = Vec3.zero;
        /// <summary>
        /// Set in Start when the target cannot move, or in UpdateSelf once DisappearedTime has
        /// passed.
        /// </summary>
        private bool mFinished = false;

        /// <summary>
        /// Collision circle taken from KCircleInfo.Get in Start and released in Reset.
        /// </summary>
        private KCircleInfo mChecker;
        /// <summary>
        /// Points sampled along the path by CalculateMoveablePoints; the list is cleared on each
        /// call.
        /// </summary>
        private List<Vec3> mMoveablePoints = new List<Vec3>();
        private System.Func<KPhys.ContentList, Vec3, bool> mCheckRegular;
        private Rot mRot;
        /// <summary>
        /// Time since the move, advanced by one frame's time per update.
        /// </summary>
        private LFixed mElapseTime = LFixed.zero;
        public KOpCommonDisplacement()
        {
            Model = new CommonDisplacementActionInfo();
            SetEditorInfo(Model);
        }
        public static void SetUp(KActionReflector R)
        {
            R.Regist<KOpCommonDisplacement>(E_KActionType.KOpCommonDisplacement, "位移原子（瞬间）");
        }

        protected override void OnEditorInfoChange()
        {
            Model = EditorInfo as CommonDisplacementActionInfo;
        }

        protected override void Start(KBaseAction prevNode)
        {
            base.Start(prevNode);
            this.InitParam(prevNode);

            // A missing or dead target skips the move and both events, and the node finishes on
            // its first update.
            if (this.CheckTargetCanDisplacement())
            {
                mDisplacementFrontPos = mTargetEntity.Transform.position;
                EventTiming((int)DisplacementPointType.PHASE_START);

                // Only the horizontal target components are used, normalized so that the
                // configured distance alone decides how far the target moves.
                Vec3 vecDir = new Vec3(SkillInfo.TargetX, SkillInfo.TargetZ);
                vecDir.Normalize();

                //计算位移Entity模型碰撞圈
                KCircleInfo oldCircle = mTargetEntityModel.TriggerInfo.mHitCircleInfo;
                mChecker = KCircleInfo.Get();
                // The checker copies the hit circle's transform and radius but faces the fire
                // direction, so tests use the target's footprint without changing the real circle.
                mChecker.mLogicTransform.CopyFrom(oldCircle.mLogicTransform);
                mChecker.mLogicTransform.Angle = SkillInfo.mFireDir;
                mChecker.radius = oldCircle.radius;
                mChecker.SetEntity(mTargetDesc);

                //计算位移点
                Vec3 DisplacementAfterPos = mChecker.mLogicTransform.position;
                //禁锢位移
                if (!mTargetEntityModel.AllBuffs.HasBuffType(TBL.X_Buff.Type._106_Bind_Displacement))
                {
                    // Example: from (0,0,0) with target direction (3,4) and a range of 5, the
                    // destination is (3,0,4).
                    DisplacementAfterPos = mDisplacementFrontPos + vecDir * this.GetRange(Model.Distance, Model.DistanceGetValue);
                    mChecker.mLogicTransform.position = DisplacementAfterPos;
                    mChecker.CalculatePoints();
                }
                KPhys phys = KCache.Phys;
                KSpeedInfo speedInfo = SkillInfo.Parent.SpeedData;
                bool needCheckCliff = true;
                // A target taking off (TO_FLY) is exempt from the cliff rule.
                if (speedInfo != null && speedInfo.FlyStatus == KFlyStatus.TO_FLY)
                {
                    needCheckCliff = false;
                }
                bool bStayOnCliff = phys.CheckCliff(mChecker) != null;
                KPhys.ContentList contentList = phys.CheckMove(mChecker, true);
                // The cliff rule applies only when the destination lies on a cliff and the target
                // is not taking off.
                if (!bStayOnCliff)
                {
                    needCheckCliff = false;
                }
                // A blocked or cliff destination rewinds the checker to the start and searches the
                // path for the farthest usable point instead.
                if (needCheckCliff || contentList.CalBarrierCount(SkillInfo.Parent, false, false) != 0)
                {
                    mChecker.mLogicTransform.position = mDisplacementFrontPos;
                    this.CalculateMoveablePoints(needCheckCliff, mChecker, ref mDisplacementFrontPos, ref DisplacementAfterPos);
                }
                ComputeRot();

                mDisplacementAfterPos = DisplacementAfterPos;
                // The final point is snapped to the terrain height at its x and z before it is
                // written into the target's hit circle, and SyncPosAndRot then updates the
                // display.
                mDisplacementAfterPos.y = KCache.Scene.mMapHypsogramInfo.GetHeight(mDisplacementAfterPos.x, mDisplacementAfterPos.z);
                oldCircle.mLogicTransform.position = mDisplacementAfterPos;
                mTargetEntity.KDisplay.SyncPosAndRot();

                EventTiming((int)DisplacementPointType.PHASE_END);

                // Renderers turned on here are turned off again by UpdateSelf once the node
                // finishes.
                if (Model.NeedEnabledBody)
                {
                    mTargetEntity.KDisplay.SetRenderersEnable(true);
                }
            }
            else
            {
                mFinished = true;
            }
        }

        //计算移动点
        private void CalculateMoveablePoints(bool needCheckCliff, KCircleInfo checker, ref Vec3 startPoint, ref Vec3 dstPoint)
        {
            if (mCheckRegular == null)
            {
                mCheckRegular = this.CheckRegular;
            }
            KPhys phys = KPhys.Current;
            mMoveablePoints.Clear();
            LFixed GRIDUNITFIXED = LFixed._02;

            Vec3 D = dstPoint - startPoint;

            // normalize direction
            LFixed D_length = D.fastMagnitude;
            D = D.normalized;

            // calculate how many iteration needs
            {
                // Multiplying and then dividing by the same grid value leaves the count as the
                // whole-unit part of the distance, so a distance of 5.7 gives 5 samples.
                D_length *= GRIDUNITFIXED;
                int length = (int)(D_length / GRIDUNITFIXED);

                for (int i = 0; i < length; i++)
                {
                    Vec3 now = startPoint + D * i;

                    // pt can stand on cliff?
                    checker.center = now;
                    checker.SetUpBound();
                    if (needCheckCliff)
                    {
                        CliffUnitData cud = phys.CheckCliff(checker);
                        if (cud != null)
                        {
                            // A cliff sample is skipped, but later samples are still tested, so
                            // the result can lie past a cliff.
                            continue;
                        }
                    }

                    // exclude blocked path
                    KPhys.ContentList L = phys.Check(checker, null, false);
                    if (L.CalBarrierCount(SkillInfo.Parent, false, false) == 0)
                    {
                        mMoveablePoints.Add(now);
                    }
                }
            }

            // directly move to last potential valid point
            int count = mMoveablePoints.Count;
            if (count > 0)
            {
                // The last free sample is used even if blocked samples lie between it and the
                // start.
                dstPoint = mMoveablePoints[count - 1];
            }
            else
            {
                dstPoint = startPoint;
            }
        }
        private bool CheckRegular(KPhys.ContentList L, Vec3 pt)
        {
            return false;
        }
        private void InitParam(KBaseAction parent)
        {
            SetParamValue(parent, Model.Target, out mTargetDesc);
        }

        //获取输出参数
        public override CommonActionParam GetParentActionParam(int id)
        {
            // Any id not listed returns an empty parameter.
            CommonActionParam param = new CommonActionParam();
            switch (id)
            {
                case (int)DisplacementPointType.PHASE_START:
                    {
                        // PHASE_START gives the position before the move, and PHASE_END gives the
                        // final ground-snapped position.
                        param = mDisplacementFrontPos;
                        break;
                    }
                case (int)DisplacementPointType.PHASE_END:
                    {
                        param = mDisplacementAfterPos;
                        break;
                    }
                case (int)DisplacementPointType.PHASE_TARGET:
                    {
                        param.O = mTargetDesc;
                        break;
                    }
            }
            return param;
        }

        /// <summary>
        /// 计算同步的角度
        /// </summary>
        private void ComputeRot()
        {
            LFixed tarX = SkillInfo.TargetX;
            LFixed tarZ = SkillInfo.TargetZ;
            Vec3 v3 = new Vec3(tarX, LFixed.zero, tarZ);

            // Converts the horizontal target direction to an integer angle and stores it as mRot.
            int tarA = Tr.Angle(tarX, tarZ);
            mRot = new Rot(tarA);
        }

        private bool CheckTargetCanDisplacement()
        {
            if (mTargetDesc == null)
            {
                return false;
            }
            mTargetEntity = mTargetDesc;
            if (mTargetEntity == null)
            {
                return false;
            }
            mTargetEntityModel = mTargetEntity.Model;
            // For a dead target, mTargetEntity and mTargetEntityModel stay assigned even though
            // false is returned.
            if (mTargetEntityModel.ResurgenceInfo.IsDead)
            {
                return false;
            }

            return true;
        }

        protected override void Reset()
        {
            base.Reset();
            mTargetEntity = null;
            mTargetDesc = null;
            mTargetEntityModel = null;
            mDisplacementAfterPos = Vec3.zero;
            mDisplacementFrontPos = Vec3.zero;
            if (mChecker != null)
            {
                mChecker.Release();
                mChecker = null;
            }
            mElapseTime = LFixed.zero;
            mFinished = false;
        }

        protected override void OnBeforeReset()
        {
            // Fires on every reset, including runs where no move happened.
            EventTiming((int)DisplacementPointType.PHASE_END_OTHER);
        }

        protected override KActionResult UpdateSelf()
        {
            //持续时间
            if (mElapseTime >= Model.DisappearedTime)
            {
                mFinished = true;
            }
            else
            { 
                mElapseTime += GameConfig.FTime;
            }
            //处理隐藏碰撞圈体
            if (mFinished && Model.NeedEnabledBody && mTargetEntity != null)
            {
                mTargetEntity.KDisplay.SetRenderersEnable(false);
            }

            return mFinished ? KActionResult.FINISHED : KActionResult.CONTINUE;
        }
    }
}
