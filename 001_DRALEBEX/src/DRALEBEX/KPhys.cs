using System;
using System.Collections.Generic;
using System.IO;

namespace DRALEBEX
{
    /// <summary>
    /// 确定性碰撞世界。
    /// Static shapes (the map's colliders) are bucketed once into a uniform grid of
    /// PhysConfig.CELL_SIZE cells; dynamic circles and rects (heroes, shields, summons...) are
    /// tested directly. Every query returns a pooled ContentList in a fixed order (static rects,
    /// static circles, dynamic circles, dynamic rects, each in index order), so two runs of the
    /// same frames give the same results.
    /// </summary>
    public partial class KPhys
    {
        public static KPhys Current { get; private set; }

        public Vec3 Min;
        public Vec3 Max;
        public int mRows;
        public int mCols;

        public List<KRectInfo> mStaticRects = new List<KRectInfo>();
        public List<KCircleInfo> mStaticCircles = new List<KCircleInfo>();
        public List<int> mGateIndexList = new List<int>();
        public List<List<int>> mDynamicRectGates = new List<List<int>>();
        public List<List<int>> mDynamicCircleGates = new List<List<int>>();

        public XArray<KCircleInfo> mDynamicCircleItems = new XArray<KCircleInfo>();
        public XArray<KRectInfo> mDynamicRectItems = new XArray<KRectInfo>();

        public GrassInfo CurGrassInfo;
        private List<KRectInfo> mGrassRects = new List<KRectInfo>();

        private CellData[] mCells = new CellData[0];

        public KPhys()
        {
            // Each construction replaces Current, so it is the most recently created world.
            Current = this;
        }

        public static KPhys Create()
        {
            return new KPhys();
        }

        /// <summary>
        /// 读取当前地图的碰撞体、门和草丛，建立静态网格
        /// </summary>
        public void BuildStaticGrid()
        {
            mStaticRects.Clear();
            mStaticCircles.Clear();
            mGateIndexList.Clear();
            string mapId = KGameScene.Current.CurMapID;
            string file = string.Format("{0}/{1}_Colliders.bytes", DirTool.PersistantPath, mapId);
            if (File.Exists(file))
            {
                BornPosInfo bpi;
                List<int> gates;
                Dictionary<int, List<int>[]> L2;
                List<MapColliderInfo> colliders = MapColliderInfo.GetColliders2(out bpi, out gates, out L2);
                KernalCache.Instance.SetBornPosData(bpi);
                for (int i = 0, c = colliders.Count; i < c; ++i)
                {
                    AddStatic(colliders[i]);
                }
                mGateIndexList.AddRange(gates);
            }
            BornPosInfo born = BornPosInfo.Current;
            if (born != null)
            {
                for (int g = 0, gc = born.DynamicGates.Count; g < gc; ++g)
                {
                    List<int> rects = new List<int>();
                    List<int> circles = new List<int>();
                    List<MapColliderInfo> gate = born.DynamicGates[g];
                    for (int i = 0, c = gate.Count; i < c; ++i)
                    {
                        // Gate shapes go into the static lists like map colliders, so the grid
                        // covers them; the lists below keep their indices.
                        if (gate[i].IsBox)
                            rects.Add(AddStatic(gate[i]));
                        else
                            circles.Add(AddStatic(gate[i]));
                    }
                    // Gate g's rect and circle indices sit at position g in both lists.
                    mDynamicRectGates.Add(rects);
                    mDynamicCircleGates.Add(circles);
                }
            }
            string grassFile = DirTool.PersistantPath + "/" + mapId + "_GrassData.bytes";
            if (File.Exists(grassFile))
            {
                CurGrassInfo = GrassInfo.MakeCurrent();
                for (int i = 0, c = CurGrassInfo.GroupList.Count; i < c; ++i)
                {
                    GrassGroup group = CurGrassInfo.GroupList[i];
                    for (int j = 0, n = group.GrassList.Count; j < n; ++j)
                    {
                        GrassRecord record = group.GrassList[j];
                        KRectInfo rect = new KRectInfo();
                        rect.a = record.a;
                        rect.b = record.b;
                        rect.c = record.c;
                        rect.d = record.d;
                        rect.grassId = group.GrassID;
                        rect.SetTag(E_TagI.GRASS);
                        // Bounds must be set here because BuildGrid reads boundArea.
                        rect.SetUpBound();
                        mGrassRects.Add(rect);
                    }
                }
            }
            // Must run last: gate shapes and grass rects added above have to exist before the
            // bounds are measured and cells filled.
            BuildGrid();
        }

