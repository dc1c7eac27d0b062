/*
 * Runs a hiding (transparency) effect on a target entity through a buff-backed partner action.
 * Start resolves the target, can flag older hiding actions of the same skill for forced removal,
 * checks the caster's BUFF_DontHide buffs, and registers with the target's HideInfo unless forced
 * out. Each tick, UpdateSelf recomputes Diaphaneity from the enemy heroes inside HideDistance. It
 * may end the action when an enemy hero comes within range or an enemy summon is found nearby.
 * Reset fires nothing itself; it unregisters from HideInfo and clears the per-run fields so the
 * instance can start again.
 */
using System.Collections.Generic;
using UnityEngine;

namespace DRALEBEX
{
    public class KOpHiding : KBuffPartnerAction
    {
        /// <summary>
        /// Exposed to the base class through the BuffID override below.
        /// </summary>
        private const int HidingBuffID = 179; //this is the buff that all the hiding actions must apply to the owner
        public HidingActionInfo Model;

        bool forceRemove = false;

        /// <summary>
        /// Recomputed every tick in UpdateSelf: zero when no enemy hero is inside HideDistance, and
        /// rising toward LimitAlpha as the closest one approaches; Reset sets it to one.
        /// </summary>
        public LFixed Diaphaneity = LFixed.zero;
        /// <summary>
        /// Copied from Model.FriendAlpha in Start and not changed elsewhere in this class.
        /// </summary>
        public LFixed FriendDiaphaneity = LFixed.zero;

        KernalEntity mTarget;
        KernalEntity mEntity;

        bool isHide = false;

        KCircleInfo mChecker;
        /// <summary>
        /// Set when hiding should end early, by an enemy hero in range with CanSeeInDis or by
        /// CheckSummonVisiable; once set it stays true until Reset.
        /// </summary>
        bool mFinish = false;

        public KOpHiding() : base()
        {
            Model = new HidingActionInfo();
            SetEditorInfo(Model);
        }

        public static void SetUp(KActionReflector R)
        {
            R.Regist<KOpHiding>(E_KActionType.KOpHiding, "隐身原子");
        }

        protected override void OnEditorInfoChange()
        {
            Model = this.EditorInfo as HidingActionInfo;
        }


        /// <summary>
        /// Once true, UpdateSelf returns FINISHED immediately. Start sets it from a matching
        /// BUFF_DontHide buff, and a newer hiding action of the same skill sets it when
        /// Model.Refresh is on.
        /// </summary>
        public bool ForceRemove
        {
            get { return forceRemove; }
            set { forceRemove = value; }
        }

        protected override void Start(KBaseAction prevNode)
        {
            InitParam(prevNode);
            base.Start(prevNode); //call the ancestor's procedure,this must be called after all the value required by ancestor's procedure was initialized.
            // HideInfo holds the hiding actions already started on this entity. The list is read
            // before this action registers itself further down, so with Refresh every earlier one
            // with the same skill ID is flagged and finishes on its next update.
            List<KOpHiding> hideList = mEntity.Model.HideInfo.GetHideList();
            if (Model.Refresh)
            {
                for (int i = 0, count = hideList.Count; i < count; ++i)
                {
                    KOpHiding opHiding = hideList[i];
                    if (opHiding.SkillInfo.SkillID == SkillInfo.SkillID)
                        opHiding.ForceRemove = true;
                }
            }

            // A pooled list collects the caster's BUFF_DontHide buffs. If any of them applies to
            // this skill ID, the hide is forced off. The list is cleared before it goes back to
            // the pool.
            List<KOpBuff> tempVar = KBaseAction.KCache.PoolManager.KOpBuffList_Pool.Get();
            tempVar.Clear();
            SkillInfo.Entity.Model.AllBuffs.GetBuffsByType(E_BuffType.BUFF_DontHide, tempVar);
            for (int i = 0, count = tempVar.Count; i < count; ++i)
            {
                KOpBuff buff = tempVar[i];
                if (buff.CheckImpactSkill(SkillInfo.SkillID))
                {
                    ForceRemove = true;
                    break;
                }

            }
            tempVar.Clear();
            KBaseAction.KCache.PoolManager.KOpBuffList_Pool.Put(tempVar);


            FriendDiaphaneity = Model.FriendAlpha;

            // A forced-off hide neither fires Start nor registers with HideInfo, and UpdateSelf
            // finishes it on its first tick.
            if (!ForceRemove)
            {
                EventTiming((int)E_Execute.Start);
                mEntity.Model.HideInfo.OpHiding_Start(this);
            }
        }

        /// <summary>
        /// The resolved target doubles as the hidden entity; both fields point to the same object.
        /// </summary>
        private void InitParam(KBaseAction parent)
        {
            SetParamValue(parent, Model.Target, out mTarget);
            mEntity = mTarget;
        }

        /// <summary>
        /// Only the Start event exposes the hidden entity to children; any other id returns an
        /// empty param.
        /// </summary>
        public override CommonActionParam GetParentActionParam(int id)
        {
            CommonActionParam rParam = new CommonActionParam();

            switch ((E_Execute)id)
            {
                case E_Execute.Start:
                    rParam.O = mTarget;
                    break;
            }

            return rParam;
        }
        protected override int BuffID
        {
            get { return HidingBuffID; }
        }
        protected override KernalEntity Target
        {
            get { return mTarget; }
        }

