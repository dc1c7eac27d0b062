/*
 * Searches, on every update, the hero, summon and other entity lists for a living, visible entity
 * of another team inside a horizontal radius, and ends the action as soon as one is found. Each
 * candidate is routed by entity type into one TargetInfo slot of a TargetList, which keeps the
 * closest entity per type. GetTarget then takes the first filled slot in the order hero, summon,
 * boss, bastion, so a farther hero wins over a nearer boss. A hit raises event 1 while the target
 * is readable through parameter 1, and the action then finishes. Notifications "13" or "18",
 * subscribed in Start and removed in Reset, stop the search and finish with event 2 instead.
 */
using System;
using System.Collections.Generic;

namespace DRALEBEX
{
    public class KOpSearchTarget : KBaseAction, IObserver
    {
        /// <summary>
        /// Configuration read by Start; reassigned in OnEditorInfoChange from the current editor
        /// info.
        /// </summary>
        public SearchTargetActionInfo Model;

        private LFixed mRadius;
        private bool mIsNearest;
        /// <summary>
        /// Set by OnMessage on notification "13" or "18" and checked at the top of UpdateSelf,
        /// before any search runs.
        /// </summary>
        private bool mHasBeenTimeout;

        /// <summary>
        /// Entity lists scanned in order: heroes, summons, others. The list is built once in the
        /// constructor from the entity manager, so the same list objects are read on every search.
        /// </summary>
        private List<XDictionaryFragmentList<int, KernalEntity>> mSearchList;

        /// <summary>
        /// Holds the found entity only from the moment DoSearch finds it until the event-1 handlers
        /// return. It is cleared right afterwards, so parameter 1 read at any other time returns
        /// null.
        /// </summary>
        private KernalEntity mTargetDesc;

        /// <summary>
        /// Stays true after a hit until Start clears it; UpdateSelf returns FINISHED on it.
        /// </summary>
        private bool mFinished;

        /// <summary>
        /// Reused across searches and reset before each scan, so slots never carry a target over
        /// from an earlier tick.
        /// </summary>
        private TargetList mTargetList = new TargetList();

        public KOpSearchTarget()
        {
            Model = new SearchTargetActionInfo();
            this.SetEditorInfo(Model);

            KEntityManager em = KernalCache.Instance.EntitiesManager;
            mSearchList = new List<XDictionaryFragmentList<int, KernalEntity>>()
            {
                em.Heros,
                em.Summons,
                em.Others,
            };
        }

        public static new void SetUp(KActionReflector R)
        { R.Regist<KOpSearchTarget>(E_KActionType.KOpSearchTarget, "在一定时间内持续搜索目标"); }

        protected override void OnEditorInfoChange()
        {
            Model = EditorInfo as SearchTargetActionInfo;
        }


        //--------------------                    

        protected override void Start(KBaseAction parent)
        {
            base.Start(parent);

            // Subscribes this action as an observer for two notification keys. Reset removes both;
            // without that, the entity would keep calling OnMessage on an action that is no longer
            // running.
            this.SkillInfo.Entity.KNotifier.Regist("13", this);
            this.SkillInfo.Entity.KNotifier.Regist("18", this);

            KSharedStatus status = SkillInfo.mParent.GetVO();
            // Values are copied from the model at each start, and the timeout and finished flags
            // are cleared so a reused instance begins a fresh search.
            mRadius = Model.Radius;
            mIsNearest = Model.IsNearest;
            mHasBeenTimeout = false;
            mFinished = false;
        }

        public override CommonActionParam GetParentActionParam(int id)
        {
            CommonActionParam ret = new CommonActionParam();

            switch (id)
            {
                // Parameter 1 is non-null only while the event-1 handlers run inside DoSearch.
                case 1:
                    ret.O = mTargetDesc;
                    break;
                default:
                    break;
            }

            return ret;
        }

        protected override void Reset()
        {
            // Unsubscribes before base.Reset, matching the two Regist calls in Start.
            this.SkillInfo.Entity.KNotifier.Remove("13", this);
            this.SkillInfo.Entity.KNotifier.Remove("18", this);
            base.Reset();
        }

        protected override KActionResult UpdateSelf()
        {
            // A timeout takes precedence over searching: once a notification has arrived, no
            // further scan runs and event 2 is raised on the next update.
            if (mHasBeenTimeout)
            {
                EventTiming(2, null); return KActionResult.FINISHED;
            }

            // The whole area is rescanned every tick until a target appears, so targets that walk
            // into range later are still picked up.
            DoSearch();
            if (mFinished)
            {
                return KActionResult.FINISHED;
            }

            return KActionResult.CONTINUE;
        }

        public override void OnMessage(ref EventArgumentsF e)
        {
            switch (e.type)
            {
                case "13":
                case "18":
                    mHasBeenTimeout = true;
                    break;
            }
        }

        private void ResetCache()
        {
            mTargetList.Reset();
        }