        /// <summary>
        /// 加入一个静态碰撞体，返回它在静态列表中的下标
        /// </summary>
        private int AddStatic(MapColliderInfo info)
        {
            if (info.IsBox)
            {
                KRectInfo rect = new KRectInfo();
                rect.mLogicTransform.position = info.Position;
                rect.mLogicTransform.rotation = new Rot(info.EularAngleY);
                rect.mLogicTransform.localScale = info.LocalScale;
                rect.SetTag(info.Tag);
                rect.CalculatePointsStatic(info);
                mStaticRects.Add(rect);
                // Rects and circles are numbered separately, so a returned index only means
                // something together with the shape kind.
                return mStaticRects.Count - 1;
            }
            KCircleInfo circle = new KCircleInfo();
            circle.mLogicTransform.position = info.Position;
            circle.mLogicTransform.rotation = new Rot(info.EularAngleY);
            circle.mLogicTransform.localScale = info.LocalScale;
            circle.SetTag(info.Tag);
            circle.CalculatePointsStatic(info);
            mStaticCircles.Add(circle);
            return mStaticCircles.Count - 1;
        }

        /// <summary>
        /// 根据静态形状的范围划分网格，并把每个形状登记到它覆盖的格子
        /// </summary>
        private void BuildGrid()
        {
            // first stays true until a shape is seen; Grow copies the first bound instead of
            // widening the default box, which would always pull the origin into the grid.
            bool first = true;
            BoundAreaD all = new BoundAreaD();
            for (int i = 0, c = mStaticRects.Count; i < c; ++i)
                Grow(ref all, ref mStaticRects[i].boundArea, ref first);
            for (int i = 0, c = mStaticCircles.Count; i < c; ++i)
                Grow(ref all, ref mStaticCircles[i].boundArea, ref first);
            // Grass widens the grid bounds but is never registered in cells; CheckGrass tests
            // every grass rect directly.
            for (int i = 0, c = mGrassRects.Count; i < c; ++i)
                Grow(ref all, ref mGrassRects[i].boundArea, ref first);
            LFixed cell = PhysConfig.CELL_SIZE;
            // With no static shape at all, use a box two cells wide around the origin, so the grid
            // is never empty: after padding that is 5 by 5 cells.
            if (first)
            {
                all.xMin = all.zMin = -cell;
                all.xMax = all.zMax = cell;
            }
            // Pad the union of all static bounds by one cell on every side. Example: with
            // CELL_SIZE 4 and shapes spanning x 0 to 12, Min.x is -4, Max.x is 16, and mCols is 20
            // / 4 + 1 = 6; the extra column holds a coordinate lying exactly on Max.
            Min = new Vec3(all.xMin - cell, LFixed.zero, all.zMin - cell);
            Max = new Vec3(all.xMax + cell, LFixed.zero, all.zMax + cell);
            mCols = (int)((Max.x - Min.x) / cell) + 1;
            mRows = (int)((Max.z - Min.z) / cell) + 1;
            mCells = ED_MakeCells(Min, mRows, mCols);
            for (int i = 0, c = mStaticRects.Count; i < c; ++i)
                Register(ref mStaticRects[i].boundArea, i, true);
            for (int i = 0, c = mStaticCircles.Count; i < c; ++i)
                Register(ref mStaticCircles[i].boundArea, i, false);
        }

        private static void Grow(ref BoundAreaD all, ref BoundAreaD b, ref bool first)
        {
            if (first)
            {
                all = b;
                first = false;
                return;
            }
            if (b.xMin < all.xMin) all.xMin = b.xMin;
            if (b.zMin < all.zMin) all.zMin = b.zMin;
            if (b.xMax > all.xMax) all.xMax = b.xMax;
            if (b.zMax > all.zMax) all.zMax = b.zMax;
        }