        /// <summary>
        /// Gives the hiding buff the configured duration Model.Time before the buff starts.
        /// </summary>
        protected override void ChangeValue_BeforeBuffStart(KOpBuff buff)
        {
            buff.SetBuffDuring(Model.Time);

        }



        /// <summary>
        /// Exit is fired here, before Reset clears the target.
        /// </summary>
        protected override void OnBeforeReset()
        {
            EventTiming((int)E_Execute.Exit);
        }

        /// <summary>
        /// mEntity must still be set when OpHiding_Exit runs, so the references are nulled only
        /// after that call.
        /// </summary>
        protected override void Reset()
        {
            base.Reset(); //always called last
            Diaphaneity = LFixed.one;
            mEntity.Model.HideInfo.OpHiding_Exit(this);
            mTarget = null;
            mEntity = null;
            ForceRemove = false;
            mFinish = false;
            mChecker = null;

        }

        /// <summary>
        /// Builds a temporary circle at the entity's hit-circle transform with radius HideDistance
        /// and queries physics with it; the query circle is released right after Check. Any entity
        /// in the result that is a summon of another team sets mFinish.
        /// </summary>
        protected void CheckSummonVisiable()
        {
            KernalEntityModel entityModel = mEntity.Model;
            if (entityModel != null)
            {
                mChecker = entityModel.TriggerInfo.mHitCircleInfo;

                Vec3 vCirclePos = mEntity.Transform.position;

                KPhys mPhys = KPhys.Current;
                KCircleInfo targetCircle = KCircleInfo.Get();
                targetCircle.mLogicTransform.CopyFrom(mChecker.mLogicTransform);
                targetCircle.radius = Model.HideDistance;
                targetCircle.CalculatePoints();

                KPhys.ContentList contents = mPhys.Check(targetCircle, null, false);
                targetCircle.Release();
                for (int i = 0, iMax = contents.Count; i < iMax; ++i)
                {
                    KPhys.Content content = contents[i];
                    if (content.Target != null)
                    {
                        KernalEntity target = content.Target.Entity;
                        if (target != null && target.Model != null)
                        {
                            KernalEntityModel TargetModel = target.Model;
                            if (target.EntityType != (int)E_KernalEntityType.SUMMON)
                            {
                                continue;
                            }
                            if (TargetModel.TeamID == mEntity.Model.TeamID)
                            {
                                continue;
                            }

                            mFinish = true;

                        }
                    }
                }
            }
        }

        protected override KActionResult UpdateSelf()
        {
            if (ForceRemove) //if already forcelly removed,just remove and release the resources
                return KActionResult.FINISHED; //return a finished means finished,the ancestor's finishedprocedure will be called in its parent's UpdateSelfAndChildren function.

            if (base.UpdateSelf() == KActionResult.FINISHED) //return a finished means finished,the ancestor's finishedprocedure will be called in its parent's UpdateSelfAndChildren function.
                return KActionResult.FINISHED;




            // Only heroes are scanned. For each enemy hero the value is (HideDistance - distance)
            // / HideDistance * LimitAlpha, and the largest value wins. Example: HideDistance 10,
            // LimitAlpha 1, enemy at distance 4 gives 0.6; an enemy beyond 10 gives a negative
            // value and leaves Diaphaneity at zero.
            XFragmentList<KeyValue<int, KernalEntity>> heros = KCache.EntitiesManager.Heros.GetList();

            Diaphaneity = LFixed.zero;

            // With HideDistance zero or less, nothing is measured and Diaphaneity stays zero; the
            // hide then ends only by ForceRemove or the base update.
            if (Model.HideDistance > 0)
            {
                Vec3 myPos = mEntity.Transform.position;
                int myTeam = mEntity.Model.TeamID;


                for (int i = 0, imax = heros.Count; i < imax; ++i)
                {
                    KeyValue<int, KernalEntity> hero = heros[i];
                    if (hero == null)
                        continue;

                    KernalEntity heroEntity = hero.value;
                    if (heroEntity.Model.TeamID != myTeam)
                    {

                        LFixed distance = (heroEntity.Transform.position - myPos).fastMagnitude;
                        LFixed diaphaneity = (Model.HideDistance - distance) / Model.HideDistance * Model.LimitAlpha;
                        if (diaphaneity > Diaphaneity)
                            Diaphaneity = diaphaneity;


                        // With CanSeeInDis, any enemy hero within HideDistance ends the hide.
                        if (Model.CanSeeInDis && distance <= Model.HideDistance)
                        {
                            this.mFinish = true;
                        }
                    }
                }
                if (Model.CheckSummon)
                {
                    CheckSummonVisiable();
                }
                // mFinish is not cleared between ticks, so once set the action finishes here.
                if (this.mFinish)
                {
                    return KActionResult.FINISHED;
                }
            }

            return KActionResult.CONTINUE;
        }




    }

}
