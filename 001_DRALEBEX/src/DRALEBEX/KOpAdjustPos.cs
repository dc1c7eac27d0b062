/*
 * Instant action that finds a landing point for the caster. It takes a requested position and
 * pushes it out to a minimum distance. If that point sits over a cliff or inside a blocking
 * trigger, it walks from the caster toward the point in fixed steps and stops one step before the
 * first blocked spot. Start computes the result once and raises event 1, and parameter 1 exposes
 * it. The pooled circle checker is released on every path out of CalculatePos.
 */
using System;

namespace DRALEBEX
{
    public class KOpAdjustPos : KInstantAction
    {
        public AdjustPosActionInfo Model;
        private Vec3 mOriginPos;
        private Vec3 mStartPos;
        private Vec3 mDestPos;
        /// <summary>
        /// OnScane is bound once and reused for each step's check.
        /// </summary>
        private Func<KPhys.ContentList, Vec3, bool> mOnScane;
        private bool mFoundNewPos;
        /// <summary>
        /// Step length of the walk from the caster toward the requested point.
        /// </summary>
        private LFixed _STEP = Fix.ToFix(0.6);

        public KOpAdjustPos()
        {
            Model = new AdjustPosActionInfo(); SetEditorInfo(Model);
            mOnScane = OnScane;
        }

        public static void SetUp(KActionReflector R)
        {
            R.Regist<KOpAdjustPos>(E_KActionType.KOpAdjustPos, "调整位置");
        }

        protected override void OnEditorInfoChange()
        {
            Model = EditorInfo as AdjustPosActionInfo;
        }

        protected override void Start(KBaseAction parent)
        {
            base.Start(parent);
            SetParamValue_Vec3(parent, Model.ParamID, out mOriginPos);
            mStartPos = SkillInfo.Entity.Transform.position;
            CalculatePos();
            EventTiming(1);
        }

        private void CalculatePos()
        {

            KCircleInfo mChecker = KCircleInfo.Get();
            Vec3 entityPos = SkillInfo.Entity.Transform.position;

            LFixed minDistance = Fix.ToFix(Model.MinDistance);
            LFixed minDisFixed = minDistance.pow_2;

            LFixed offx = mOriginPos.x - entityPos.x;
            LFixed offz = mOriginPos.z - entityPos.z;

            // Squared distances are compared, so no square root is needed.
            if (offx * offx + offz * offz < minDisFixed)
            {
                // A target that is too close is replaced by a point MinDistance ahead along the
                // fire direction.
                Rot rot = new Rot((int)SkillInfo.mFireDir);
                mOriginPos = entityPos + rot * Vec3.forward * minDistance;
            }

            mChecker.mLogicTransform.position = mOriginPos;
            mChecker.radius = LFixed._06;
            mChecker.CalculatePoints();

            KPhys pHysRef = KPhys.Current;

            KSpeedInfo speedInfo = SkillInfo.Parent.SpeedData;
            bool checkCliff = true;
            bool result = true;
            // Flying casters skip cliff checks, both here and during the walk.
            if (speedInfo != null && speedInfo.FlyStatus == 1)
            {
                //飞行状态不检查悬崖
                checkCliff = false;
            }
            if (checkCliff)
                result = pHysRef.CheckCliff(mChecker) == null;
            KPhys.ContentList L = pHysRef.CheckMove(mChecker, true);

            // CheckMove contents count as a problem only for the three IN trigger types; other
            // contacts leave the requested point as it is.
            if (result == false || L.Count > 0)
            {
                bool isFoundProblem = false;
                for (int i = 0, count = L.Count; i < count; ++i)
                {
                    KPhys.Content item = L[i];
                    if (item.triggerType == E_TriggerType.RECT_DYNAMIC_IN
                        || item.triggerType == E_TriggerType.RECT_STATIC_IN
                        || item.triggerType == E_TriggerType.CIRCLE_STATIC_IN)
                    {
                        isFoundProblem = true;
                        break;
                    }
                }

                if (result == false)
                {
                    isFoundProblem = true;
                }

                if (isFoundProblem)
                {
                    //Find a new pos
                    Vec3 destPos = mOriginPos;

                    // Heights are dropped, so a walked result lies at y 0, while an unblocked
                    // result keeps the requested height.
                    mStartPos.y = LFixed.zero;
                    destPos.y = LFixed.zero;

                    LFixed distance = (destPos - mStartPos).fastMagnitude;
                    // The walk checks step+1 points: a distance of 2 with a step of 0.6 gives step
                    // 3, so it checks at 0, 0.6, 1.2 and 1.8.
                    int step = (int)(distance / _STEP);
                    Vec3 dir = destPos - mStartPos;
                    dir.y = LFixed.zero;
                    dir.Normalize();
                    for (int i = 0; i <= step; i++)
                    {
                        LFixed curD = _STEP * i;
                        Vec3 off = dir * curD;
                        Vec3 checkPos = mStartPos + off;

                        mChecker.mLogicTransform.position = checkPos;
                        mChecker.center = checkPos;
                        mChecker.CalculatePoints();
                        result = true;
                        if (checkCliff)
                            result = pHysRef.CheckCliff(mChecker) == null;

                        if (result == false)
                        {
                            if (mChecker != null)
                            {
                                mChecker.Release();
                                mChecker = null;
                            }

                            // The point before the blocked one is used. A block at i 2 gives 0.6
                            // along the direction, and a block at i 0 gives the start.
                            int targetStep = i - 1;
                            targetStep = targetStep >= 0 ? targetStep : 0;
                            mDestPos = mStartPos + _STEP * targetStep * dir;
                            return;
                        }
                        KPhys.ContentList containNew = pHysRef.Check(mChecker, null, false);
                        // Walls, edges, obstacles, sunken areas and units of the other team all
                        // block.
                        if (mOnScane.Invoke(containNew, checkPos))//有边界遮挡
                        {
                            if (mChecker != null)
                            {
                                mChecker.Release();
                                mChecker = null;
                            }
                            int targetStep = i - 1;
                            targetStep = targetStep >= 0 ? targetStep : 0;
                            mDestPos = mStartPos + _STEP * targetStep * dir;
                            return;
                        }
                    }
                    // No step was blocked, so the requested point stands.
                    mDestPos = mOriginPos;
                }
                else mDestPos = mOriginPos;
            }
            else mDestPos = mOriginPos;


            if (mChecker != null)
            {
                mChecker.Release();
                mChecker = null;
            }
        }

        bool OnScane(KPhys.ContentList L, Vec3 hitPoint)
        {
            // The caster's camp decides which team tag counts as the other team.
            E_TagI LTag = SkillInfo.Parent.Camp;
            if (L.Count > 0)
            {
                for (int i = 0, count = L.Count; i < count; ++i)
                {
                    KPhys.Content item = L[i];
                    KTrigger LF = item.Target;
                    if (LF != null)
                    {
                        switch (LF.Tag)
                        {
                            case E_TagI.WALL:
                            case E_TagI.EDGE:
                            case E_TagI.OBSTACLE:
                            case E_TagI.SUNKEN:
                                return true;
                            case E_TagI.TEAM_A:
                            case E_TagI.TEAM_B:
                                // Same-camp units don't block, and scanning goes on.
                                if (LTag != LF.Tag)
                                {
                                    return true;
                                }
                                break;
                            default:
                                break;
                        }
                    }
                }
            }
            return false;
        }

        protected override CommonActionParam GetInstantActionParam(int id)
        {
            CommonActionParam result = new CommonActionParam();
            switch (id)
            {
                case 1:
                    result = mDestPos;
                    break;
            }
            return result;
        }
    }
}