        private static CellData[] ED_MakeCells(Vec3 min, int rows, int cols)
        {
            LFixed cell = PhysConfig.CELL_SIZE;
            CellData[] cells = new CellData[rows * cols];
            for (int r = 0; r < rows; ++r)
            {
                for (int c = 0; c < cols; ++c)
                {
                    CellData cd = new CellData();
                    // Cells are row-major, rows along z and columns along x; every lookup uses r *
                    // mCols + c with the same layout.
                    cd.Index = r * cols + c;
                    cd.Bound.xMin = min.x + cell * c;
                    cd.Bound.xMax = cd.Bound.xMin + cell;
                    cd.Bound.zMin = min.z + cell * r;
                    cd.Bound.zMax = cd.Bound.zMin + cell;
                    cells[cd.Index] = cd;
                }
            }
            return cells;
        }

        private void Register(ref BoundAreaD b, int index, bool isRect)
        {
            int c0, c1, r0, r1;
            CellRange(ref b, out c0, out c1, out r0, out r1);
            for (int r = r0; r <= r1; ++r)
            {
                for (int c = c0; c <= c1; ++c)
                {
                    CellData cd = mCells[r * mCols + c];
                    if (isRect)
                        cd.Rects.Add(index);
                    else
                        cd.Circles.Add(index);
                }
            }
        }

        private void CellRange(ref BoundAreaD b, out int c0, out int c1, out int r0, out int r1)
        {
            LFixed cell = PhysConfig.CELL_SIZE;
            // Bounds outside the grid are clamped to the edge cells, so a shape beyond the map
            // still reads the border row or column instead of indexing past mCells.
            c0 = Clamp((int)((b.xMin - Min.x) / cell), mCols);
            c1 = Clamp((int)((b.xMax - Min.x) / cell), mCols);
            r0 = Clamp((int)((b.zMin - Min.z) / cell), mRows);
            r1 = Clamp((int)((b.zMax - Min.z) / cell), mRows);
        }

        /// <summary>
        /// Keeps v in 0 to count - 1; count must be at least 1, which BuildGrid's + 1 guarantees.
        /// </summary>
        private static int Clamp(int v, int count)
        {
            if (v < 0) return 0;
            if (v >= count) return count - 1;
            return v;
        }

        /// <summary>
        /// 每帧调用：把延迟加入/移除的动态形状生效
        /// </summary>
        public void Calculate()
        {
            mDynamicCircleItems.Flush();
            mDynamicRectItems.Flush();
        }

        public KRectInfo GetStaticRectByIndex(int index)
        {
            // Out-of-range indices give null instead of throwing.
            if (index < 0 || index >= mStaticRects.Count)
                return null;
            return mStaticRects[index];
        }

        private static bool HitShape(KTrigger shape, KTrigger other)
        {
            // Cheap bounding-box rejection before the exact test; any pair other than circle or
            // rect against circle or rect gives false.
            if (!shape.boundArea.Overlaps(ref other.boundArea))
                return false;
            KCircleInfo sc = shape as KCircleInfo;
            KRectInfo or = other as KRectInfo;
            KCircleInfo oc = other as KCircleInfo;
            if (sc != null)
            {
                if (or != null) return sc.Hit(or);
                if (oc != null) return sc.Hit(oc);
                return false;
            }
            KRectInfo sr = shape as KRectInfo;
            if (sr != null)
            {
                if (or != null) return sr.Hit(or);
                if (oc != null) return sr.Hit(oc);
            }
            return false;
        }

        /// <summary>
        /// 检测与shape相交的触发器。filter为null或返回true的才计入；checkStatic为false时只检测动态形状
        /// </summary>
        public ContentList Check(KTrigger shape, Func<KTrigger, bool> filter = null, bool checkStatic = true)
        {
            // The caller owns the pooled list and must Release it, as Sweep does.
            ContentList L = ContentList.Get();
            // Static hits always come before dynamic ones in L.
            if (checkStatic)
            {
                CheckStatic(shape, filter, L);
            }
            CheckDynamic(shape, filter, L, false);
            return L;
        }

