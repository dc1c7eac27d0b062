/*
 * Detects overlaps between moving "hunter" entities and "prey" entities on a fixed 2D grid over
 * the X/Z plane, whose bounds and size come from KPhys.Current. Each Tick first returns last
 * frame's cells to a pool, then records every prey in the cell it stands in and in nearby cells
 * its radius can reach. Each hunter's movement since the last Tick is then sampled in steps of
 * LFixed._03. From each sample a breadth-first search gathers the cells that overlap the hunter's
 * radius, and both callbacks fire for every prey of an interesting tag within touching distance.
 * Preys and hunters are registered by editing the lists returned from GetPreys and GetHunters.
 */
using System;
using UnityEngine;
using System.Collections.Generic;


namespace DRALEBEX
{
    public class KGrid
    {
        /// <summary>
        /// Turns a list of interesting tags into a lookup table indexed by tag, so a hunter checks
        /// a prey with one array read; for example interest {2, 5} gives a bool[6] with only
        /// indexes 2 and 5 set. An empty array throws at interest[0].
        /// </summary>
        public class TriggerInfo
        {
            public int mTag;
            public bool[] mInterestList;

            public TriggerInfo(int tag, int[] interest)
            {
                mTag = tag;

                int max = interest[0];
                for(int i = 1, im = interest.Length; i < im; ++i)
                {
                    if(interest[i] > max)
                    {
                        max = interest[i];
                    }
                }

                mInterestList = new bool[max + 1];
                for (int i = 0, im = interest.Length; i < im;++i)
                {
                    mInterestList[interest[i]] = true;
                }
            }
        }

        /// <summary>
        /// Entry registered with the grid: Tag indexes both the trigger table and each hunter's
        /// interest list, Radius widens the cells it is filed under, and Callback receives the
        /// other party plus the hunter's sample position when a hit occurs.
        /// </summary>
        public class AbstractPrey : IResetable
        {
            protected const int INVALID = -1;
            public int Tag;
            public KernalEntity Target;
            public Action<AbstractPrey, Vec3> Callback;
            public LFixed Radius;
            public object Context;

            public AbstractPrey()
            {
                Tag = INVALID;
            }

            public void SetTag(int val)
            {
                Tag = val;
            }

            public void Init(KernalEntity target, LFixed radius, Action<AbstractPrey, Vec3> callback)
            {
                Target = target;
                Callback = callback;
                Radius = radius;
            }

            public virtual void Reset()
            {
                Target = null;
                Callback = null;
                Radius = LFixed.zero;
                Context = null;
                Tag = INVALID;
            }
        }

        /// <summary>
        /// Hunter form of the entry: OldPos holds where the target stood at the previous Tick, so
        /// the next Tick can sweep the path between the two positions.
        /// </summary>
        public sealed class AbstractHunter : AbstractPrey
        {
            public int Frame;
            public Vec3 OldPos;

            public AbstractHunter()
            { }

            /// <summary>
            /// Hides rather than overrides the base Init, so it only runs when called through an
            /// AbstractHunter reference; it seeds OldPos so the first Tick sweeps from the current
            /// position.
            /// </summary>
            public new void Init(KernalEntity target, LFixed radius, Action<AbstractPrey, Vec3> callback)
            {
                base.Init(target, radius, callback);
                OldPos = target.Transform.position;
            }

            public void SetOldPos(ref Vec3 pos)
            {
                OldPos = pos;
            }

            public void SetFrame(int val)
            {
                Frame = val;
            }

            /// <summary>
            /// Clears the hunter field, then lets the base clear the shared fields and set Tag back
            /// to INVALID.
            /// </summary>
            public override void Reset()
            {
                Frame = 0;
                base.Reset();
            }
        }

        /// <summary>
        /// A grid slot holding the preys filed under it for the current frame; Index is its
        /// position in mCells, or -1 while it sits in the pool.
        /// </summary>
        public class Cell : IResetable
        {
            public int Index;
            public List<AbstractPrey> mPreys = new List<AbstractPrey>();
                        
