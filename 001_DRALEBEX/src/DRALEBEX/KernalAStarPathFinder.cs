/*
 * Searches the map grid for paths, with each cell's walkability filtered by a caller's bit mask,
 * and keeps obstacle coverage on that grid up to date. A shape is stamped onto cells by a flood
 * fill that starts at the cell under the shape's centre and spreads through neighbouring cells
 * whose rectangles overlap it. Dynamic shapes are recorded in mDynamicBlocks so that
 * CalculateDynamicItems can clear and stamp them again. The public Find converts world points to
 * cells, moves blocked endpoints to walkable cells, runs a jump point search over the shared heap
 * and node state, and returns cell centres as waypoints. All scratch collections are reused
 * between calls, so one instance serves one search at a time.
 */
using System;
using System.Collections.Generic;
using System.Linq;


namespace DRALEBEX
{
    public class KernalAStarPathFinder
    {
        //开启列表
        private Heap<KAstarNode> openSet;
        //设置缓存 
        public List<KCircleInfo> mDynamicCircle = new List<KCircleInfo>();
        /// <summary>
        /// The dynamic circle and rectangle lists are read only by CalculateDynamicItems. Editing
        /// them changes nothing on the grid until that method runs again.
        /// </summary>
        public List<KRectInfo> mDynamicRect = new List<KRectInfo>();

        //地图描述信息
        private MapInfo mapInfo;

        private KPathFindingGridInfo gridInfo;

        /// <summary>
        /// Order is the row-major index of the cell, so each cell inside the map gets its own
        /// number. For example, x = 3 and y = 2 with 10 columns gives 23.
        /// </summary>
        public struct PathCoordSetItem : ISetItem
        {
            public int coordX { get; private set; }
            public int coordY { get; private set; }
            public int Order { get; set; }

            public PathCoordSetItem(int coordX, int coordY, int cols)
                : this()
            {
                this.coordX = coordX;
                this.coordY = coordY;
                this.Order = coordX + coordY * cols;
            }
        }

        private XSet<KAstarNode> hitTestSet;
        private Queue<KAstarNode> hitTestQueue;
        /// <summary>
        /// Holds the cells stamped by dynamic shapes since the last CalculateDynamicItems. A cell
        /// covered by several shapes appears once per shape, because each fill clears its visited
        /// set.
        /// </summary>
        public List<KAstarNode> mDynamicBlocks;
        private XSet<PathCoordSetItem> adjustWalkableSet;
        private Queue<PathCoordSetItem> adjustWalkableQueue;

        /// <summary>
        /// A single rectangle is reused for every cell test. CalRect overwrites it before each Hit,
        /// and because it is static it is shared by every finder instance.
        /// </summary>
        private static KRectInfo mRect = new KRectInfo();

        private List<IntXY> mSwapCached;

        public KernalAStarPathFinder(KPathFindingGridInfo info = null)
        {
            mapInfo = MapConfigData.mapInfo;
            if (info != null)
            {
                gridInfo = info;
            }
            else
            {
                gridInfo = new KPathFindingGridInfo(mapInfo);
            }

            int maxCount = mapInfo.mList.Count;
            openSet = new Heap<KAstarNode>(gridInfo.nodes.Length);

            mSwapCached = new List<IntXY>(maxCount);

            hitTestSet = new XSet<KAstarNode>(maxCount);
            adjustWalkableSet = new XSet<PathCoordSetItem>(maxCount);
            adjustWalkableQueue = new Queue<PathCoordSetItem>(maxCount);

            hitTestQueue = new Queue<KAstarNode>(maxCount);

            mDynamicBlocks = new List<KAstarNode>(maxCount / 20);
        }

        /// <summary>
        /// Rebuilds dynamic obstacle coverage from scratch. Every cell recorded last time has its
        /// dynamic state reset. Then each enabled rectangle, followed by each enabled circle, is
        /// stamped again with isAdd and isDynamic true, which records its cells anew. A shape that
        /// moved or was disabled therefore leaves no dynamic mark after one call.
        /// </summary>
        public void CalculateDynamicItems()
        {
            int count = mDynamicBlocks.Count;
            for (int i = 0; i < count; i++)
            {
                KAstarNode node = mDynamicBlocks[i];
                node.mHitData.ResetDynamicState();
            }

            // The clear must come after the reset loop and before the new stamps. Otherwise the
            // list would keep cells of shapes that no longer cover them, or lose the cells about
            // to be added.
            mDynamicBlocks.Clear();

            var rectList = mDynamicRect;
            for (int i = 0, imax = rectList.Count; i < imax; i++)
            {
                KRectInfo rect = rectList[i];
                if (!rect.enabled)
                {
                    continue;
                }

                ChangeHit(rect);
            }

            var circleList = mDynamicCircle;
            for (int i = 0, imax = circleList.Count; i < imax; i++)
            {
                KCircleInfo circle = circleList[i];
                if (!circle.enabled)
                {
                    continue;
                }

                ChangeHit(circle);
            }
        }

