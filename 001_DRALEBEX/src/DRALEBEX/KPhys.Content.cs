using System.Collections.Generic;

namespace DRALEBEX
{
    public partial class KPhys
    {
        /// <summary>
        /// 障碍穿越等级：Hill(L1)可以越过OBSTACLE障碍，Fence(L2)再加上SUNKEN矮墙
        /// Matches the path mask in KFindPathDelegation: L1 clears the obstacle bits, L2 also the
        /// sunken-fence bits.
        /// </summary>
        public enum ObstacleLevel
        {
            /// <summary>
            /// Values are levels, not tags: SUNKEN and OBSTACLE alias 1 and 2. BarrierCount
            /// compares with &gt;=, so their order matters.
            /// </summary>
            NONE = 0,
            SUNKEN = 1,
            Hill = 1,
            L1 = 1,
            OBSTACLE = 2,
            Fence = 2,
            L2 = 2,
        }

        /// <summary>
        /// 一次检测的结果项：碰到的触发器及其形状
        /// </summary>
        public class Content
        {
            public KTrigger Target;
            public E_TriggerType triggerType;
            public KRectInfo rect;
            public KCircleInfo circle;

            /// <summary>
            /// Guards against putting the same item in the pool twice.
            /// </summary>
            private bool mInPool;

            public static Content Get(KTrigger target, E_TriggerType type)
            {
                // Every field is set on get, because the pool may hand back a released item.
                Content c = sContentPool.Get();
                c.mInPool = false;
                c.Target = target;
                c.triggerType = type;
                // Each of these is null unless the target is of that type.
                c.rect = target as KRectInfo;
                c.circle = target as KCircleInfo;
                return c;
            }

            public Content Clone()
            {
                // A new pooled item with the same target; the copy must be released on its own.
                return Get(Target, triggerType);
            }

            public void Release()
            {
                if (mInPool)
                    return;
                mInPool = true;
                Target = null;
                rect = null;
                circle = null;
                triggerType = E_TriggerType.NONE;
                // Fields are cleared before pooling so a pooled item holds no trigger reference.
                sContentPool.Put(this);
            }
        }

        private static XPool<Content> sContentPool = new XPool<Content>();

        /// <summary>
        /// 检测结果列表。由KPhys的检测方法从池中取出，调用者用完后Release
        /// </summary>
        public class ContentList
        {
            private List<Content> mList = new List<Content>();
            private bool mInPool;

            public static ContentList Get()
            {
                // The list pool lives in KernalCache.Instance, unlike the static content pool.
                ContentList L = KernalCache.Instance.ContentListPool.Get();
                L.mInPool = false;
                return L;
            }

            public int Count
            {
                get { return mList.Count; }
            }

            public Content this[int i]
            {
                get { return mList[i]; }
            }

            public void Add(Content c)
            {
                mList.Add(c);
            }

            public void Clear()
            {
                for (int i = 0, c = mList.Count; i < c; ++i)
                {
                    // The list owns its items. Clearing releases each one, so callers must not
                    // keep Content references afterwards.
                    mList[i].Release();
                }
                mList.Clear();
            }

            public ContentList Clone()
            {
                // A deep copy: each item is cloned, so the copy and this list are released
                // independently.
                ContentList L = Get();
                for (int i = 0, c = mList.Count; i < c; ++i)
                {
                    L.Add(mList[i].Clone());
                }
                return L;
            }

            /// <summary>
            /// 清空结果；putBack为false时不放回池中（例如不再使用的拷贝）
            /// </summary>
            public void Release(bool putBack = true)
            {
                // A second Release does nothing while the list is in the pool.
                if (mInPool)
                    return;
                Clear();
                // With putBack false, the list is emptied but stays out of the pool. mInPool stays
                // false, so a later Release still pools it.
                if (putBack)
                {
                    mInPool = true;
                    KernalCache.Instance.ContentListPool.Put(this);
                }
            }

            /// <summary>
            /// 阻挡移动的个数：墙、边缘、障碍、矮墙
            /// </summary>
            public int BarrierCount()
            {
                // Team walls are not counted here, unlike in CalBarrierCount.
                int n = 0;
                for (int i = 0, c = mList.Count; i < c; ++i)
                {
                    KTrigger t = mList[i].Target;
                    if (t == null)
                        continue;
                    switch (t.Tag)
                    {
                        case E_TagI.WALL:
                        case E_TagI.EDGE:
                        case E_TagI.OBSTACLE:
                        case E_TagI.SUNKEN:
                            ++n;
                            break;
                    }
                }
                return n;
            }

            /// <summary>
            /// 按单位的障碍穿越等级计算阻挡个数
            /// </summary>
            public int BarrierCount(KernalEntityModel model, ObstacleLevel level)
            {
                // Level 1 crosses obstacles, level 2 crosses obstacles and sunken fences, and NONE
                // crosses neither.
                return CalBarrierCount(model, level >= ObstacleLevel.Hill, level >= ObstacleLevel.Fence);
            }