        private void CheckStatic(KTrigger shape, Func<KTrigger, bool> filter, ContentList L)
        {
            // Before BuildStaticGrid has run there are no cells, so static shapes are skipped.
            if (mCells.Length == 0)
                return;
            // Both pooled lists are cleared before going back to the pool, so the next Get starts
            // empty.
            TriggerList rects = KernalCache.Instance.TriggerListPool.Get();
            TriggerList circles = KernalCache.Instance.TriggerListPool.Get();
            int c0, c1, r0, r1;
            CellRange(ref shape.boundArea, out c0, out c1, out r0, out r1);
            for (int r = r0; r <= r1; ++r)
            {
                for (int c = c0; c <= c1; ++c)
                {
                    CellData cd = mCells[r * mCols + c];
                    for (int i = 0, n = cd.Rects.Count; i < n; ++i)
                        rects.Add(mStaticRects[cd.Rects[i]]);
                    for (int i = 0, n = cd.Circles.Count; i < n; ++i)
                        circles.Add(mStaticCircles[cd.Circles[i]]);
                }
            }
            // The cells are visited row by row, so order the candidates by their static index to
            // keep the result independent of the shape's position in the grid.
            rects.mList.Sort(CompareStaticRect);
            circles.mList.Sort(CompareStaticCircle);
            AddHits(shape, filter, rects.mList, E_TriggerType.RECT_STATIC_IN, L);
            AddHits(shape, filter, circles.mList, E_TriggerType.CIRCLE_STATIC_IN, L);
            rects.Clear();
            circles.Clear();
            KernalCache.Instance.TriggerListPool.Put(rects);
            KernalCache.Instance.TriggerListPool.Put(circles);
        }

        /// <summary>
        /// IndexOf is a linear search, so each comparison walks mStaticRects.
        /// </summary>
        private int CompareStaticRect(KTrigger x, KTrigger y)
        {
            return mStaticRects.IndexOf((KRectInfo)x).CompareTo(mStaticRects.IndexOf((KRectInfo)y));
        }

        private int CompareStaticCircle(KTrigger x, KTrigger y)
        {
            return mStaticCircles.IndexOf((KCircleInfo)x).CompareTo(mStaticCircles.IndexOf((KCircleInfo)y));
        }

        private static void AddHits(KTrigger shape, Func<KTrigger, bool> filter, List<KTrigger> list, E_TriggerType type, ContentList L)
        {
            for (int i = 0, c = list.Count; i < c; ++i)
            {
                KTrigger t = list[i];
                // A shape never reports itself, and disabled triggers are dropped before filter
                // runs, so filter only sees enabled ones.
                if (t == shape || !t.enabled)
                    continue;
                if (filter != null && !filter(t))
                    continue;
                if (HitShape(shape, t))
                    L.Add(Content.Get(t, type));
            }
        }

        private void CheckDynamic(KTrigger shape, Func<KTrigger, bool> filter, ContentList L, bool heroOnly)
        {
            for (int i = 0, c = mDynamicCircleItems.Count; i < c; ++i)
            {
                KCircleInfo t = mDynamicCircleItems[i];
                // Null slots in the dynamic arrays are skipped.
                if (t == null || t == shape || !t.enabled)
                    continue;
                // heroOnly keeps only circles whose entity is a hero; dynamic rects are left out
                // entirely below.
                if (heroOnly && (t.Entity == null || t.Entity.EntityType != E_KernalEntityType.HERO))
                    continue;
                if (filter != null && !filter(t))
                    continue;
                if (HitShape(shape, t))
                    L.Add(Content.Get(t, E_TriggerType.CIRCLE_DYNAMIC_IN));
            }
            if (heroOnly)
                return;
            for (int i = 0, c = mDynamicRectItems.Count; i < c; ++i)
            {
                KRectInfo t = mDynamicRectItems[i];
                if (t == null || t == shape || !t.enabled)
                    continue;
                if (filter != null && !filter(t))
                    continue;
                if (HitShape(shape, t))
                    L.Add(Content.Get(t, E_TriggerType.RECT_DYNAMIC_IN));
            }
        }

        /// <summary>
        /// 移动检测：静态障碍，withDynamic时再加上动态形状（不含自己）
        /// </summary>
        public ContentList CheckMove(KCircleInfo circle, bool withDynamic = true)
        {
            ContentList L = ContentList.Get();
            CheckStatic(circle, null, L);
            if (withDynamic)
            {
                CheckDynamic(circle, IsOther(circle), L, false);
            }
            return L;
        }