        /// <summary>
        /// These public overloads are for static shapes. With isDynamic false the cells are not
        /// recorded in mDynamicBlocks, so CalculateDynamicItems does not undo them. Removing such a
        /// shape takes a second call with isAdd false.
        /// </summary>
        public void ChangeHit(KCircleInfo circle, bool isAdd)
        {
            ChangeHit(circle, isAdd, false);
        }

        public void ChangeHit(KRectInfo rect, bool isAdd)
        {
            ChangeHit(rect, isAdd, false);
        }

        /// <summary>
        /// Finds the start cell from the centre of the shape's bounding area. The offset from
        /// minPoint is divided by BOX_SIZE and cast to int. For example, a centre 7.5 to the right
        /// of minPoint with a box size of 2 gives 3.75, which is column 3.
        /// </summary>
        void ChangeHit(KCircleInfo it, bool isAdd = true, bool isDynamic = true)
        {
            LFixed cx = it.boundArea.xCen;
            LFixed cz = it.boundArea.zCen;

            LFixed x = cx - mapInfo.minPoint.x;
            LFixed z = cz - mapInfo.minPoint.z;

            IntXY startCoord = new IntXY(
                (int)(x / MapInfo.BOX_SIZE),
                (int)(z / MapInfo.BOX_SIZE)
                );

            HitTest(it, startCoord, isAdd, isDynamic);
        }

        /// <summary>
        /// Uses the same start-cell lookup as the circle overload.
        /// </summary>
        void ChangeHit(KRectInfo it, bool isAdd = true, bool isDynamic = true)
        {
            LFixed cx = it.boundArea.xCen;
            LFixed cz = it.boundArea.zCen;

            LFixed x = cx - mapInfo.minPoint.x;
            LFixed z = cz - mapInfo.minPoint.z;

            IntXY startCoord = new IntXY(
                (int)(x / MapInfo.BOX_SIZE),
                (int)(z / MapInfo.BOX_SIZE)
                );

            HitTest(it, startCoord, isAdd, isDynamic);
        }

        /// <summary>
        /// Runs a breadth-first fill over the neighbour graph. Every reached cell is tested once
        /// per call thanks to hitTestSet, and only cells whose rectangle overlaps the shape are
        /// stamped and expanded, so the fill stops at the shape's edge. The start cell is expanded
        /// whether or not it overlaps.
        /// </summary>
        void HitTest(KRectInfo rect, IntXY xy, bool isAdd, bool isDynamic)
        {
            // If the centre lies outside the grid, nothing is stamped, even when part of the shape
            // lies on the map.
            if (xy.x < 0 || xy.x >= mapInfo.nCols ||
               xy.y < 0 || xy.y >= mapInfo.nRows)
            {
                return;
            }

            KAstarNode startNode = gridInfo[xy];
            if (startNode == null)
            {
                return;
            }

            // Clearing the visited set per call lets another shape stamp the same cell again,
            // which is how overlapping shapes stack on one cell.
            hitTestSet.ClearUsedItems();
            hitTestQueue.Clear();
            hitTestQueue.Enqueue(startNode);

            if (!hitTestSet.Contains(startNode))
            {
                hitTestSet.Add(startNode);
            }

            startNode.mHitData.CalRect(mRect);
            if (mRect.Hit(rect))
            {
                if (isDynamic)
                {
                    mDynamicBlocks.Add(startNode);
                }
                // AddOrSub receives isAdd, so the same fill both applies and removes a shape's
                // Tag. A removal reaches the same cells only if the shape has the same position
                // and size as when it was added.
                startNode.mHitData.AddOrSub(isAdd, rect.Tag, isDynamic);
            }
            while (hitTestQueue.Count > 0)
            {
                KAstarNode curNode = hitTestQueue.Dequeue();
                List<KAstarNode> mNeighBourNode = curNode.neighbourNodeList;

                int nCount = mNeighBourNode.Count;
                KAstarNode nextNode;

                for (int i = 0; i < nCount; i++)
                {
                    nextNode = mNeighBourNode[i];

                    if (hitTestSet.Contains(nextNode))
                    {
                        continue;
                    }
                    hitTestSet.Add(nextNode);

                    nextNode.mHitData.CalRect(mRect);
                    // A non-overlapping cell is marked visited but not enqueued. The fill
                    // therefore never crosses a ring of uncovered cells.
                    if (mRect.Hit(rect))
                    {
                        if (isDynamic)
                        {
                            mDynamicBlocks.Add(nextNode);
                        }
                        nextNode.mHitData.AddOrSub(isAdd, rect.Tag, isDynamic);
                        hitTestQueue.Enqueue(nextNode);
                    }
                }
            }
        }