            public Cell()
            {
                Index = -1;
            }

            public void SetIndex(int val)
            {
                Index = val;
            }

            public void Reset()
            {
                Index = -1;
                mPreys.Clear();
            }
        }

        /// <summary>
        /// Stack-like pool of cells: Get takes the most recently returned cell and only allocates a
        /// new one once the pool is empty, so cells are reused from frame to frame.
        /// </summary>
        public class Allocator
        {
            public List<Cell> mImpl = new List<Cell>();

            public Allocator(int capacity = 64)
            {
                for(int i = 0, im = capacity; i < im; ++i)
                {
                    mImpl.Add(new Cell());
                }
            }

            public Cell Get()
            {
                int count = mImpl.Count;
                if (count > 0)
                {
                    Cell cell = mImpl[count - 1];
                    mImpl.RemoveAt(count - 1);
                    return cell;
                }
                else
               {
                    return new Cell();
                }
            }

            public void Put(Cell cell)
            {
                mImpl.Add(cell);
            }
        }

        /// <summary>
        /// Indexed directly by tag; tags that no trigger uses leave null entries.
        /// </summary>
        private TriggerInfo[] mTriggers;
        public int mRows;
        public int mCols;
        public LFixed mMinX;
        public LFixed mMinZ;
        public LFixed mMaxX;
        public LFixed mMaxZ;
        /// <summary>
        /// Sparse: an entry is non-null only while some prey was filed in that cell during the
        /// current frame.
        /// </summary>
        private Cell[] mCells;
        
        /// <summary>
        /// Needs KPhys.Current to be set and at least one trigger; a null allocator is replaced by
        /// a default pool of 64 cells.
        /// </summary>
        public KGrid(TriggerInfo[] triggers, Allocator allocator)
        {
            if(allocator == null)
            {
                allocator = new Allocator();
            }
            mAllocator = allocator;

            KPhys phys = KPhys.Current;
            mMinX = phys.Min.x;
            mMinZ = phys.Min.z;
            mMaxX = phys.Max.x;
            mMaxZ = phys.Max.z;
            mRows = phys.mRows;
            mCols = phys.mCols;
            // Cells are flattened row-major, index = row * mCols + col, so the queue and the
            // visited set need one slot per cell.
            int size = phys.mRows * phys.mCols;
            mCells = new Cell[size];
            mQueue = new int[size];
            mCur = -1;
            mEnd = -1;
            mSet = new XSet(size);

            // Finds the largest tag so the table can be sized to hold every tag as a direct index.
            int max = triggers[0].mTag;
            for (int i = 1, im = triggers.Length; i < im; ++i)
            {
                TriggerInfo ti = triggers[i];
                if(ti.mTag > max)
                {
                    max = ti.mTag;
                }
            }

            mTriggers = new TriggerInfo[max + 1];
            for (int i = 0, im = triggers.Length; i < im; ++i)
            {
                TriggerInfo ti = triggers[i];
                mTriggers[ti.mTag] = ti;
            }

            // Offsets from a flattened index to its eight neighbours; with mCols = 10 they are
            // -11, -10, -9, -1, 1, 9, 10, 11.
            mSurrounds[0] = -mCols - 1;
            mSurrounds[1] = -mCols;
            mSurrounds[2] = -mCols + 1;
            mSurrounds[3] = -1;
            mSurrounds[4] = 1;
            mSurrounds[5] = mCols - 1;
            mSurrounds[6] = mCols;
            mSurrounds[7] = mCols + 1;
        }

        /// <summary>
        /// Returns the live list rather than a copy, so callers register and remove preys by
        /// editing it.
        /// </summary>
        public List<AbstractPrey> GetPreys()
        {
            return mVecPreys;
        }

        public List<AbstractHunter> GetHunters()
        {
            return mVecHunters;
        }

