/*
 * Gathers the heroes within a horizontal radius of the skill entity, or of a base point read from
 * a parameter, and keeps those that pass the team, death and caster filters. It can order them by
 * distance or by kill count. Start then fires event 3, fires event 1 once per target while id 1 of
 * GetInstantActionParam returns that target, fires event 4 for the first target when ordering by
 * kill count, and fires event 2 last. Candidates pass through a static list shared by every
 * instance.
 */
using System.Collections.Generic;

namespace DRALEBEX
{
    public class KOpForeach : KInstantAction
    {
        public ForeachActionInfo Model;

        private KernalEntity mCurrent;

        private Vec3 mMyPos;

        private LFixed D2;

        private System.Comparison<KernalEntity> mKillComparison;

        private System.Comparison<KernalEntity> mComparison;

        private LFixed mRange = LFixed.zero;

        /// <summary>
        /// Shared by all instances and cleared at the start of each run. Start iterates a copy of
        /// it, not the list itself.
        /// </summary>
        private static List<KernalEntity> sCached = new List<KernalEntity>();

        public KOpForeach()
        {
            Model = new ForeachActionInfo();
            SetEditorInfo(Model);
            // Both comparison delegates are built once here and reused by every Sort call.
            mComparison = new System.Comparison<KernalEntity>(SortReg_ByDistance);
            mKillComparison = new System.Comparison<KernalEntity>(SortReg_ByKillCount);
        }

        static public void SetUp(KActionReflector R)
        {
            R.Regist<KOpForeach>(E_KActionType.KOpForeach, "一定范围内搜目标并回调");
        }

        protected override void OnEditorInfoChange()
        {
            Model = EditorInfo as ForeachActionInfo;
        }

        protected override void Start(KBaseAction parent)
        {
            base.Start(parent);
            sCached.Clear();
            mCurrent = null;
            SetRange();
            // A squared radius lets the loop compare squared distances without a square root. With
            // a range of 5 the limit is 25, and a hero at dx 3, dz 4 gives 25, which is not
            // greater, so it is kept.
            D2 = mRange * mRange;
            mMyPos = SkillInfo.Entity.Transform.position;

            if (Model.ParamID_Basement.Filled())
                SetParamValue_Vec3(parent, Model.ParamID_Basement, out mMyPos);

            var mManager = KernalCache.Instance.EntitiesManager;
            var mAliveList = mManager.AliveList;
            int mTeamID = SkillInfo.Parent.TeamID;
            int mCasterID = SkillInfo.Parent.ID;

            for (int i = 0, iMax = mAliveList.Count; i < iMax; i++)
            {
                var mFragment = mAliveList[i];
                for (int j = 0; j < mFragment.Count; j++)
                {
                    var kv = mFragment[j];
                    if (kv == null)
                        continue;

                    var entity = kv.value;
                    var model = entity.Model;
                    if (model.HP == null)
                        continue;

                    if (model.HP.IsDead && !Model.CheckDeadEntity)
                        continue;

                    // Teammates need CheckTeamate, and FiltCaster then drops the caster by ID.
                    // Other teams need CheckEnemies.
                    if (mTeamID == model.TeamID)
                    {
                        if (!Model.CheckTeamate)
                            continue;

                        if (Model.FiltCaster && model.ID == mCasterID)
                            continue;
                    }
                    else if (!Model.CheckEnemies)
                    {
                        continue;
                    }

                    if (entity.EntityType != E_KernalEntityType.HERO)
                        continue;

                    var pos = entity.Transform.position;
                    var dx = pos.x - mMyPos.x;
                    var dz = pos.z - mMyPos.z;
                    // Only x and z count, so height never pushes a hero out of range.
                    if (dx * dx + dz * dz > D2)
                        continue;

                    sCached.Add(entity);
                }
            }

            if (Model.SortByDistance)
                sCached.Sort(mComparison);

            // If both sort flags are set, this second sort decides the final order.
            if (Model.SortByKillCount)
                sCached.Sort(mKillComparison);

            // The callbacks run against this copy, so anything they do to the static list cannot
            // change the loop, such as another run of this action clearing it.
            var targets = new List<KernalEntity>(sCached);

            EventTiming(3);

            for (int i = 0, iMax = targets.Count; i < iMax; i++)
            {
                mCurrent = targets[i];
                EventTiming(1);
            }

            // After the kill sort the first entry has the most kills, so it becomes the shown
            // enemy.
            if (Model.SortByKillCount && targets.Count > 0)
            {
                mCurrent = targets[0];
                SkillInfo.Parent.SetShowEnemyIdex(mCurrent.Model.ID);
                EventTiming(4);
            }

            EventTiming(2);
            // Cleared so that id 1 yields null outside the event 1 callbacks.
            mCurrent = null;
        }

        private void SetRange()
        {
            // A filled card effect with a non-empty id list replaces the base range with the card
            // value for the first id only, and the base range is passed in.
            mRange = Model.Range;

            if (Model.RangeCardEffect.Filled() && Model.RangeCardEffectIDL != null && Model.RangeCardEffectIDL.Count > 0)
            {
                int id = Model.RangeCardEffectIDL[0];
                mRange = KCache.CardUtil.GetCardValue(id, SkillInfo.Entity, Model.Range);
            }
        }

        /// <summary>
        /// Orders by kills descending, then current HP ascending, then ID ascending, then hash
        /// code. With 3 kills for x and 1 for y it returns 1 - 3 = -2, so x goes first. With equal
        /// kills and HP 40 for x and 70 for y it returns 40 - 70, so the weaker hero comes first.
        /// </summary>
        private int SortReg_ByKillCount(KernalEntity x, KernalEntity y)
        {
            int vx = x.Model.KillInfo.TotalKilledCount;
            int vy = y.Model.KillInfo.TotalKilledCount;

            if (vx == vy)
            {
                vx = (int)y.Model.HP.Current;
                vy = (int)x.Model.HP.Current;

                if (vx == vy)
                {
                    vx = y.Model.ID;
                    vy = x.Model.ID;
                }
            }

            if (vx != vy)
                return vy - vx;

            return x.GetHashCode() - y.GetHashCode();
        }

        /// <summary>
        /// Nearest first by squared xz distance from the centre. Equal distances fall back to the
        /// hash code difference.
        /// </summary>
        private int SortReg_ByDistance(KernalEntity x, KernalEntity y)
        {
            var px = x.Transform.position;
            var py = y.Transform.position;
            var dxX = px.x - mMyPos.x;
            var dzX = px.z - mMyPos.z;
            var dxY = py.x - mMyPos.x;
            var dzY = py.z - mMyPos.z;
            var disX = dxX * dxX + dzX * dzX;
            var disY = dxY * dxY + dzY * dzY;

            if (disX < disY)
                return -1;

            if (disX > disY)
                return 1;

            return x.GetHashCode() - y.GetHashCode();
        }

        protected override void Reset()
        {
            base.Reset();
            mRange = LFixed.zero;
        }

        protected override CommonActionParam GetInstantActionParam(int id)
        {
            var param = new CommonActionParam();

            switch (id)
            {
                // Id 1 is the target of the current event 1 callback. Any other id yields an empty
                // param.
                case 1:
                    param.O = mCurrent;
                    break;
                default:
                    break;
            }

            return param;
        }
    }
}