        /// <summary>
        /// Circle version of the same fill. The start cell is tested with MyPhys.AABB_Hit_Circle on
        /// its Min and Max x and z, while every later cell is tested with CalRect and
        /// KRectInfo.Hit.
        /// </summary>
        void HitTest(KCircleInfo circle, IntXY xy, bool isAdd, bool isDynamic)
        {
            if (xy.x < 0 || xy.x >= mapInfo.nCols ||
               xy.y < 0 || xy.y >= mapInfo.nRows)
            {
                return;
            }
            KAstarNode startNode = gridInfo[xy];
            if (startNode == null)
            {
                return;
            }
            hitTestSet.ClearUsedItems();
            hitTestQueue.Clear();
            hitTestQueue.Enqueue(startNode);

            if (!hitTestSet.Contains(startNode))
            {
                hitTestSet.Add(startNode);
            }

            Vec3 min = startNode.mHitData.Min;
            Vec3 max = startNode.mHitData.Max;
            if (MyPhys.AABB_Hit_Circle(min.x, max.x, min.z, max.z, circle.center.x, circle.center.z, circle.radius))
            {
                if (isDynamic)
                    mDynamicBlocks.Add(startNode);

                startNode.mHitData.AddOrSub(isAdd, circle.Tag, isDynamic);
            }
            while (hitTestQueue.Count > 0)
            {
                KAstarNode curNode = hitTestQueue.Dequeue();
                List<KAstarNode> mNeighBourNode = curNode.neighbourNodeList;

                int nCount = mNeighBourNode.Count;

                for (int i = 0; i < nCount; i++)
                {
                    KAstarNode nextNode = mNeighBourNode[i];

                    if (hitTestSet.Contains(nextNode))
                    {
                        continue;
                    }
                    hitTestSet.Add(nextNode);

                    nextNode.mHitData.CalRect(mRect);
                    if (mRect.Hit(circle))
                    {
                        if (isDynamic)
                            mDynamicBlocks.Add(nextNode);
                        nextNode.mHitData.AddOrSub(isAdd, circle.Tag, isDynamic);
                        hitTestQueue.Enqueue(nextNode);
                    }
                }
            }
        }

        public void Dispose()
        {
        }

