/*
 * Stores sampled camera-path points for a map as fixed-point records and moves them to and from a
 * binary .bytes file. BezierPathData owns a list of BezierPointList paths; ReadData clears it,
 * derives the file path from the map name and decodes every path through StreamTool, after which
 * GetList and the distance getters serve the data. The byte layout is nested: a path count, then
 * for each path its distance, a point count and that many X, Z, A triples, so Encode and the
 * decoding methods must keep the same order. BezierPath, a MonoBehaviour, publishes itself as a
 * static Current and holds the scene's CameraPathBezierAnimator list.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.IO;

namespace DRALEBEX
{
    public class BezierPath : MonoBehaviour , IDisposable
    {
        #region Config
        /// <summary>
        /// Set in Awake and cleared in Dispose, so it refers to the most recently awakened instance
        /// until that one is disposed.
        /// </summary>
        public static BezierPath Current { get; private set; }
        private LineTool mLineTool;
        public List<CameraPathBezierAnimator> PathList = new List<CameraPathBezierAnimator>();
        #endregion

        #region Unity Method

        private bool mDispose = false;

        //初始化 Current
        void Awake()
        {
            Current = this; 
        }
        void Start()
        {
        }
        /// <summary>
        /// Fetched lazily from the DrawLineManager singleton on first use and kept afterwards.
        /// </summary>
        private LineTool TLineTool
        {
            get
            {
                if (mLineTool == null)
                {
                    mLineTool = SimpleSingleton<DrawLineManager>.Instance.GetLineTool();
                }
                return mLineTool;
            }
        }
        void OnDestroy()
        {
            Dispose();
        }
        /// <summary>
        /// Runs its body only once; later calls, including the one from OnDestroy after an explicit
        /// Dispose, return at once.
        /// </summary>
        public virtual void Dispose()
        {
            if (!mDispose)
            {
                mDispose = true;
            }
            else
            {
                return;
            }
            Current = null;
            PathList = PathList.TryDispose();
        }
        #endregion
    }

    [Serializable]
    public class BezierPointRecord
    {
        public LFixed X = LFixed.zero;
        public LFixed Z = LFixed.zero;
        public LFixed A = LFixed.zero;

        /// <summary>
        /// Keeps only the x and z of the point; y is dropped, and A takes the given angle.
        /// </summary>
        public BezierPointRecord(Vec3 point , LFixed angle)
        {
            X = point.x;
            Z = point.z;
            A = angle;
        }

        public BezierPointRecord()
        {}


        public string DebugInfo()
        {
            return "X : " + X + " Z : " + Z + " A : " + A;
        }

        public void Write( StreamTool stream )
        {
            BinaryWriter mOut = stream.Out;
            Fix.WriteFixed(mOut, X);
            Fix.WriteFixed(mOut, Z);
            Fix.WriteFixed(mOut, A);

        }

        /// <summary>
        /// Reads X, Z, A in the same order Write emits them and returns this, so a new record can
        /// be decoded and used in one expression.
        /// </summary>
        public BezierPointRecord Decode( StreamTool st )
        {
            BinaryReader mIn = st.In;
            X = Fix.ReadFixed(mIn);
            Z = Fix.ReadFixed(mIn);
            A = Fix.ReadFixed(mIn);
            return this;
        }
    }

    public class BezierPointList : List<BezierPointRecord>
    {
        public LFixed PathDistance { get; set; }

        /// <summary>
        /// Scale from a normalized position to a point index in GetPointRecord: the list is read as
        /// if it held 1000 samples per unit of p.
        /// </summary>
        private LFixed L = Fix.ToFix(1000);

        public void Encode( StreamTool st )
        {
            BinaryWriter mOut = st.Out;
            Fix.WriteFixed(mOut, PathDistance);
            mOut.Write(Count);
            for (int i = 0, max = Count; i < max; ++i)
            {
                BezierPointRecord element = this[i];
                element.Write(st);
            }
        }
        /// <summary>
        /// Clears first, so decoding into a reused list replaces its points rather than appending
        /// to them.
        /// </summary>
        public void Decode( StreamTool st )
        {
            Clear();
            BinaryReader mIn = st.In;
            PathDistance = Fix.ReadFixed(mIn);
            int listCount = mIn.ReadInt32();
            for (int i = 0; i < listCount; ++i)
            {
                BezierPointRecord element = new BezierPointRecord();
                element.Decode(st);
                Add(element);
            }              
        }

        /// <summary>
        /// Copies the point at index (int)(p * 1000) into ret instead of returning a new record.
        /// For example p = 0.25 gives index 250; p = 1 gives 1000, which is clamped to Count - 1
        /// when the list is shorter.
        /// </summary>
        public void GetPointRecord(LFixed p , BezierPointRecord ret)
        {
            LFixed fixedIdx = p * L;
            int idx = (int)fixedIdx;
            if (idx >= Count)
            {
                idx = Count - 1;
            }
            BezierPointRecord element = this[idx];
            ret.X = element.X;
            ret.Z = element.Z;
            ret.A = element.A;
        }
    }


    public class BezierPathData
    {
        public bool HasReadData;
        /// <summary>
        /// 总距离
        /// </summary>
        private LFixed mTotalDistance = LFixed.zero;
        private LFixed mSingleDistance = LFixed.zero;
        public List<LFixed> mPathDistances = new List<LFixed>();
        public static int PATH_MAX_COUNT = 1000 ;
        private List<BezierPointList> mLists = new List<BezierPointList>();
        private string mMapName;
        #region 静态

        private static BezierPathData cur;

        private static string Prefix
        {
            get;
            set;
        }

        public BezierPathData()
        {
            switch (Application.platform)
            {
                case RuntimePlatform.Android:
                case RuntimePlatform.IPhonePlayer:
                    Prefix = string.Format("{0}/", DirTool.PersistantPath);
                    break;
                default:
                    Prefix = Application.dataPath + "/TmpRes/BezierPathData/";
                    break;
            }
        }

        /// <summary>
        /// Sums every path's PathDistance on first read and caches the total; it is recomputed only
        /// while the cache is zero or below, as after Dispose. Paths of 10 and 15 give 25.
        /// </summary>
        public LFixed GetTotalDistance
        {
            get
            {
                if (mTotalDistance <= LFixed.zero && mLists.Count > 0)
                {
                    for (int i = 0, max = mLists.Count; i < max; ++i)
                    {
                        BezierPointList element = mLists[i];
                        mTotalDistance += element.PathDistance;
                    }
                }
                return mTotalDistance;
            }
        }

        /// <summary>
        /// Caches the first path's distance, so it reflects only mLists[0].
        /// </summary>
        public LFixed GetSingleDistance
        {
            get
            {
                if (mSingleDistance <= LFixed.zero && mLists.Count > 0)
                {
                    mSingleDistance = mLists[0].PathDistance;
                }
                return mSingleDistance;
            }
        }

        /// <summary>
        /// Filled once from the paths while empty; callers get the same list object, which Dispose
        /// clears.
        /// </summary>
        public List<LFixed> GetPathDistance
        {
            get
            {
                if (mPathDistances.Count == 0)
                {
                    for (int i = 0, max = mLists.Count; i < max; ++i)
                    {
                        BezierPointList element = mLists[i];
                        mPathDistances.Add(element.PathDistance);
                    }
                }
                return mPathDistances;
            }
        }

        public int GetPathCount
        {
            get { return mLists.Count; }
        }

        /// <summary>
        /// Appends to mLists without clearing, so ReadData calls Dispose before it to keep maps
        /// from mixing.
        /// </summary>
        public void MakeFromMemory(StreamTool st)
        {
            int listCount = st.In.ReadInt32();
            for (int i = 0; i < listCount; ++i)
            {
                BezierPointList element = new BezierPointList();
                element.Decode(st);
                mLists.Add(element);
            }
        }

        public void Encode(StreamTool st)
        {
            BinaryWriter mOut = st.Out;
            mOut.Write(mLists.Count);
            for (int i = 0, max = mLists.Count; i < max; ++i)
            {
                BezierPointList element = mLists[i];
                element.Encode(st);
            }                       
        }

        /// <summary>
        /// Created lazily on first access; the constructor also sets the shared static Prefix.
        /// </summary>
        public static BezierPathData Current
        {
            get
            {
                if (cur == null)
                {
                    cur = new BezierPathData();
                }
                return cur;
            }
        }
        #endregion

        //添加 子列表
        public void AddList(BezierPointList list)
        {
            mLists.Add(list);
        }

        /// <summary>
        /// Returns null until ReadData has loaded a file, and for indexes at or past the end.
        /// </summary>
        public BezierPointList GetList(int idx)
        {
            if (HasReadData && idx < mLists.Count)
            {
                return mLists[idx];
            }
            return null;
        }


        private string Path
        {
            get { return string.Format("{0}{1}.bytes", Prefix, mMapName); }
        }

        public static string GetMapFileName(string mapName)
        {
            return "BezierPathData_" + mapName ;
        }

        public void Decode(StreamTool st)
        {
        }

        /// <summary>
        /// Resets all state before loading; if the file is missing the object stays empty with
        /// HasReadData false. For map "X" the file is Prefix + "BezierPathData_X.bytes".
        /// </summary>
        public void ReadData(string mapName)
        {
            Dispose();
            mMapName = GetMapFileName(mapName);
            string path = Path;
            if (File.Exists(path))
            {
                using (StreamTool st = new StreamTool(path, false))
                {
                    MakeFromMemory(st);
                }
                HasReadData = true;
            }
        }

        /// <summary>
        /// Also resets the cached distances so the getters recompute them for the next map.
        /// </summary>
        public void Dispose()
        {
            if (mLists.Count > 0)
            {
                mLists.Clear();
            }
            HasReadData = false;
            mPathDistances.Clear();
            mTotalDistance = LFixed.zero;
            mSingleDistance = LFixed.zero;
        }
    }
}