        private static Func<KTrigger, bool> IsOther(KTrigger self)
        {
            if (self.Entity == null)
                return null;
            // Excludes every shape of the same entity, not just this circle; with no entity, the
            // null filter lets all other shapes count.
            return t => t.Entity != self.Entity;
        }

        /// <summary>
        /// 只检测英雄
        /// </summary>
        public ContentList CheckHero(KTrigger shape)
        {
            ContentList L = ContentList.Get();
            CheckDynamic(shape, null, L, true);
            return L;
        }

        /// <summary>
        /// 检测草丛，结果的rect.grassId为草丛ID
        /// </summary>
        public ContentList CheckGrass(KTrigger shape)
        {
            ContentList L = ContentList.Get();
            for (int i = 0, c = mGrassRects.Count; i < c; ++i)
            {
                KRectInfo g = mGrassRects[i];
                if (HitShape(shape, g))
                    L.Add(Content.Get(g, E_TriggerType.GRASS_IN));
            }
            return L;
        }

        /// <summary>
        /// 圆是否落在悬崖上，返回该悬崖，不在悬崖上返回null
        /// </summary>
        public CliffUnitData CheckCliff(KCircleInfo circle)
        {
            if (circle.ignoreCliff)
                return null;
            BornPosInfo born = BornPosInfo.Current;
            if (born == null)
                return null;
            CliffDataList cliffs = born.CliffData;
            for (int i = 0, c = cliffs.Count; i < c; ++i)
            {
                // Only the center is tested: a circle counts as on a cliff just when its center is
                // inside the quad.
                Vec3 center = circle.center;
                if (MyPhys.InQuad(cliffs[i].a, cliffs[i].b, cliffs[i].c, cliffs[i].d, center))
                    return cliffs[i];
            }
            return null;
        }

        /// <summary>
        /// 位置所在的建筑（BUILDING标签的静态矩形），返回其碰撞体编号加一，不在建筑内返回0
        /// </summary>
        public int CheckBuilding(ref Vec3 pos)
        {
            for (int i = 0, c = mStaticRects.Count; i < c; ++i)
            {
                KRectInfo r = mStaticRects[i];
                if (r.Tag == E_TagI.BUILDING && MyPhys.InQuad(r.a, r.b, r.c, r.d, pos))
                    return i + 1;
            }
            return 0;
        }

        /// <summary>
        /// 沿from到to每隔step放置checker检测一次，把结果交给onScane；onScane返回true时停止。
        /// 返回是否中途停止
        /// </summary>
        public bool Scane(KCircleInfo checker, Vec3 from, Vec3 to, Func<ContentList, Vec3, bool> onScane, LFixed step)
        {
            return Sweep(checker, from, to, onScane, step, true, -1);
        }

        /// <summary>
        /// 与Scane相同，但不检测checker自己的实体；ignoreCaster不为-1时也跳过该施放者的形状
        /// </summary>
        public bool ScaneR(KTrigger checker, Vec3 from, Vec3 to, Func<ContentList, Vec3, bool> onScane, LFixed step = default(LFixed), int ignoreCaster = -1)
        {
            return Sweep(checker, from, to, onScane, step, false, ignoreCaster);
        }