            /// <summary>
            /// 对某个单位而言的阻挡个数。crossHill越过障碍，crossFence越过矮墙；
            /// 阵营墙只挡对方阵营
            /// </summary>
            public int CalBarrierCount(KernalEntityModel model, bool crossHill, bool crossFence)
            {
                int n = 0;
                for (int i = 0, c = mList.Count; i < c; ++i)
                {
                    KTrigger t = mList[i].Target;
                    if (t == null)
                        continue;
                    switch (t.Tag)
                    {
                        case E_TagI.WALL:
                        case E_TagI.EDGE:
                            ++n;
                            break;
                        case E_TagI.OBSTACLE:
                            if (!crossHill)
                                ++n;
                            break;
                        case E_TagI.SUNKEN:
                            if (!crossFence)
                                ++n;
                            break;
                        case E_TagI.TEAM_A:
                        case E_TagI.TEAM_B:
                            // A wall of the unit's own camp is passable; with no model, every team
                            // wall blocks.
                            if (model == null || model.Camp != t.Tag)
                                ++n;
                            break;
                    }
                }
                return n;
            }

            /// <summary>
            /// 去掉被敌方护盾挡住的目标（从origin到目标的连线穿过护盾）。
            /// 本列表被释放，返回新列表
            /// </summary>
            public ContentList FindTargetsExceptShield(ref Vec3 origin, bool checkShield, int teamID)
            {
                // The result holds clones, and this list is then released; only the returned list
                // may be used afterwards.
                ContentList L = Get();
                for (int i = 0, c = mList.Count; i < c; ++i)
                {
                    Content item = mList[i];
                    KTrigger t = item.Target;
                    if (t == null)
                        continue;
                    // Enemy shields themselves are kept; other targets behind an enemy shield are
                    // dropped.
                    if (checkShield && !IsShield(t, teamID) && BehindShield(ref origin, t, teamID))
                        continue;
                    L.Add(item.Clone());
                }
                Release();
                return L;
            }

            /// <summary>
            /// 只保留未被敌方护盾挡住的非护盾目标。本列表被释放，返回新列表
            /// </summary>
            public ContentList FindNotShieldTargets(ref Vec3 origin, bool checkShield, int teamID)
            {
                ContentList L = Get();
                for (int i = 0, c = mList.Count; i < c; ++i)
                {
                    Content item = mList[i];
                    KTrigger t = item.Target;
                    // Enemy shields are dropped. Own-team shields pass as normal targets, since
                    // IsShield checks the team.
                    if (t == null || IsShield(t, teamID))
                        continue;
                    if (checkShield && BehindShield(ref origin, t, teamID))
                        continue;
                    L.Add(item.Clone());
                }
                Release();
                return L;
            }

            private static bool IsShield(KTrigger t, int teamID)
            {
                // Only another team's shield counts, so a unit's own shields never block or get
                // filtered.
                return t.Entity != null && t.Entity.EntityType == E_KernalEntityType.SHIELD && t.Entity.Model.TeamID != teamID;
            }

            private bool BehindShield(ref Vec3 origin, KTrigger target, int teamID)
            {
                // The segment runs from origin to the target's logic position, and only shields in
                // this same list are tested.
                Vec3 end = target.mLogicTransform.position;
                for (int i = 0, c = mList.Count; i < c; ++i)
                {
                    KTrigger s = mList[i].Target;
                    // target is skipped so a shield never blocks itself.
                    if (s == null || s == target || !IsShield(s, teamID))
                        continue;
                    if (SegmentHits(s, ref origin, ref end))
                        return true;
                }
                return false;
            }
        }

        /// <summary>
        /// 线段是否穿过形状
        /// </summary>
        private static bool SegmentHits(KTrigger t, ref Vec3 a, ref Vec3 b)
        {
            KRectInfo r = t as KRectInfo;
            if (r != null)
            {
                // Tests the four edges from corner i to i+1; corner 3 wraps to 0.
                for (int i = 0; i < 4; ++i)
                {
                    Vec3 p = r.PointAt(i);
                    Vec3 q = r.PointAt((i + 1) % 4);
                    if (MyPhys.Intersect_Bool(a, b, p, q))
                        return true;
                }
                return false;
            }
            KCircleInfo ci = t as KCircleInfo;
            if (ci != null)
            {
                // The test is strict, so a segment exactly at the radius does not count as a hit.
                return MyPhys.PointToSegDist(a, b, ci.center) < ci.radius;
            }
            // Any other shape never counts as a hit.
            return false;
        }

        /// <summary>
        /// 一个格子中的静态形状（mStaticRects / mStaticCircles 的下标）
        /// </summary>
        public class CellData
        {
            public int Index;
            public BoundAreaD Bound;
            public List<int> Rects = new List<int>();
            public List<int> Circles = new List<int>();
        }

        /// <summary>
        /// 一次检测中收集到的候选触发器（去重）
        /// </summary>
        public class TriggerList
        {
            public List<KTrigger> mList = new List<KTrigger>();
            public HashSet<KTrigger> mSet = new HashSet<KTrigger>();

            public bool Add(KTrigger t)
            {
                // The set rejects a trigger already collected, while mList keeps first-seen order
                // for iteration.
                if (!mSet.Add(t))
                    return false;
                mList.Add(t);
                return true;
            }

            public void Clear()
            {
                // List and set are cleared together so they stay in step.
                mList.Clear();
                mSet.Clear();
            }
        }
    }
}