        private List<AbstractPrey> mVecPreys = new List<AbstractPrey>();
        private List<AbstractHunter> mVecHunters = new List<AbstractHunter>();
        private List<Cell> mUsedCells = new List<Cell>();
        private HashSet<AbstractPrey> mPreysSet = new HashSet<AbstractPrey>();
        private int mCurFrame = -1;

        /// <summary>
        /// Runs at most once per frame: a second call with the same or an earlier
        /// FrameInfo.CurFrame returns at once.
        /// </summary>
        public void Tick()
        {
            int curFrame = FrameInfo.CurFrame;
            if (curFrame > mCurFrame)
            {
                mCurFrame = curFrame;
            }
            else
            {
                return;
            }

            // Cell.Index is read to clear the mCells slot before Reset sets it back to -1, so
            // these steps cannot be reordered.
            for(int i = 0, im = mUsedCells.Count; i < im; ++i)
            {
                Cell cell = mUsedCells[i];
                mAllocator.Put(cell);
                mCells[cell.Index] = null;
                cell.Reset();
            }
            mUsedCells.Clear();
            mSet.ClearUsedItems();

            int size = mRows * mCols;
            LFixed intval = PhysConfig.CELL_SIZE;
            
            //处理所有猎物,记录到Grid中
            for (int i = 0, im = mVecPreys.Count; i < im; ++i)
            {
                AbstractPrey prey = mVecPreys[i];
                LFixed radius = prey.Radius;
                Vec3 preyPos = prey.Target.Transform.position;

                // Truncating division gives the cell; with mMinX = 0 and a cell size of 5, x = 12
                // gives col 2.
                int row = (int)((preyPos.z - mMinZ) / intval);
                int col = (int)((preyPos.x - mMinX) / intval);
                int idx = row * mCols + col;
                Cell cell = mCells[idx];
                if(cell == null)
                {
                    cell = mAllocator.Get();
                    mCells[idx] = cell;
                    cell.SetIndex(idx);
                    mUsedCells.Add(cell);
                }
                cell.mPreys.Add(prey);

                // Track how far the straight walks reach; the diagonal loops below only fill the
                // rectangle these bounds describe.
                int left = col, right = col, top = row, bottom = row;
                
                //上
                for (int r = row - 1; r >= 0; --r)
                {
                    LFixed minZ = intval * r - radius + mMinZ;
                    if(minZ > preyPos.z)
                    {
                        break;
                    }
                    idx = r * mCols + col;
                    bottom = r;
                    AddPreyToCell(prey, idx);
                }
                //下
                for (int r = row + 1; r < mRows; ++r)
                {
                    LFixed maxZ = intval * (r + 1) + radius + mMinZ;
                    if (maxZ < preyPos.z)
                    {
                        break;
                    }
                    idx = r * mCols + col;
                    top = r;
                    AddPreyToCell(prey, idx);
                }
                //左
                for (int c = col - 1; c >= 0; --c)
                {
                    LFixed minX = intval * c - radius + mMinX;
                    if (minX > preyPos.x)
                    {
                        break;
                    }
                    idx = row * mCols + c;
                    left = c;
                    AddPreyToCell(prey, idx);
                }
                //右
                for (int c = col + 1; c < mCols; ++c)
                {
                    LFixed maxX = intval * (c + 1) + radius + mMinX;
                    if (maxX < preyPos.x)
                    {
                        break;
                    }
                    idx = row * mCols + c;
                    right = c;
                    AddPreyToCell(prey, idx);
                }
                //左上
                for(int r = row + 1; r <= top; ++r)
                {
                    for(int c = left; c < col; ++c)
                    {
                        LFixed maxX = intval * (c + 1) + radius + mMinX;
                        if (maxX < preyPos.x)
                        {
                            continue;
                        }
                        LFixed minZ = intval * r - radius + mMinZ;
                        if (minZ > preyPos.z)
                        {
                            break;
                        }
                        idx = r * mCols + c;
                        AddPreyToCell(prey, idx);
                    }
                }
                //右上
                for (int r = row + 1; r <= top; ++r)
                {
                    for (int c = right; c > col; --c)
                    {
                        LFixed minX = intval * c - radius + mMinX;
                        if (minX > preyPos.x)
                        {
                            continue;
                        }
                        LFixed minZ = intval * r - radius + mMinZ;
                        if (minZ > preyPos.z)
                        {
                            break;
                        }
                        idx = r * mCols + c;
                        AddPreyToCell(prey, idx);
                    }
                }
                //左下
                for (int r = bottom; r < row; ++r)
                {
                    for (int c = left; c < col; ++c)
                    {
                        LFixed maxX = intval * (c + 1) + radius + mMinX;
                        if (maxX < preyPos.x)
                        {
                            continue;
                        }
                        LFixed maxZ = intval * (r + 1) + radius + mMinZ;
                        if (maxZ < preyPos.z)
                        {
                            break;
                        }
                        idx = r * mCols + c;
                        AddPreyToCell(prey, idx);
                    }
                }
                //右下
                for (int r = row - 1; r >= bottom; --r)
                {
                    for (int c = right; c > col; --c)
                    {
                        LFixed minX = intval * c - radius + mMinX;
                        if (minX > preyPos.x)
                        {
                            continue;
                        }
                        LFixed maxZ = intval * (r + 1) + radius + mMinZ;
                        if (maxZ < preyPos.z)
                        {
                            break;
                        }
                        idx = r * mCols + c;
                        AddPreyToCell(prey, idx);
                    }
                }
            }
            
            //广度优先搜索,寻找周围区域猎物,为后面判断其与猎人是否碰撞
            LFixed cellCorrect = LFixed._03;
            int[] queue = mQueue;
            for (int i = 0, im = mVecHunters.Count; i < im; ++i)
            {
                AbstractHunter hunter = mVecHunters[i];
                // The hunter's own tag selects which prey tags it reacts to.
                bool[] interestList = mTriggers[hunter.Tag].mInterestList;
                LFixed radius = hunter.Radius;
                Vec3 hunterOldPos = hunter.OldPos;
                Vec3 hunterPos = hunter.Target.Transform.position;
                Vec3 pos = hunterOldPos;
                // The new position is stored before sampling, so the next Tick sweeps from here.
                hunter.SetOldPos(ref hunterPos);

                Vec3 diff = hunterPos - hunterOldPos;
                // Zeroing Y keeps every interpolated sample at the old height; only X and Z are
                // used below.
                diff.y.L = 0;
                LFixed distance = (hunterPos - hunterOldPos).fastMagnitude;
                // Number of extra samples along the path, cellCorrect apart. For example, a distance of
                // 0.9 gives step 3 and four passes of the loop: 0.3, 0.6, 0.9 along, then the new position.
                int step = (int)(distance / cellCorrect);
                int count = 0, stepCount = step + 1;
                for (; count <= step; ++count)
                {
                    // The last pass uses the exact current position instead of an interpolated
                    // one. When the hunter has not moved, step is 0 and this branch is the only
                    // pass, so the division by distance is never reached.
                    if(count + 1 == stepCount)
                    {
                        pos = hunterPos;
                    }
                    else
                    {
                        pos = hunterOldPos + diff * (cellCorrect * (count + 1) / distance);
                    }

                    int col = (int)((pos.x - mMinX) / intval);
                    int row = (int)((pos.z - mMinZ) / intval);

                    // Both sets are cleared for each sample, so a prey can be reported again by a
                    // later sample of the same hunter's path.
                    mPreysSet.Clear();
                    mCur = mEnd = 0;
                    int targetIdx = row * mCols + col;
                    mSet.ClearUsedItems();
                    queue[mEnd++] = targetIdx;
                    mSet.Add(targetIdx);
                    // Breadth-first search from the hunter's cell: neighbours are queued only if
                    // their rectangle overlaps the square of side 2 * radius around the sample, so
                    // the search stops at the edge of that square.
                    while (mEnd - mCur > 0)
                    {
                        targetIdx = queue[mCur++];

                        for (int j = 0, jm = mSurrounds.Length; j < jm; ++j)
                        {
                            int cellIdx = targetIdx + mSurrounds[j];
                            if (cellIdx == targetIdx)
                            {
                                continue;
                            }
                            if (cellIdx < 0 || cellIdx >= size)
                            {
                                continue;
                            }
                            if (mSet.CheckAndAdd(cellIdx))
                            {
                                continue;
                            }

                            // Rebuilds row and column from the flattened index to get the cell's
                            // world rectangle for the overlap test.
                            row = cellIdx / mCols;
                            col = cellIdx % mCols;

                            LFixed cellMinX = col * intval + mMinX;
                            if (cellMinX > pos.x + radius)
                            {
                                continue;
                            }
                            LFixed cellMaxX = (col + 1) * intval + mMinX;
                            if (cellMaxX < pos.x - radius)
                            {
                                continue;
                            }
                            LFixed cellMaxZ = (row + 1) * intval + mMinZ;
                            if (cellMaxZ < pos.z - radius)
                            {
                                continue;
                            }
                            LFixed cellMinZ = row * intval + mMinZ;
                            if (cellMinZ > pos.z + radius)
                            {
                                continue;
                            }

                            queue[mEnd++] = cellIdx;
                        }
                        // The start cell is queued without the overlap test, so its preys are only
                        // examined if it passes the same test here.
                        Cell cell = mCells[targetIdx];
                        if (cell != null)
                        {
                            row = targetIdx / mCols;
                            col = targetIdx % mCols;

                            LFixed cellMinX = col * intval + mMinX;
                            if (cellMinX > pos.x + radius)
                            {
                                continue;
                            }
                            LFixed cellMaxX = (col + 1) * intval + mMinX;
                            if (cellMaxX < pos.x - radius)
                            {
                                continue;
                            }
                            LFixed cellMaxZ = (row + 1) * intval + mMinZ;
                            if (cellMaxZ < pos.z - radius)
                            {
                                continue;
                            }
                            LFixed cellMinZ = row * intval + mMinZ;
                            if (cellMinZ > pos.z + radius)
                            {
                                continue;
                            }

                            for (int j = 0, jm = cell.mPreys.Count; j < jm; ++j)
                            {
                                AbstractPrey prey = cell.mPreys[j];
                                // A prey filed in several cells is tested at most once per sample.
                                if (mPreysSet.Contains(prey))
                                {
                                    continue;
                                }
                                mPreysSet.Add(prey);

                                if (!interestList[prey.Tag])
                                {
                                    continue;
                                }

                                //检测碰撞
                                LFixed mindis = (prey.Radius + radius).pow_2;
                                Vec3 prePos = prey.Target.Transform.position;
                                LFixed dx = (pos.x - prePos.x).pow_2;
                                LFixed dz = (pos.z - prePos.z).pow_2;
                                if ((dx + dz) <= mindis)
                                {
                                    // The prey's callback receives the hunter and the hunter's
                                    // callback receives the prey, both with the sample position
                                    // where the overlap was found.
                                    prey.Callback(hunter, pos);
                                    hunter.Callback(prey, pos);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same lazy creation as in Tick: a cell is taken from the pool the first time a prey lands
        /// in it and is listed in mUsedCells so the next Tick returns it.
        /// </summary>
        private void AddPreyToCell(AbstractPrey prey, int idx)
        {
            Cell cell = mCells[idx];
            if (cell == null)
            {
                cell = mAllocator.Get();
                mCells[idx] = cell;
                cell.SetIndex(idx);
                mUsedCells.Add(cell);
            }
            cell.mPreys.Add(prey);
        }

        /// <summary>
        /// Head and tail of the search queue; both are reset to 0 for each sample.
        /// </summary>
        private int mCur;
        private int mEnd;
        private XSet mSet;
        private int[] mQueue;

        private Allocator mAllocator;
        /// <summary>
        /// Filled in the constructor once mCols is known.
        /// </summary>
        private int[] mSurrounds = new int[8];
    }
}