        /// <summary>
        /// Tests a corridor rather than a single line. The segment is shifted to each side by the
        /// forward vector rotated to the line's angle plus 90, and both shifted segments must pass
        /// the fixed-point overload.
        /// </summary>
        bool CanLine2(int xStart, int yStart, int xEnd, int yEnd, uint mask)
        {
            LFixed xs = Fix.ToFix(xStart);
            LFixed ys = Fix.ToFix(yStart);
            LFixed xe = Fix.ToFix(xEnd);
            LFixed ye = Fix.ToFix(yEnd);

            int ang = Tr.Angle(xe - xs, ye - ys);
            Rot rot = new Rot(Tr.FixAngle(ang + 90));

            Vec3 dir = rot * Vec3.forward;

            if (!CanLine2(xs + dir.x, ys + dir.z, xe + dir.x, ye + dir.z, mask))
            {
                return false;
            }

            if (!CanLine2(xs - dir.x, ys - dir.z, xe - dir.x, ye - dir.z, mask))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Walks the longer axis one integer at a time and derives the other coordinate from the
        /// slope k. In the first branch adx &gt; ady guarantees dx is non-zero. Worked example:
        /// from (0.5, 0.5) to (4.5, 2.5), k is 0.5 and i runs from 1 to 4. For i = 1, py =
        /// floor(0.5 × 0.5 + 0.5) = 0, so cells (0,0) and (2,0) are checked.
        /// </summary>
        bool CanLine2(LFixed xStart, LFixed yStart, LFixed xEnd, LFixed yEnd, uint mask)
        {
            LFixed dx = xEnd - xStart;
            LFixed dy = yEnd - yStart;
            LFixed adx = dx < LFixed.zero ? -dx : dx;
            LFixed ady = dy < LFixed.zero ? -dy : dy;

            int start;
            int end;
            LFixed k;

            if (adx > ady)
            {
                k = dy / dx;
                if (dx > LFixed.zero)
                {
                    start = xStart.ceil;
                    end = xEnd.floor;
                }
                else
                {
                    start = xEnd.ceil;
                    end = xStart.floor;
                }
                for (int i = start; i <= end; i++)
                {
                    int py = ((Fix.ToFix(i) - xStart) * k + yStart).floor;
                    // For each sample, the cells one step before and one step after along the
                    // longer axis must be inside the map and walkable with the mask. Any failure
                    // rejects the whole line.
                    if (mapInfo.IsOutOfRange(i - 1, py) || mapInfo.IsOutOfRange(i + 1, py)
                        || !mapInfo[i - 1, py].CanWalk(mask) || !mapInfo[i + 1, py].CanWalk(mask))
                    {
                        return false;
                    }
                }
            }
            else
            {
                k = dx / dy;
                if (dy > LFixed.zero)
                {
                    start = yStart.ceil;
                    end = yEnd.floor;
                }
                else
                {
                    start = yEnd.ceil;
                    end = yStart.floor;
                }
                for (int i = start; i <= end; i++)
                {
                    int px = ((Fix.ToFix(i) - yStart) * k + xStart).floor;
                    if (mapInfo.IsOutOfRange(px, i - 1) || mapInfo.IsOutOfRange(px, i + 1)
                        || !mapInfo[px, i - 1].CanWalk(mask) || !mapInfo[px, i + 1].CanWalk(mask))
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Returns true when no search should run, and the callers then return null. That happens
        /// when start and end share a cell, the end is outside the grid, either end has no node, or
        /// the mask does not allow the end cell. The start cell's walkability is not checked here.
        /// </summary>
        bool CheckIsNeedFindPath(IntXY startCoord, IntXY endCoord, uint mask)
        {
            if (startCoord.Equals(endCoord))
            {
                return true;
            }

            if (endCoord.x < 0 || endCoord.x >= mapInfo.nCols ||
                endCoord.y < 0 || endCoord.y >= mapInfo.nRows)
            {
                return true;
            }

            if (gridInfo[startCoord] == null || gridInfo[endCoord] == null)
            {
                return true;
            }
            if (!gridInfo[endCoord].CanWalk(mask))
            {
                return true;
            }
            return false;
        }

        #region Astart 还原算法
        /// <summary>
        /// Converts both world points to cells with the same truncating division as ChangeHit. Both
        /// endpoints are then moved to walkable cells, so a target inside an obstacle leads to the
        /// nearest walkable cell found by the breadth-first adjustment instead of no path.
        /// </summary>
        public void Find(Vec3 startPoint, Vec3 endPoint, List<Vec3> L, uint mask)
        {
            L.Clear();
            LFixed x = startPoint.x - mapInfo.minPoint.x;
            LFixed z = startPoint.z - mapInfo.minPoint.z;

            IntXY startCoord = new IntXY(
                (int)(x / MapInfo.BOX_SIZE),
                (int)(z / MapInfo.BOX_SIZE));

            x = endPoint.x - mapInfo.minPoint.x;
            z = endPoint.z - mapInfo.minPoint.z;

            IntXY endCoord = new IntXY(
                (int)(x / MapInfo.BOX_SIZE),
                (int)(z / MapInfo.BOX_SIZE)
                );

            // AdjustToWalkablePoint takes its argument by ref but only reads it, so the
            // coordinates change only through these assignments.
            startCoord = AdjustToWalkablePoint(ref startCoord, mask);
            endCoord = AdjustToWalkablePoint(ref endCoord, mask);

            // The list runs from the end cell back to the start cell and is the shared
            // mSwapCached. It is therefore copied into L straight away, before any other search
            // can overwrite it.
            List<IntXY> I = JpsFind(startCoord, endCoord, mask);

            //空表示为 未找到路径 或者 起点终点相同
            if (I != null)
            {
                // Index Count-1 is the start cell and is skipped. Walking down to index 0 gives
                // waypoints in travel order, ending at the end cell's centre. For example, the
                // list [end, J, start] gives L = [centre of J, centre of end].
                for (int i = I.Count - 2; i >= 0; i--)
                {
                    IntXY xy = I[i];
                    L.Add(mapInfo[xy.x, xy.y].Center);
                }
            }
            else
            {
                // With no route, or with start and end in one cell, L holds only the start point.
                // A KPathData following it moves past that point on its first Step and reports it
                // is finished on the next.
                L.Add(startPoint);
            }
        }

        /// <summary>
        /// Returns a pooled KPathData with its list filled. The caller owns it and gives it back
        /// through KPathData.Release.
        /// </summary>
        public KPathData Find(Vec3 startPoint, Vec3 endPoint, uint mask = uint.MaxValue)
        {
            KPathData L = KernalCache.Instance.PoolManager.KPathData_Pool.Get();
            Find(startPoint, endPoint, L.pathData, mask);
            return L;
        }

        /// <summary>
        /// 有些寻路点由于地图配置原因，可能取在一个不可行走的地方。这个方法的目的是获取周围的一圈可行走位置，作为路径的起点和终点
        /// </summary>
        IntXY AdjustToWalkablePoint(ref IntXY origin, uint mask)
        {
            IntXY startPoint = origin;
            int nCol = mapInfo.nCols;
            // Clamping first means a point outside the map starts its search from the nearest edge
            // cell.
            startPoint = gridInfo.ClampPositionInMap(startPoint);
            var start = gridInfo[startPoint];
            // Searches breadth-first over the four side neighbours, so the first walkable cell
            // dequeued is among the fewest side steps away. Neighbours are clamped into the map.
            // At an edge the clamped neighbour is the current cell, which is already in the set,
            // so it is skipped.
            if (start == null || !start.CanWalk(mask))
            {
                adjustWalkableSet.ClearUsedItems();
                adjustWalkableQueue.Clear();
                adjustWalkableQueue.Enqueue(new PathCoordSetItem(startPoint.x, startPoint.y, nCol));
                adjustWalkableSet.Add(new PathCoordSetItem(startPoint.x, startPoint.y, nCol));

                while (adjustWalkableQueue.Count > 0)
                {
                    var item = adjustWalkableQueue.Dequeue();
                    var point = new IntXY(item.coordX, item.coordY);

                    var node = gridInfo[point];
                    if (node != null && node.CanWalk(mask))
                    {
                        // Returns the node's own coordinates, which are used as the new endpoint.
                        return node.c_r;
                    }

                    IntXY tempPoint = new IntXY(point.x, point.y + 1);
                    tempPoint = gridInfo.ClampPositionInMap(tempPoint);
                    var pointItem = new PathCoordSetItem(tempPoint.x, tempPoint.y, nCol);
                    if (!adjustWalkableSet.Contains(pointItem))
                    {
                        adjustWalkableSet.Add(pointItem);
                        adjustWalkableQueue.Enqueue(pointItem);
                    }

                    tempPoint = new IntXY(point.x, point.y - 1);
                    tempPoint = gridInfo.ClampPositionInMap(tempPoint);
                    pointItem = new PathCoordSetItem(tempPoint.x, tempPoint.y, nCol);
                    if (!adjustWalkableSet.Contains(pointItem))
                    {
                        adjustWalkableSet.Add(pointItem);
                        adjustWalkableQueue.Enqueue(pointItem);
                    }

                    tempPoint = new IntXY(point.x + 1, point.y);
                    tempPoint = gridInfo.ClampPositionInMap(tempPoint);
                    pointItem = new PathCoordSetItem(tempPoint.x, tempPoint.y, nCol);
                    if (!adjustWalkableSet.Contains(pointItem))
                    {
                        adjustWalkableSet.Add(pointItem);
                        adjustWalkableQueue.Enqueue(pointItem);
                    }

                    tempPoint = new IntXY(point.x - 1, point.y);
                    tempPoint = gridInfo.ClampPositionInMap(tempPoint);
                    pointItem = new PathCoordSetItem(tempPoint.x, tempPoint.y, nCol);
                    if (!adjustWalkableSet.Contains(pointItem))
                    {
                        adjustWalkableSet.Add(pointItem);
                        adjustWalkableQueue.Enqueue(pointItem);
                    }
                }
            }

            // Reached when the clamped cell is already usable, or when no cell in the map passes
            // the mask. In the second case the blocked cell is still returned, and
            // CheckIsNeedFindPath rejects it if it is the end.
            return startPoint;
        }
        #endregion



        /// <summary>
        /// Draws the index from the shared KernalCache random source, so each call advances the
        /// same sequence as other users of that source.
        /// </summary>
        public Vec3 FindRandomPoint()
        {
            int maxCount = mapInfo.mClearList.Count - 1;
            int rand = KernalCache.Instance.Random.Range(0, maxCount);
            return mapInfo.mClearList[rand].Center;
        }

        /// <summary>
        /// Plain A* over each node's stored neighbourNodeList. It uses the same heap and node state
        /// as JpsFind, and its node chain is reduced by CreatePath.
        /// </summary>
        private List<IntXY> Find(IntXY startCoord, IntXY endCoord, uint mask)
        {
            if (CheckIsNeedFindPath(startCoord, endCoord, mask))
            {
                return null;
            }
            openSet.Clear();

            // The loop reads isClose, isInOpenSet, gScore and parent as values belonging to this
            // search, so Reset is called before the start node is added.
            gridInfo.Reset();

            KAstarNode endNode = gridInfo[endCoord];
            KAstarNode startNode = gridInfo[startCoord];

            openSet.Add((startNode));
            startNode.isInOpenSet = true;
            while (openSet.Count > 0)
            {
                KAstarNode currentNode = openSet.RemoveFirst();
                currentNode.isInOpenSet = false;

                if (currentNode.Equals(endNode))
                {
                    return CreatePath(endNode);
                }

                currentNode.isClose = true;
                List<KAstarNode> neighbourNodes = currentNode.neighbourNodeList;
                int nCount = neighbourNodes.Count;
                for (int i = 0; i < nCount; i++)
                {
                    KAstarNode neighbourNode = neighbourNodes[i];
                    if (!neighbourNode.CanWalk(mask) || neighbourNode.isClose)
                    {
                        continue;
                    }
                    //两个节点之间的移动消耗
                    LFixed moveConsumption = currentNode.gScore + GetDistance(currentNode, neighbourNode);
                    // A neighbour that is not in the open set is always taken. One already in the
                    // set is updated only on a strictly cheaper route, and UpdateItem then
                    // re-sorts it in the heap.
                    if (moveConsumption < neighbourNode.gScore || !neighbourNode.isInOpenSet)
                    {
                        neighbourNode.parent = currentNode;
                        neighbourNode.gScore = moveConsumption;
                        // hScore uses the same 10-and-14 cost as gScore, converted to fixed point.
                        neighbourNode.hScore = Fix.ToFix(GetDistance(neighbourNode, endNode));
                        if (!neighbourNode.isInOpenSet)
                        {
                            openSet.Add(neighbourNode);
                            neighbourNode.isInOpenSet = true;
                        }
                        else
                        {
                            openSet.UpdateItem(neighbourNode);
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Jump point search. The loop matches Find, but each expanded node only tries the pruned
        /// directions from JpsGetNeibourNodes and jumps along each one to the next jump point. A
        /// node's parent can therefore be many cells away, and gScore adds GetDistance over that
        /// whole span.
        /// </summary>
        private List<IntXY> JpsFind(IntXY startCoord, IntXY endCoord, uint mask)
        {
            if (CheckIsNeedFindPath(startCoord, endCoord, mask))
            {
                return null;
            }
            openSet.Clear();

            gridInfo.Reset();

            KAstarNode endNode = gridInfo[endCoord];
            KAstarNode startNode = gridInfo[startCoord];

            openSet.Add((startNode));
            startNode.isInOpenSet = true;
            while (openSet.Count > 0)
            {
                KAstarNode currentNode = openSet.RemoveFirst();
                currentNode.isInOpenSet = false;


                if (currentNode.Equals(endNode))
                {
                    List<IntXY> re = JpsCreatePath(endNode);
                    return re;
                }
                currentNode.isClose = true;
                List<KAstarNode> neighbourNodes = JpsGetNeibourNodes(currentNode, mask);
                int nCount = neighbourNodes.Count;
                for (int i = 0; i < nCount; i++)
                {
                    KAstarNode neighbourNode = neighbourNodes[i];
                    if (!neighbourNode.CanWalk(mask) || neighbourNode.isClose)
                    {
                        continue;
                    }

                    // The neighbour only supplies the direction. The node that is scored and
                    // queued is wherever JpsJump stops, or nothing when the run hits a blocked or
                    // missing cell.
                    KAstarNode jumpNode = JpsJump(currentNode, neighbourNode, endNode, mask);
                    // Skipping closed jump points keeps a finished node's parent and score from
                    // being rewritten.
                    if (jumpNode == null || jumpNode.isClose)
                    {
                        continue;
                    }

                    //两个节点之间的移动消耗
                    LFixed moveConsumption = currentNode.gScore + GetDistance(currentNode, jumpNode);
                    if (moveConsumption < jumpNode.gScore || !jumpNode.isInOpenSet)
                    {
                        jumpNode.parent = currentNode;
                        jumpNode.gScore = moveConsumption;
                        jumpNode.hScore = Fix.ToFix(GetDistance(jumpNode, endNode));
                        if (!jumpNode.isInOpenSet)
                        {
                            openSet.Add(jumpNode);
                            jumpNode.isInOpenSet = true;
                        }
                        else
                        {
                            openSet.UpdateItem(jumpNode);
                        }
                    }
                }
            }
            return null;
        }

        // Scratch list for JpsGetNeibourNodes, so the stored neighbour graph stays intact.
        private List<KAstarNode> mJpsNeighbours = new List<KAstarNode>(8);

        //查找 后续点 
        //返回一个点序列
        List<KAstarNode> JpsGetNeibourNodes(KAstarNode node, uint mask)
        {
            // The start node has no parent, so all eight surrounding walkable cells are
            // candidates. Every other node keeps only the cells its direction of arrival allows.
            KAstarNode parent = node.parent;

            //第一步，计算移动方向
            mJpsNeighbours.Clear();

            //无父节点
            if (parent == null)
            {
                for (int dx = -1; dx <= 1; dx++)
                {
                    for (int dy = -1; dy <= 1; dy++)
                    {
                        if (dx == 0 && dy == 0)
                        {
                            continue;
                        }

                        int tempX = dx + node.c_r.x;
                        int tempY = dy + node.c_r.y;

                        KAstarNode neibourNode = gridInfo[tempX, tempY];
                        if (neibourNode != null && neibourNode.CanWalk(mask))
                        {
                            mJpsNeighbours.Add(neibourNode);
                        }
                    }
                }

                return mJpsNeighbours;
            }

            //链接上上一个节点，计算上上个父节点到当前节点的方向
            int x = node.c_r.x;
            int y = node.c_r.y;
            // Reduces the offset from the parent to its sign. An offset of -3 gives -3 / 3 = -1,
            // and 0 gives 0 / 1 = 0, so a long jump still yields a unit direction.
            int dirx = (int)(Fix.ToFix(x - parent.c_r.x) / MathX.Max(Fix.ToFix(MathX.Abs(x - parent.c_r.x)), Fix.ToFix(1)));
            int diry = (int)(Fix.ToFix(y - parent.c_r.y) / MathX.Max(Fix.ToFix(MathX.Abs(y - parent.c_r.y)), Fix.ToFix(1)));


            #region 第二步，分直线移动和斜线移动考虑拓展节点
            //第二步，分直线移动和斜线移动考虑拓展节点
            if (dirx != 0 && diry != 0)//斜向移动时，需要判断侧方的障碍物情况，如果存在障碍物会导致无法通行
            {
                // A diagonal move keeps the vertical, horizontal and diagonal continuations. When
                // the cell behind on either side is blocked, the diagonal just past it is added as
                // a forced neighbour.
                KAstarNode tmpNode1 = gridInfo[x, y + diry];
                if (tmpNode1 != null && tmpNode1.CanWalk(mask))
                    mJpsNeighbours.Add(tmpNode1);

                KAstarNode tmpNode2 = gridInfo[x + dirx, y];
                if (tmpNode2 != null && tmpNode2.CanWalk(mask))
                    mJpsNeighbours.Add(tmpNode2);

                KAstarNode tmpNode3 = gridInfo[x + dirx, y + diry];
                if (tmpNode3 != null && tmpNode3.CanWalk(mask))
                    mJpsNeighbours.Add(tmpNode3);

                KAstarNode tmpNode4 = gridInfo[x - dirx, y];
                KAstarNode tmpNode5 = gridInfo[x - dirx, y + diry];
                if (tmpNode4 == null || !tmpNode4.CanWalk(mask))
                {
                    if (tmpNode5 != null && tmpNode5.CanWalk(mask))
                    {
                        mJpsNeighbours.Add(tmpNode5);
                    }
                }

                KAstarNode dtmpNode4 = gridInfo[x, y - diry];
                KAstarNode dtmpNode5 = gridInfo[x + dirx, y - diry];
                if (dtmpNode4 == null || !dtmpNode4.CanWalk(mask))
                {
                    if (dtmpNode5 != null && dtmpNode5.CanWalk(mask))
                    {
                        mJpsNeighbours.Add(dtmpNode5);
                    }
                }
            }
            else//直线行走
            {
                // A straight move keeps the cell ahead, plus the diagonal ahead on any side whose
                // adjacent cell is blocked. For example, moving up (diry = 1) with (x+1, y)
                // blocked adds (x+1, y+1).
                if (diry != 0)
                {
                    KAstarNode tmpNode1 = gridInfo[x, y + diry];
                    if (tmpNode1 != null && tmpNode1.CanWalk(mask))
                        mJpsNeighbours.Add(tmpNode1);

                    KAstarNode tmpNode2 = gridInfo[x + 1, y];
                    KAstarNode tmpNode3 = gridInfo[x + 1, y + diry];
                    if (tmpNode2 == null || !tmpNode2.CanWalk(mask))
                    {
                        if (tmpNode3 != null && tmpNode3.CanWalk(mask))
                        {
                            mJpsNeighbours.Add(tmpNode3);
                        }
                    }

                    KAstarNode tmpNode4 = gridInfo[x - 1, y];
                    KAstarNode tmpNode5 = gridInfo[x - 1, y + diry];
                    if (tmpNode4 == null || !tmpNode4.CanWalk(mask))
                    {
                        if (tmpNode5 != null && tmpNode5.CanWalk(mask))
                        {
                            mJpsNeighbours.Add(tmpNode5);
                        }
                    }
                }
                else
                {
                    KAstarNode tmpNode1 = gridInfo[x + dirx, y];
                    if (tmpNode1 != null && tmpNode1.CanWalk(mask))
                        mJpsNeighbours.Add(tmpNode1);

                    KAstarNode tmpNode2 = gridInfo[x, y + 1];
                    KAstarNode tmpNode3 = gridInfo[x + dirx, y + 1];
                    if (tmpNode2 == null || !tmpNode2.CanWalk(mask))
                    {
                        if (tmpNode3 != null && tmpNode3.CanWalk(mask))
                        {
                            mJpsNeighbours.Add(tmpNode3);
                        }
                    }

                    KAstarNode tmpNode4 = gridInfo[x, y - 1];
                    KAstarNode tmpNode5 = gridInfo[x + dirx, y - 1];
                    if (tmpNode4 == null || !tmpNode4.CanWalk(mask))
                    {
                        if (tmpNode5 != null && tmpNode5.CanWalk(mask))
                        {
                            mJpsNeighbours.Add(tmpNode5);
                        }
                    }
                }
            }
            #endregion

            return mJpsNeighbours;
        }//跳点 节点 预计方向的查找
        /// <summary>
        /// Walks from currentNode through neighbourNode in one fixed direction. It returns the
        /// first cell that is the end node or has a forced neighbour, and returns null when the run
        /// meets a missing or blocked cell.
        /// </summary>
        KAstarNode JpsJump(KAstarNode currentNode, KAstarNode neighbourNode, KAstarNode endNode, uint mask)
        {
            while (true)
            {
                //检查出界和可行走信息
                if (neighbourNode == null || !neighbourNode.CanWalk(mask))
                {
                    return null;
                }

                if (neighbourNode == endNode)
                {
                    return neighbourNode;
                }

                //计算当前节点移动到邻居节点的方向
                int dirX = neighbourNode.c_r.x - currentNode.c_r.x;
                int dirY = neighbourNode.c_r.y - currentNode.c_r.y;

                int x = neighbourNode.c_r.x;
                int y = neighbourNode.c_r.y;

                if (dirX != 0 && dirY != 0)//斜向移动
                {
                    KAstarNode side1 = gridInfo[x - dirX, y];
                    KAstarNode forced1 = gridInfo[x - dirX, y + dirY];
                    if (side1 == null || !side1.CanWalk(mask))
                    {
                        if (forced1 != null && forced1.CanWalk(mask)) return neighbourNode;
                    }

                    KAstarNode side2 = gridInfo[x, y - dirY];
                    KAstarNode forced2 = gridInfo[x + dirX, y - dirY];
                    if (side2 == null || !side2.CanWalk(mask))
                    {
                        if (forced2 != null && forced2.CanWalk(mask)) return neighbourNode;
                    }

                    // A diagonal cell is also a jump point when a horizontal or vertical run from
                    // it finds one. These recursive runs only probe, and the node they find is
                    // discarded.
                    if (JpsJump(neighbourNode, gridInfo[x + dirX, y], endNode, mask) != null
                       || JpsJump(neighbourNode, gridInfo[x, y + dirY], endNode, mask) != null)
                    {
                        return neighbourNode;
                    }
                }
                else
                {
                    if (dirX != 0)
                    {
                        KAstarNode side1 = gridInfo[x, y + 1];
                        KAstarNode forced1 = gridInfo[x + dirX, y + 1];
                        if (side1 == null || !side1.CanWalk(mask))
                        {
                            if (forced1 != null && forced1.CanWalk(mask)) return neighbourNode;
                        }

                        KAstarNode side2 = gridInfo[x, y - 1];
                        KAstarNode forced2 = gridInfo[x + dirX, y - 1];
                        if (side2 == null || !side2.CanWalk(mask))
                        {
                            if (forced2 != null && forced2.CanWalk(mask)) return neighbourNode;
                        }
                    }
                    else
                    {
                        KAstarNode side1 = gridInfo[x + 1, y];
                        KAstarNode forced1 = gridInfo[x + 1, y + dirY];
                        if (side1 == null || !side1.CanWalk(mask))
                        {
                            if (forced1 != null && forced1.CanWalk(mask)) return neighbourNode;
                        }

                        KAstarNode side2 = gridInfo[x - 1, y];
                        KAstarNode forced2 = gridInfo[x - 1, y + dirY];
                        if (side2 == null || !side2.CanWalk(mask))
                        {
                            if (forced2 != null && forced2.CanWalk(mask)) return neighbourNode;
                        }
                    }
                }

                currentNode = neighbourNode;
                // Steps on in the same direction. A null cell here ends the walk at the top of the
                // loop.
                neighbourNode = gridInfo[x + dirX, y + dirY];
            }
        }
        /// <summary>
        /// Buffer for CreatePath's raw parent chain, reused on every call.
        /// </summary>
        List<IntXY> mCachePath = new List<IntXY>();
        ///<summary>
        ///创建从结束节点到始节点的路径，合并同向的点
        ///</summary>
        List<IntXY> CreatePath(KAstarNode endNode)
        {
            var path = mCachePath;
            path.Clear();
            for (; endNode != null; endNode = endNode.parent)
            {
                path.Add(endNode.c_r);
            }

            // The result is the shared mSwapCached, which JpsCreatePath also uses, so a returned
            // path is valid only until the next search.
            List<IntXY> wayPath = mSwapCached;
            wayPath.Clear();
            // The first two nodes and the last one are always kept. A middle node is dropped when
            // the step into it from the previous node matches the step before that one. Directions
            // are compared between neighbouring raw nodes, not against the last node kept.
            if (path.Count > 3)
            {
                for (int i = 0; i < path.Count; i++)
                {
                    if (i == 0 || i == 1 || i == path.Count - 1)
                    {
                        wayPath.Add(path[i]);
                        continue;
                    }

                    IntXY P1 = path[i];
                    IntXY P2 = path[i - 1];
                    IntXY P3 = path[i - 2];

                    Vec3 D1 = new Vec3(P1.x - P2.x, 0, P1.y - P2.y).normalizedWithoutY;
                    Vec3 D2 = new Vec3(P2.x - P3.x, 0, P2.y - P3.y).normalizedWithoutY;

                    if (D1.x == D2.x && D1.z == D2.z)
                    {
                        continue;
                    }
                    wayPath.Add(P1);
                }
            }
            else if (path.Count == 3)
            {
                wayPath.Add(path[0]);
                wayPath.Add(path[1]);
                wayPath.Add(path[2]);
            }
            else if (path.Count == 2)
            {
                wayPath.Add(path[0]);
                wayPath.Add(path[1]);
            }

            // A chain of one node or none leaves wayPath empty.
            return wayPath;
        }
        /// <summary>
        /// Returns every jump point from end to start without merging. Neighbouring entries can be
        /// many cells apart along a straight or diagonal line.
        /// </summary>
        List<IntXY> JpsCreatePath(KAstarNode endNode)
        {
            List<IntXY> wayPath = mSwapCached;
            wayPath.Clear();
            for (; endNode != null; endNode = endNode.parent)
            {
                wayPath.Add(endNode.c_r);
            }

            return wayPath;
        }
        ///<summary>
        ///获取两点之间的移动消耗
        ///</summary>
        int GetDistance(KAstarNode startNode, KAstarNode endNode)
        {
            int absX = MathX.Abs(startNode.c_r.x - endNode.c_r.x);
            int absY = MathX.Abs(startNode.c_r.y - endNode.c_r.y);
            // Diagonal steps cost 14 and straight steps 10, with the shorter axis covered
            // diagonally first. For example, an offset of (3, 1) gives 14 × 1 + 10 × 2 = 34.
            if (absX > absY)
            {
                return 14 * absY + 10 * (absX - absY);
            }
            else
            {
                return 14 * absX + 10 * (absY - absX);
            }
        }
    }
}
