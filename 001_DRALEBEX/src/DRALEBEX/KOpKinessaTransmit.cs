/*
 * Raises event 3 on start and waits until a KOpCommonBullet it created reports arrival. On Arrive
 * it reads the bullet's parameter "7" as the landing position and scans a circle of Model.Range
 * around the caster. For each same-team EXISTENCE entity found, it stores that entity and an
 * offset landing position and raises event 1, so the following action can read them through ids 1
 * and 2. It then finishes on the next update, and OnBeforeReset raises event 2.
 */
using System.Collections.Generic;
using PB;
using DRALEBEX;
using static TBL.X_Skill.Data;

namespace DRALEBEX
{
    public class KOpKinessaTransmit : KBaseAction, IKActionEventHandle
    {
        public KinessaTransmitActionInfo Model;
        /// <summary>
        /// Set once detection has run; UpdateSelf then returns FINISHED.
        /// </summary>
        bool isOver;
        /// <summary>
        /// 付给发射子弹用的目标位置（偏移后）
        /// </summary>
        Vec3 mTargetPos;

        #region 用于传给下一个原子的返回值
        KernalEntity mNearestDesc;
        /// <summary>
        /// 最近的单位位置，已经做过偏移（实际应对TargetPos做偏移，但传给子弹的时候为了方便）
        /// </summary>
        Vec3 mNearestPos;
        #endregion

        //原子内部用
        List<KTrigger> mTempContentList = new List<KTrigger>();

        public KOpKinessaTransmit()
            : base()
        {
            Model = new KinessaTransmitActionInfo();
            this.SetEditorInfo(Model);
        }

        public static void SetUp(KActionReflector R)
        {
            R.Regist<KOpKinessaTransmit>(E_KActionType.KOpKinessaTransmit, "凯妮莎群体传送特殊原子");
        }

        protected override void OnEditorInfoChange()
        {
            Model = this.EditorInfo as KinessaTransmitActionInfo;
        }

        protected override void Start(KBaseAction parent)
        {
            base.Start(parent);
            EventTiming(3);
            isOver = false;
        }

        /// <summary>
        /// Ids 1 and 2 return whatever StartDetection stored last, which is the current ally while
        /// event 1 for it is being handled.
        /// </summary>
        public override CommonActionParam GetParentActionParam(int id)
        {
            CommonActionParam result = new CommonActionParam();
            switch (id)
            {
                case 1:
                    result.O = mNearestDesc;
                    break;
                case 2:
                    result = (CommonActionParam)mNearestPos;
                    break;
            }
            return result;
        }

        protected override void Reset()
        {
            base.Reset();
            isOver = false;

            // Emptied so triggers gathered in one run are not visited again in the next.
            mTempContentList.Clear();
        }

        protected override void OnBeforeReset()
        {
            EventTiming(2);
        }

        protected override KActionResult UpdateSelf()
        {
            if (isOver)
            {
                return KActionResult.FINISHED;
            }
            return KActionResult.CONTINUE;
        }

        /// <summary>
        /// Only Arrive is handled: detection runs at once, the action is marked done, and the
        /// bullet's handle is cleared so this action no longer receives its events.
        /// </summary>
        public void EventTiming(KBaseAction actionNew, int actionId, int eventId)
        {
            switch (eventId)
            {
                case (int)KinessaTransmitActionInfo.EventID.Arrive:
                    //在这里搜索目标然后跳出原子本身
                    SetParamValue_Vec3(actionNew, "7", out mTargetPos);
                    StartDetection();
                    isOver = true;
                    actionNew.SetEventHandle(null);
                    break;
            }
        }

        /// <summary>
        /// Only bullet actions spawned from this action get it as their event handler, which is how
        /// Arrive reaches EventTiming.
        /// </summary>
        protected override void OnCreateNextAction(KBaseAction action)
        {
            if (action is KOpCommonBullet)
            {
                action.SetEventHandle(this);
            }
        }
        private void StartDetection()
        {
            Vec3 pos = SkillInfo.Entity.Transform.position;

            // The pooled checker is centred on the caster, unrotated and unscaled, and goes back
            // to the pool right after Check returns.
            KCircleInfo checker = KCircleInfo.Get();
            checker.mLogicTransform.position = pos;
            checker.mLogicTransform.rotation = Rot.identity;
            checker.mLogicTransform.localScale = Vec3.one;
            checker.radius = Model.Range;
            checker.CalculatePoints();

            KPhys.ContentList L = KPhys.Current.Check(checker, null, false);
            checker.Release();
            // The first pass keeps only triggers that carry an entity; the second pass filters by
            // tag, type and team.
            for (int i = 0, imax = L.Count; i < imax; i++)
            {
                KTrigger target = L[i].Target;
                if (target != null && target.Entity != null)
                {
                    mTempContentList.Add(L[i].Target);
                }
            }
            List<KTrigger> mList = mTempContentList;
            for (int i = 0, imax = mList.Count; i < imax; i++)
            {
                KTrigger target = mList[i];
                if (target != null && target.Entity != null)
                {
                    E_TagI targetTag = target.Tag;
                    switch (targetTag)
                    {
                        case E_TagI.ENTITY:
                            KernalEntity targetEntity = target.Entity;
                            byte targetType = targetEntity.EntityType;
                            switch (targetType)
                            {
                                case E_KernalEntityType.EXISTENCE:
                                    // Only units on the caster's own team are sent along.
                                    if (targetEntity.Model.TeamID == SkillInfo.Parent.TeamID)
                                    {
                                        mNearestDesc = targetEntity;//准备发射的单位
                                        // Keeps the ally's offset from the caster around the
                                        // landing point; for example, caster (0,0,0), ally (2,0,1)
                                        // and landing (5,0,5) give (7,0,6).
                                        mNearestPos = targetEntity.Transform.position - pos + mTargetPos;//给子弹用的坐标（自身坐标差和目标坐标偏移）
                                        // Raised once for each matching ally, so the next action
                                        // runs once per ally with that ally's values.
                                        EventTiming(1);
                                    }
                                    break;
                            }
                            break;
                    }
                }
                else
                {
                    DebugHelper.Assert(false);
                }
            }
        }
    }
}