        private bool Sweep(KTrigger checker, Vec3 from, Vec3 to, Func<ContentList, Vec3, bool> onScane, LFixed step, bool withSelf, int ignoreCaster)
        {
            Vec3 dir = to - from;
            // Only the xz plane counts; every sampled point keeps from.y.
            dir.y = LFixed.zero;
            LFixed dist = dir.fastMagnitude;
            // A zero or negative step falls back to a tenth of a cell, so the sweep always
            // advances.
            if (step.L <= 0L)
            {
                step = PhysConfig.CELL_SIZE / 10;
            }
            // Example: dist 9, step 3 gives count 4; samples fall at 0, 3, 6 and 9, and reaching
            // dist ends the loop. With dist 0 only from is sampled.
            int count = (int)(dist / step) + 1;
            // unit is zero when from and to coincide in xz, avoiding a divide by zero.
            Vec3 unit = dist.L > 0L ? dir / dist : Vec3.zero;
            Func<KTrigger, bool> filter = null;
            if (!withSelf || ignoreCaster != -1)
            {
                // withSelf false drops shapes of checker's own entity; ignoreCaster drops that
                // caster's shapes. When neither applies the filter stays null.
                filter = t => (withSelf || checker.Entity == null || t.Entity != checker.Entity)
                    && (ignoreCaster == -1 || t.CasterID != ignoreCaster);
            }
            for (int i = 0; i <= count; ++i)
            {
                LFixed d = step * i;
                if (d > dist)
                    d = dist;
                Vec3 p = from + unit * d;
                // The checker is left at the last sampled point; only ScaneMove moves it back.
                MoveShape(checker, p);
                ContentList L = Check(checker, filter, true);
                bool stop = onScane(L, p);
                // L is released right after the callback, so onScane must not keep it.
                L.Release();
                if (stop)
                    return true;
                // The end point is sampled exactly once, since d is clamped to dist.
                if (d == dist)
                    break;
            }
            return false;
        }

        private static void MoveShape(KTrigger shape, Vec3 p)
        {
            shape.mLogicTransform.position = p;
            KCircleInfo c = shape as KCircleInfo;
            if (c != null)
            {
                c.CalculatePoints();
                return;
            }
            KRectInfo r = shape as KRectInfo;
            if (r != null)
            {
                r.CalculatePoints();
            }
        }

        /// <summary>
        /// 从from向to移动，返回不被阻挡（且isGround时不落到悬崖上）能到达的最远点
        /// </summary>
        public Vec3 ScaneMove(KCircleInfo checker, Vec3 from, Vec3 to, KernalEntityModel model, LFixed step, bool isGround)
        {
            // If the very first sample is blocked, the result is from.
            Vec3 last = from;
            Sweep(checker, from, to, (L, p) =>
            {
                // A blocked sample stops the sweep and last keeps the previous free point.
                if (L.CalBarrierCount(model, false, false) > 0)
                    return true;
                if (isGround && CheckCliff(checker) != null)
                    return true;
                last = p;
                return false;
            }, step, false, -1);
            // Put the checker back at from, since the sweep moved it.
            MoveShape(checker, from);
            return last;
        }

        /// <summary>
        /// 编辑器用：按min、max划分格子
        /// </summary>
        public static CellData[,] ED_GetCellData(ref Vec3 min, ref Vec3 max)
        {
            LFixed cell = PhysConfig.CELL_SIZE;
            // Same column and row count as BuildGrid, but min and max are used without the
            // one-cell padding.
            int cols = (int)((max.x - min.x) / cell) + 1;
            int rows = (int)((max.z - min.z) / cell) + 1;
            CellData[] flat = ED_MakeCells(min, rows, cols);
            // Copies references into a [row, col] array; the CellData objects are shared with the
            // flat array.
            CellData[,] cells = new CellData[rows, cols];
            for (int r = 0; r < rows; ++r)
                for (int c = 0; c < cols; ++c)
                    cells[r, c] = flat[r * cols + c];
            return cells;
        }

        /// <summary>
        /// 编辑器用：矩形覆盖的格子下标
        /// </summary>
        public static void ED_CalculateRectHitCells(KRectInfo rect, CellData[,] cells, List<int> indexs)
        {
            indexs.Clear();
            for (int r = 0, rows = cells.GetLength(0); r < rows; ++r)
            {
                for (int c = 0, cols = cells.GetLength(1); c < cols; ++c)
                {
                    CellData cd = cells[r, c];
                    if (!cd.Bound.Overlaps(ref rect.boundArea))
                        continue;
                    Vec3 center = new Vec3(cd.Bound.xCen, LFixed.zero, cd.Bound.zCen);
                    LFixed half = PhysConfig.CELL_SIZE / 2;
                    // Radius is three quarters of a cell: with CELL_SIZE 4, half is 2 and the
                    // radius is 3.
                    if (MyPhys.QuadInCircle(rect.a, rect.b, rect.c, rect.d, center, half * 3 / 2))
                        indexs.Add(cd.Index);
                }
            }
        }
    }
}
