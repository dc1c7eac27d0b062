/*
 * Loads, holds and writes fixed-point Bezier path samples for a map, moves pooled bullets along
 * the path they are given, builds a checksum over config files, counts request delays in buckets,
 * and builds an A* node grid from map cells. `KBezierPathData.ReadData` clears old state, reads
 * `BezierPathData_<map>.bytes` under a platform-chosen folder, and decodes a path count followed
 * by one `KBezierPointList` per path. Bullet handlers are taken from and returned to
 * `KBulletMoveHandlerMgr`, which keeps one pool per concrete type. A handler's `Read*` steps
 * depend on each other's results, so their order matters: rotation, then start position, then
 * target.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DRALEBEX
{
    /// <summary>
    /// One sampled path: its stored length plus point records that are looked up by a 0..1
    /// fraction.
    /// </summary>
    public class KBezierPointList : List<KBezierPointRecord>
    {
        /// <summary>
        /// Scale that turns a fraction into a record index in GetPointRecord.
        /// </summary>
        public LFixed L = Fix.ToFix(1000);
        public LFixed PathDistance { get; set; }

        /// <summary>
        /// Wire format is the path distance as a fixed value, then an int count, then each record;
        /// Decode reads the same order back.
        /// </summary>
        public void Encode(StreamTool st)
        {
            var o = st.Out;
            Fix.WriteFixed(o, this.PathDistance);
            o.Write(this.Count);
            for (int i = 0, imax = this.Count; i < imax; ++i)
            {
                var dt = this[i];
                dt.Write(st);
            }
        }
        /// <summary>
        /// Clears first, so decoding into a used list replaces its records rather than adding to
        /// them.
        /// </summary>
        public void Decode(StreamTool st)
        {
            this.Clear();
            var i = st.In;
            PathDistance = Fix.ReadFixed(i);
            var count = i.ReadInt32();
            for (int j = 0; j < count; j++)
            {
                KBezierPointRecord br = new KBezierPointRecord();
                br.Decode(st);
                this.Add(br);
            }
        }
        /// <summary>
        /// Fills the caller's record rather than returning a new one. With L at 1000, p of 0.25
        /// gives index 250; any index at or past Count is clamped to the last record.
        /// </summary>
        public void GetPointRecord(LFixed p, KBezierPointRecord ret)
        {
            var lp = p * L;
            int Idx = (int)(lp);
            if (Idx >= this.Count) { Idx = this.Count - 1; }
            var r = this[Idx];
            ret.X = r.X;
            ret.Z = r.Z;
            ret.A = r.A;
        }
    }

    /// <summary>
    /// Per-map set of Bezier paths with lazily cached total, first-path and per-path distances;
    /// Dispose resets all of them.
    /// </summary>
    public class KBezierPathData
    {
        public static int PATH_MAX_COUNT = 1000;
        private string mMapName;
        LFixed mTotalDistance = LFixed.zero;
        LFixed mSingleDistance = LFixed.zero;

        #region static
        /// <summary>
        /// Created on first access and stored in KernalCache, so later calls return that same
        /// instance until the cache holds another.
        /// </summary>
        public static KBezierPathData Current
        {
            get
            {
                var K = KernalCache.Instance.KBezierData;
                if (K == null)
                {
                    K = new KBezierPathData();
                    KernalCache.Instance.SetBezierPathData(K);
                }
                return K;
            }
        }
        static string Prefix { get; set; }
		#endregion

        public List<LFixed> mPathDistances = new List<LFixed>();
		List<KBezierPointList> mLists = new List<KBezierPointList>();

        public bool HasReadData;
        /// <summary>
        /// Prefix is static, so each new instance resets the folder for every instance: the
        /// project's TmpRes folder in the editor, the persistent path elsewhere.
        /// </summary>
        public KBezierPathData()
        {
			switch (Application.platform)
			{
				case RuntimePlatform.OSXEditor:
				case RuntimePlatform.WindowsEditor:
					Prefix = Application.dataPath + "/TmpRes/BezierPathData/";
					break;
				default:
					Prefix = DirTool.PersistantPath + "/";
					break;
			}
        }
        /// <summary>
        /// Summed only while the cache is zero or less and paths exist; once positive it is not
        /// recomputed until Dispose clears it.
        /// </summary>
        public LFixed GetTotalDistance
        {
            get
            {
                if (mTotalDistance <= LFixed.zero && mLists.Count > 0)
                {
                    for (int i = 0, imax = mLists.Count; i < imax; ++i)
                    {
						var list = mLists[i];
                        mTotalDistance += list.PathDistance;
                    }
                }
                return mTotalDistance;
            }
        }

        /// <summary>
        /// Caches the distance of the first path only.
        /// </summary>
        public LFixed GetSingleDistance
        {
            get
            {
                if (mSingleDistance <= LFixed.zero && mLists.Count > 0)
                    mSingleDistance = mLists[0].PathDistance;
                return mSingleDistance;
            }
        }

        /// <summary>
        /// Fills from the paths only when empty, so it stays stale if paths are added after the
        /// first call until Dispose clears it.
        /// </summary>
        public List<LFixed> GetPathDistance
        {
            get
            {
                if (mPathDistances.Count == 0)
                {
                    for (int i = 0, imax = mLists.Count; i < imax; ++i)
                    {
						var list = mLists[i];
                        mPathDistances.Add(list.PathDistance);
                    }
                }
                return mPathDistances;
            }
        }
        public int GetPathCount { get { return mLists.Count; } }
        /// <summary>
        /// Appends to the current lists; ReadData calls Dispose first so a reload does not double
        /// them.
        /// </summary>
        public void MakeFromMemory(StreamTool st)
        {
            BezierPathData pd = new BezierPathData();
            int pathCount = st.In.ReadInt32();
            for (int i = 0; i < pathCount; i++)
            {
                KBezierPointList immpList = new KBezierPointList();
                immpList.Decode(st);
                mLists.Add(immpList);
            }
        }
        /// <summary>
        /// Writes the path count, then each path in order, matching what MakeFromMemory reads.
        /// </summary>
        public void Encode(StreamTool st)
        {
			var o = st.Out;
            o.Write(mLists.Count);
			for (int i = 0, imax = mLists.Count; i < imax; ++i)
			{
				var list = mLists[i];
				list.Encode(st);
			}
        }
        public void AddList(KBezierPointList list)
        {
            mLists.Add(list);
        }
        /// <summary>
        /// Returns null until ReadData has loaded a file, even for lists added through AddList, and
        /// for any index at or past the count.
        /// </summary>
        public KBezierPointList GetList(int idx)
        {
            if (HasReadData && idx < mLists.Count)
                return mLists[idx];
            return null;
        }
        private string Path { get { return string.Format("{0}{1}.bytes", Prefix, mMapName); } }
        static public string GetMapFileName(string mapName)
        {
            return "BezierPathData_" + mapName;
        }
        public void Decode(StreamTool st) { }
        /// <summary>
        /// Example: mapName "A" reads "&lt;Prefix&gt;BezierPathData_A.bytes".
        /// </summary>
        public void ReadData(string mapName)
        {
			Dispose();
			mMapName = GetMapFileName(mapName);
            string fullname = Path;
            // A missing file leaves the data empty and HasReadData false, so GetList keeps
            // returning null.
            if (!System.IO.File.Exists(fullname))
                return;
			using(var st = new StreamTool(fullname, false))
			{
				MakeFromMemory(st);
			}
			HasReadData = true;
        }

		/// <summary>
		/// Clears the paths and every cached distance so the next getters recompute from fresh
		/// data.
		/// </summary>
		public void Dispose()
		{
			if (mLists.Count > 0)
				mLists.Clear();
			HasReadData = false;
			mPathDistances.Clear();
			mTotalDistance = LFixed.zero;
			mSingleDistance = LFixed.zero;
		}
    }
    public class IKBulletMoveHandler : KBaseAction
    {
    }
    /// <summary>
    /// 子弹的基类
    /// </summary>
    public abstract class KBulletMoveHandler : IKBulletMoveHandler
    {
        protected KCircleInfo mChecker;
        public Vec3 mStartPos;         //!< 子弹出发的位置
        public Vec3 mTargetPos;        //!< 子弹抵达或经过某个位置
        public Vec3 mMoveDir;          //!< 子弹发射方向
        public Rot mMoveRot;
        public LFixed mMaxDistance;    //!< 子弹飞行距离
        public LFixed mMoveSpeed;      //!< 子弹的移动速度

        protected KBulletMoveHandler() : base() { }
        /// <summary>
        /// Places the checker at mStartPos with mMoveRot and recomputes its points, so the start
        /// position and rotation must be read before this call.
        /// </summary>
        public void SetChecker(KCircleInfo Checker)
        {
            mChecker = Checker;
            mChecker.mLogicTransform.position = mStartPos;
            mChecker.mLogicTransform.rotation = mMoveRot;
            mChecker.CalculatePoints();
        }

        /// <summary>
        /// Passes nulls, so it only suits an OnInitParam override that does not read its arguments.
        /// </summary>
        public void Init()
        {
            OnInitParam(null,null);
        }
        protected abstract void OnInitParam(KBaseAction parent, CommonBulletInfo Model);
        
        /// <summary>
        /// DestroyDistance is converted through GetRange; when DistanceScale is filled, the result
        /// is multiplied by that parameter's value.
        /// </summary>
        protected virtual void ReadMaxDistance(KBaseAction parent, CommonBulletInfo Model)
        {
            mMaxDistance = GetRange(Model.DestroyDistance, Model.DestroyDistanceType);
            if (StringExt.Filled(Model.DistanceScale))
            {
                LFixed T = LFixed.one;
                SetParamValue_Fixed(parent, Model.DistanceScale, out T);
                mMaxDistance *= T;
            }
        }
        /// <summary>
        /// The direction is flattened to the XZ plane before its angle is taken, then FixRot adds
        /// spread and offset.
        /// </summary>
        protected virtual void ReadRot(KBaseAction parent, CommonBulletInfo Model)
        {
            SetParamValue_Vec3_Y0(parent, Model.BulletTarget, out mMoveDir);
            mMoveDir.NormalizeWithoutY();
            mMoveRot = new Rot(Tr.LAngle(mMoveDir.x, mMoveDir.z));
            FixRot(parent, Model, ref mMoveDir, ref mMoveRot);
        }
        /// <summary>
        /// Turns the shot by the random spread and the fixed offset the block sets, as the common
        /// bullet does.
        /// </summary>
        protected virtual void FixRot(KBaseAction parent, CommonBulletInfo Model, ref Vec3 dir, ref Rot rot)
        {
            LFixed angle = rot.Angle;
            if (Model.RandomRangeValue > 0)
            {
                LFixed randomFixed = Fix.ToFix(Model.RandomRangeValue);
                angle += Random(-randomFixed, randomFixed);
            }
            angle += Model.RangeValue;
            rot = new Rot(angle);
            dir = rot * Vec3.forward;
        }
        /// <summary>
        /// Runs after ReadRot, because the BulletDelta offset is turned by mMoveRot. The entity's
        /// current height is added to the offset's y.
        /// </summary>
        protected virtual void ReadStartPos(KBaseAction parent, CommonBulletInfo Model)
        {
            SetParamValue_Vec3_Y0(parent, Model.StartPos, out mStartPos);
            var ofs = Model.BulletDelta_V3;
            ofs.y += this.SkillInfo.Entity.TraceTransform.position.y;
            mStartPos += mMoveRot * ofs;
        }
        /// <summary>
        /// Needs mStartPos, mMoveDir and mMaxDistance already set, and shortens the reach by the
        /// offset's z.
        /// </summary>
        protected virtual void ReadTargetPos(KBaseAction parent, CommonBulletInfo Model)
        {
            mTargetPos = mStartPos + mMoveDir * (mMaxDistance - Model.BulletDelta_V3.z);
            if (Model.RandomRangeValue_Y > 0 || Model.RangeValueY != 0)
            {
                LFixed MaxRange = Fix.ToFix(Model.RandomRangeValue_Y);
                LFixed t = Random(-MaxRange, MaxRange);
                t += Model.RangeValueY;

                // Sin over Cos is the tangent, so the pitch lifts the target by tan(t) times the
                // distance; a tangent of 0.5 at distance 10 adds 5 to y.
                var xLen = Tr.Sin(t) / Tr.Cos(t) * mMaxDistance;
                mTargetPos.y +=  xLen;
            }
        }
        /// <summary>
        /// When a move target is given, it overrides the direction, rotation, distance and target
        /// found earlier, and it also turns the entity's trace transform.
        /// </summary>
        protected virtual void ReadMoveTarget(KBaseAction parent, CommonBulletInfo Model)
        {
            if (Model.BulletMoveTarget != null)
            {
                var v = new Vec3();
                SetParamValue_Vec3(parent, Model.BulletMoveTarget, out v);
                // A zero vector counts as no target, and everything read earlier is kept.
                if (v.x != 0 || v.y != 0 || v.z != 0)
                {
                    mMoveDir = (v - mStartPos).normalized;
                    mMoveDir.NormalizeWithoutY();
                    mMoveRot = new Rot(Tr.LAngle(mMoveDir.x, mMoveDir.z));                    
                    mMaxDistance = Vec3.Distance(v,mStartPos);
                    mTargetPos = v;
                    SkillInfo.Entity.TraceTransform.rotation = mMoveRot;
                }
            }
        }

        /// <summary>
        /// OnRelease runs before the checker is dropped, so subclasses can still use it there.
        /// </summary>
        public void Release()
        {
            OnRelease();
            mChecker = null;
        }
        protected abstract void OnRelease();

        public abstract bool OnUpdate(out Vec3 movePos);
    }
    /// <summary>
    /// 子弹管理器
    /// </summary>
    public class KBulletMoveHandlerMgr
    {
        /// <summary>
        /// Pools are keyed by exact runtime type and found by a linear search; a missing pool is
        /// added on first use.
        /// </summary>
        private List<KeyValue<Type, XPool<IKBulletMoveHandler>>> mPools = new List<KeyValue<Type, XPool<IKBulletMoveHandler>>>();
        private XPool<IKBulletMoveHandler> GetPool(Type TType)
        {
            for (int i = 0, imax = mPools.Count; i < imax; ++i)
            {
                var kv = mPools[i];
                if(kv.key == TType)
                {
                    return kv.value;
                }
            }
            var R = new XPool<IKBulletMoveHandler>();
            mPools.Add(new KeyValue<Type, XPool<IKBulletMoveHandler>>(TType, R));
            return R;
        }

        /// <summary>
        /// The creator is set on the first request for T. A pool made earlier by PutHandler has no
        /// creator until then.
        /// </summary>
        public T GetHandler<T>() where T : IKBulletMoveHandler,new()
        {
            var pool = GetPool(typeof(T));
            if(pool.mCreator == null)
            {
                pool.mCreator = ()=> { return new T(); };
            }
            return pool.Get() as T;
        }
        /// <summary>
        /// Uses the instance's runtime type, so a handler returns to the pool GetHandler&lt;T&gt;
        /// used when T is that exact type.
        /// </summary>
        public void PutHandler(IKBulletMoveHandler instance)
        {
            var pool = GetPool(instance.GetType());
            pool.Put(instance);
        }
    }
     /// <summary>
    /// 子弹根据线速的距离移动
    /// </summary>
    public class KBulletMoveForwardDistance : KBulletMoveHandler
    {
        LFixed mMovedDistance;

        public KBulletMoveForwardDistance() : base() { }

        /// <summary>
        /// Returns true once the bullet should end. With FTime 0.1 and speed 10 each update moves
        /// 1, so with a max distance of 5 the sixth update returns true (6 &gt; 5).
        /// </summary>
        public override bool OnUpdate(out Vec3 movePos)
        {
            LFixed t = GameConfig.FTime * mMoveSpeed;
            // Direction is re-read from the checker each update, so turning the checker steers the
            // bullet; movePos is only returned, and the caller must apply it.
            mMoveRot = mChecker.mLogicTransform.rotation;
            mMoveDir = mMoveRot * Vec3.forward;
            movePos = mChecker.mLogicTransform.position + mMoveDir * t;
            mMovedDistance += t;

            return mMovedDistance > mMaxDistance;
        }

        protected override void OnInitParam(KBaseAction parent, CommonBulletInfo Model)
        {
            mMovedDistance = LFixed.zero;
        }

        protected override void OnRelease()
        {
        }
    }

    public static class KConfigVerification
    {
        /// <summary>
        /// Sums file hashes for three extensions in a fixed order over the persistent folder.
        /// </summary>
        public static long Calculate()
        {
            long ret = 0;
            ret += CalImpl("*.bytes",ret);
            ret += CalImpl("*.at", ret);
            ret += CalImpl("*.skill",ret);
            return ret;
        }
        /// <summary>
        /// Adds the eight bytes of L with byte wraparound; 0x0102 gives 3.
        /// </summary>
        public static byte ToDisplay(long L)
        {
            byte ret = 0;
            for(int i=0;i < 8; ++i)
            {
                byte t = (byte)L;
                ret += t;
                L >>= 8;
            }
            return ret;
        }

        static readonly string[] L = new string[]{
            "AIBehaviorTree","AnimInfo","BezierPathData",
            "Map","ScriptTable","ShowModeAnimInfo",
            "ShowModeCameraPos","Skill","SkillResRecord",
        };
        static string PrefixPath { get { return DirTool.PersistantPath; } }

        /// <summary>
        /// Top folder only, and full paths are sorted so files are hashed in a fixed order.
        /// </summary>
        static List<string> GetPath(string partern)
        {
            var name = PrefixPath;
            var ret = new List<string>();
            var dir_info = new System.IO.DirectoryInfo(name);
            var list = dir_info.GetFiles(partern, System.IO.SearchOption.TopDirectoryOnly);
            for(int i=0,imax=list.Length;i<imax;++i)
            {
                System.IO.FileInfo file = list[i];
                ret.Add(file.FullName);
            }
            ret.Sort(string.Compare);
            return ret;
        }
        static long CalImpl(string partern,long ret)
        {
            var L = GetPath(partern);
            for (int i = 0, imax = L.Count; i < imax; ++i)
            {
                var path = L[i];

                if (System.IO.File.Exists(path))
                {
                    bool compare = true;
                    if (compare)
                    {
                        var ty = false;
                        // Any path containing "X_" passes true as the second argument to the MD5
                        // helper.
                        if (path.IndexOf("X_") >= 0)
                        {
                            ty = true;
                        }
                        ret += CoreLib.GetMD5ValueFromFile(path, ty);
                    }
                }
            }
            return ret;
        }

    }

    /// <summary>
    /// 测试延时的统计
    /// </summary>
    public class KDelayStatistics
    {
        int SendReqCount = 0;
        int StartFrame = 0;

        const int GROUP = 9;
        const int SECTION = 40;
        int[] mVec = new int[GROUP];
        public KDelayStatistics() { }
        /// <summary>
        /// Counts only strictly later frames: Send(5), Send(5), Send(7) counts 2.
        /// </summary>
        public void Send(int start_frame)
        {
            if (StartFrame < start_frame)
            {
                StartFrame = start_frame;
                ++SendReqCount;
            }
        }
        public string DebugInfo()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder(256);
            for (int i = 0, imax = GROUP; i < imax; ++i)
            {
                string s = string.Format("|fi_{0}_{1}={2}", SECTION * i, SECTION * (i + 1), mVec[i]);
                sb.Append(s);
            }
            string s2 = string.Format("|frame_catch={0}", SendReqCount);
            sb.Append(s2);
            return sb.ToString();
        }
        /// <summary>
        /// Buckets are 40 ms wide. 95 ms goes to bucket 2; 400 ms is clamped to bucket 8. Integer
        /// division truncates, so -10 lands in bucket 0 and -40 or less lands in bucket 8.
        /// </summary>
        public void AddDelay(int delayMS)
        {
            int idx = delayMS / SECTION;
            if (idx >= GROUP)
            {
                idx = GROUP - 1;
            }
            else if (idx < 0)
            {
                idx = GROUP - 1;
            }
            mVec[idx]++;
        }
    }

    /// <summary>
    /// 寻路网格类，给寻路逻辑使用
    /// </summary>
    public class KPathFindingGridInfo
    {
        /// <summary>
        /// A null map leaves nodes null, and the indexers then cannot be used.
        /// </summary>
        public KPathFindingGridInfo(MapInfo info)
        {
            mapInfo = info;
            if (mapInfo == null)
            {
                return;
            }
            // Cells are stored row-major as x + y * nCols, where i is the column and j the row;
            // unreachable cells stay null.
            nodes = new KAstarNode[mapInfo.nCols * mapInfo.nRows];
            for (int i = 0; i < mapInfo.nCols; i++)
            {
                for (int j = 0; j < mapInfo.nRows; j++)
                {
                    int index_mapInfo = i + j * mapInfo.nCols;
                    KAstarNode newAStarInfo = null;
                    if (mapInfo.mList[index_mapInfo].reachable)
                    {
                        newAStarInfo = new KAstarNode(i, j);
                        //加载寻路网格，行列
                        MapInfo.Record r = mapInfo.mList[index_mapInfo];
                        newAStarInfo.mHitData = r;
                        newAStarInfo.Order = index_mapInfo;
                    }
                    nodes[i + j * mapInfo.nCols] = newAStarInfo;
                }
            }

            //初始化每个节点之间 4个方向的节点，用于路径的推算;
            for (int i = 0; i < nodes.Length; i++)
            {
                // Runs after every node exists so that InitArounds can find its neighbours in the
                // finished array.
                if (nodes[i] == null)
                { continue; }
                nodes[i].InitArounds(nodes);
            }
        }
        internal void Reset()
        {
            if (nodes != null)
            {
                for (int i = 0; i < nodes.Length; i++)
                {
                    if (nodes[i] == null)
                    { continue; }
                    nodes[i].Reset();
                }
            }
        }
        /// <summary>
        /// Gives null both for coordinates outside the map and for unreachable cells.
        /// </summary>
        internal KAstarNode this[int x, int y]
        {

            get
            {
                if (x < 0 || x >= mapInfo.nCols) return null;
                if (y < 0 || y >= mapInfo.nRows) return null;
                return nodes[x + y * mapInfo.nCols];
            }
        }

        internal KAstarNode this[IntXY xy]
        {
            get
            {
                return this[xy.x, xy.y];
            }
        }
        /// <summary>
        /// 将地图网格IntXY简单的限制到地图内
        /// </summary>
        internal IntXY ClampPositionInMap(IntXY xy)
        {
            // Each axis is clamped separately: with 10 columns, x of 12 becomes 9 and -3 becomes
            // 0.
            IntXY _xy = xy;
            if (_xy.x < 0) _xy.x = 0;
            else if (_xy.x >= mapInfo.nCols) _xy.x = mapInfo.nCols - 1;
            if (_xy.y < 0) _xy.y = 0;
            else if (_xy.y >= mapInfo.nRows) _xy.y = mapInfo.nRows - 1;
            return _xy;
        }

        internal MapInfo mapInfo;
        internal KAstarNode[] nodes; //! 网格集合
    }
}