        /// <summary>
        /// Fills the four per-type slots of mTargetList. Entities whose type is not hero, summon,
        /// boss or bastion get no slot here, and all other filtering happens inside
        /// TargetInfo.Check.
        /// </summary>
        private void SearchTarget()
        {
            KernalEntity self = this.SkillInfo.Entity;
            KLogicTransform transform = self.Transform;
            Vec3 myPos = transform.position;

            // Squared distances are compared, so no square root is needed. A radius of 5 gives 25;
            // a target 3 units off on x and 4 on z has d2 = 9 + 16 = 25, which is accepted because
            // only values strictly greater are rejected.
            LFixed maxDis_2 = mRadius * mRadius;

            int myTeam = this.SkillInfo.Parent.TeamID;

            //只能选择存活的
            mTargetList.Reset();
            for (int i = 0, imax = mSearchList.Count; i < imax; i++)
            {
                var list = mSearchList[i].GetList(); //0-英雄 1-召唤物 2-野怪
                for (int k = 0; k < list.Count; k++)
                {
                    var pair = list[k];
                    // Fragment lists may hold null pairs; these are skipped.
                    if (null == pair)
                        continue;

                    var heroDesc = pair.value;
                    TargetInfo target = null;
                    switch (heroDesc.EntityType)
                    {
                        case E_KernalEntityType.HERO:
                            target = mTargetList.mHeroList;
                            break;
                        case E_KernalEntityType.SUMMON:
                            target = mTargetList.mSummonList;
                            break;
                        case E_KernalEntityType.BOSS:
                            target = mTargetList.mBossList;
                            break;
                        case E_KernalEntityType.BASTION:
                            target = mTargetList.mBastionList;
                            break;
                        default:
                            // do no thing
                            break;
                    }

                    if (target != null)
                    {
                        target.Check(maxDis_2, self, heroDesc, ref myPos);
                    }
                }
            }
        }

        private void DoSearch()
        {
            mTargetDesc = null;

            ResetCache();

            SearchTarget();

            // Takes the first non-empty slot by category priority, not the overall closest entity.
            KernalEntity heroDesc = mTargetList.GetTarget();

            if (null != heroDesc)
            {
                mTargetDesc = heroDesc;
            }

            if (null != mTargetDesc)
            {
                // Raised while mTargetDesc is set, so handlers can read it through parameter 1. It
                // is cleared immediately afterwards, and mFinished makes UpdateSelf return
                // FINISHED.
                EventTiming(1, null);
                mTargetDesc = null;
                mFinished = true;
            }
        }

        /// <summary>
        /// Tracks the closest accepted entity for one entity category; Reset empties it before each
        /// scan.
        /// </summary>
        public class TargetInfo
        {
            public KernalEntity target;
            public LFixed D2;

            public TargetInfo() { }

            public void Reset()
            {
                target = null;
                D2 = LFixed.zero;
            }

            /// <summary>
            /// Accepts an entity only if it has HP and is not dead, has one of the listed types, is
            /// on a different team from self, and is visible to self. Distance uses only x and z,
            /// so height differences are ignored.
            /// </summary>
            public void Check(LFixed MaxD, KernalEntity self, KernalEntity it, ref Vec3 myPos)
            {
                if (null == it.Model.HP)
                    return;

                if (it.Model.HP.IsDead)
                    return;

                switch (it.EntityType)
                {
                    case E_KernalEntityType.BOSS:
                    case E_KernalEntityType.BASTION:
                    case E_KernalEntityType.SUMMON:
                    case E_KernalEntityType.KET_GOD:
                    case E_KernalEntityType.HERO:
                        break;

                    default:
                        return;
                }

                if (self.Model.TeamID == it.Model.TeamID)
                    return;

                if (!self.Model.HideInfo.CanSee(it))
                    return;

                Vec3 p = it.Transform.position;
                var x = (p.x - myPos.x);
                var z = (p.z - myPos.z);
                var d2 = x.pow_2 + z.pow_2;
                if (d2 > MaxD)
                    return;

                // The first accepted entity fills the slot. Later ones replace it only when
                // strictly closer, so on equal distance the one met first in scan order stays.
                if (null == target)
                {
                    target = it;
                    D2 = d2;
                }
                else if (d2.L < D2.L)
                {
                    D2 = d2;
                    target = it;
                }
            }
        }

        /// <summary>
        /// Holds one slot per category; mAll fixes the priority order used by Reset and GetTarget.
        /// </summary>
        public class TargetList
        {
            public TargetInfo mHeroList;
            public TargetInfo mSummonList;
            public TargetInfo mBossList;
            public TargetInfo mBastionList;

            public List<TargetInfo> mAll;

            public TargetList()
            {
                mHeroList = new TargetInfo();
                mSummonList = new TargetInfo();
                mBossList = new TargetInfo();
                mBastionList = new TargetInfo();

                mAll = new List<TargetInfo>(4);
                mAll.Add(mHeroList);
                mAll.Add(mSummonList);
                mAll.Add(mBossList);
                mAll.Add(mBastionList);
            }

            public void Reset()
            {
                for (int i = 0, imax = mAll.Count; i < imax; i++)
                {
                    TargetInfo p = mAll[i];
                    p.Reset();
                }
            }

            /// <summary>
            /// Returns the target of the first filled slot in mAll order, or null when every slot
            /// is empty.
            /// </summary>
            public KernalEntity GetTarget()
            {
                KernalEntity target = null;
                for (int i = 0, imax = mAll.Count; i < imax; i++)
                {
                    var p = mAll[i];
                    if (null != p.target)
                    {
                        target = p.target;
                        break;
                    }
                }
                return target;
            }
        }
    }
}
