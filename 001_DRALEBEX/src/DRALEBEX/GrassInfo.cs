/*
 * Stores a map's grass patches as groups of four-cornered records and serializes them to a per-map
 * bytes file. Encode first runs WriteCellInfo, which asks the KPhys cell grid which cells each
 * record's rectangle touches, saves those indices on the record and counts records per cell in
 * CellGrassNum; it then writes the groups, their records and the cell counts. MakeCurrent reads
 * that file for the current map back through Decode, which rebuilds GroupList, GroupMap and each
 * object's mParent link. GrassRecord.IsContainPoint tests whether a point lies inside a record.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace DRALEBEX
{
    /// <summary>
    /// 草丛信息
    /// </summary>
    public class GrassInfo
    {
        /// <summary>
        /// 地图ID
        /// </summary>
        public string MapId;

        /// <summary>
        /// 草丛列表
        /// </summary>
        public List<GrassGroup> GroupList = new List<GrassGroup>();

        /// <summary>
        /// 草丛列表
        /// </summary>
        public Dictionary<int, GrassGroup> GroupMap = new Dictionary<int, GrassGroup>();

        /// <summary>
        /// 草丛格子存储
        /// 键为格子的Idx
        /// 值为该格子中包含草丛的个数
        /// </summary>
        public Dictionary<int, int> CellGrassNum = new Dictionary<int, int>();

        /// <summary>
        /// map的配置路径
        /// </summary>
        public string FilePath
        {
            // In the Windows or macOS editor the path points into TmpRes/Map under
            // Application.dataPath, the project's Assets folder; on every other platform it
            // matches ReadFilePath.
            get
            {
                string path = string.Empty;               
                switch (Application.platform)
                {
                    case RuntimePlatform.WindowsEditor:
                    case RuntimePlatform.OSXEditor:
                        {
                            path = UnityEngine.Application.dataPath + "/TmpRes/Map/" + this.MapId + "_GrassData.bytes";
                        }
                        break;                    
                    default:
                        {
                            path = DirTool.PersistantPath + "/" + this.MapId + "_GrassData.bytes";
                        }
                        break;
                }
                return path;
               
            }
        }

        /// <summary>
        /// 游戏中读地图用的路径
        /// </summary>
        public string ReadFilePath
        {
            get
            {
                return DirTool.PersistantPath + "/" + this.MapId + "_GrassData.bytes";
            }
        }

        /// <summary>
        /// 保存信息用的方法
        /// </summary>
        public void Encode(StreamTool st)
        {
            // Must run before any record is encoded, because it recomputes each record's mGridIdx
            // and the CellGrassNum table that this method writes.
            this.WriteCellInfo();
            BinaryWriter Out = st.Out;
            // Layout: MapId string, group count, each group, then the number of cell entries
            // followed by cellIdx/count pairs; Decode reads it in this order.
            Out.Write(MapId);
            Out.Write(GroupList.Count);
            for (int i = 0; i < GroupList.Count; i++)
            {
                GrassGroup Grass = GroupList[i];
                Grass.Encode(st);
            }
            //写入格子数据
            Out.Write(CellGrassNum.Count);
            foreach(var itor in CellGrassNum)
            {
                Out.Write(itor.Key);
                Out.Write(itor.Value);
            }
        }

        /// <summary>
        /// 写入地图格子数据
        /// </summary>
        public void WriteCellInfo()
        {
            // Bounds come from scene objects named Min and Max; GameObject.Find returns null when
            // they are missing, so the .transform access throws and nothing is written.
            Vec3 min = (Vec3)GameObject.Find("Min").transform.position;
            Vec3 max = (Vec3)GameObject.Find("Max").transform.position;
            List<int> indexs = new List<int>();
            CellGrassNum.Clear();

            // The cell query below needs KernalCache and KPhys instances, so both are created on
            // demand.
            if(KernalCache.Instance == null)
            {
                KernalCache.CreateInstance();
            }

            if(KPhys.Current == null)
            {
                KPhys.Create();
            }

            KPhys.CellData[,] cellDatas = KPhys.ED_GetCellData(ref min, ref max);
            List<GrassGroup> groups = GroupList;
            // One rect and one index list are reused for every record.
            KRectInfo rect = new KRectInfo();
            for (int i = 0, size = groups.Count; i < size; ++i)
            {
                GrassGroup group = groups[i];
                for (int j = 0, count = group.GrassList.Count; j < count; ++j)
                {
                    GrassRecord record = group.GrassList[j];
                    rect.a = record.a;
                    rect.b = record.b;
                    rect.c = record.c;
                    rect.d = record.d;
                    rect.SetUpBound();
                    // Collects into indexs the cells the record's rectangle hits, which then
                    // become the record's mGridIdx.
                    KPhys.ED_CalculateRectHitCells(rect, cellDatas, indexs);
                    if (indexs.Count > 0)
                    {
                        record.mGridIdx = indexs.ToArray();
                        for (int k = 0, num = indexs.Count; k < num; ++k)
                        {
                            int cellIdx = indexs[k];
                            // Counts how many records touch each cell: one record covering cells 5
                            // and 6 plus another covering 6 gives {5: 1, 6: 2}.
                            CellGrassNum[cellIdx] = CellGrassNum.ContainsKey(cellIdx) == true ? CellGrassNum[cellIdx] + 1 : 1;
                        }
                    }
                    else
                    {
                        // A record that hits no cell stores null, which Encode writes as a count
                        // of 0.
                        record.mGridIdx = null;
                    }
                }
            }
        }



        /// <summary>
        /// 测试用的地图数据读取类，本地读取
        /// </summary>
        public static GrassInfo MakeCurrent()
        {
            // Always returns an instance with MapId set to the current map; if the file is missing
            // it is otherwise empty, and if decoding throws, the error is logged and whatever was
            // read before the failure is kept.
            string mapId = KGameScene.Current.CurMapID;
            GrassInfo gi = new GrassInfo();
            gi.MapId = (mapId);
            if (File.Exists(gi.ReadFilePath))
            {
                try
                {
                    var data = Encryption.DecodeFile(gi.ReadFilePath);
                    using (var st = new StreamTool(data))
                    {
                        gi.Decode(st);
                    }
                }
                catch(System.Exception e)
                {
                    Debug.Log("GrassInfo.MakeCurrent Decode Error--Path:" + gi.FilePath + "\r\n" + e.ToString());
                }
                
            }
            return gi;
        }

        /// <summary>
        /// 解码
        /// </summary>
        public void Decode(StreamTool st)
        {
            BinaryReader In = st.In;
            this.MapId = In.ReadString();
            int groupNum = In.ReadInt32();
            // Only GroupList is cleared; GroupMap and CellGrassNum are assigned by key, so a
            // repeated GrassID leaves the later group in GroupMap while GroupList holds both.
            GroupList.Clear();
            for (int i = 0; i < groupNum; i++)
            {
                GrassGroup group = new GrassGroup();
                group.Decode(st);
                // Parent links are not stored in the file and are restored here after each group
                // is read.
                group.mParent = this;
                GroupList.Add(group);
                GroupMap[group.GrassID] = group;
            }
            //读取格子数据
            int cellNum = In.ReadInt32();
            for(int i = 0; i < cellNum; ++i)
            {
                int cellIdx = In.ReadInt32();
                int cellGrassNum = In.ReadInt32();
                CellGrassNum[cellIdx] = cellGrassNum;
            }
        }

        /// <summary>
        /// 测试用的序列化方法，输出配置的信息
        /// </summary>
        public string DebugInfo()
        {
            // Builds the text by appending each group's DebugInfo, which in turn appends each
            // record's.
            string info = " MapId:" + this.MapId;
            info += "\n Count:" + GroupList.Count;
            for (int i = 0, size = GroupList.Count; i < size; ++i)
            {
                GrassGroup group = GroupList[i];
                info += "\n" + group.DebugInfo();
            }
            return info;
        }
        
    }

    /// <summary>
    /// 草丛组
    /// </summary>
    public class GrassGroup
    {
        /// <summary>
        /// 草丛编号
        /// </summary>
        public int GrassID;
        /// <summary>
        /// Back-reference to the owning GrassInfo, set by GrassInfo.Decode.
        /// </summary>
        public GrassInfo mParent;
        /// <summary>
        /// 草丛列表
        /// </summary>
        public List<GrassRecord> GrassList = new List<GrassRecord>();
        /// <summary>
        /// Writes GrassID, the record count, then each record; Decode reads the same order.
        /// </summary>
        public void Encode(StreamTool st)
        {
            BinaryWriter Out = st.Out;
            Out.Write(this.GrassID);
            Out.Write(this.GrassList.Count);
            for (int i = 0; i < GrassList.Count; i++)
            {
                GrassRecord Grass = GrassList[i];
                Grass.Encode(st);
            }
        }

        public void Decode(StreamTool st)
        {
            BinaryReader Reader = st.In;
            this.GrassID = Reader.ReadInt32();
            int recordCount = Reader.ReadInt32();
            this.GrassList.Clear();
            for (int i = 0; i < recordCount; i++)
            {
                GrassRecord record = new GrassRecord();
                record.Decode(st);
                // Sets the back-reference that the file does not carry.
                record.mParent = this;
                this.GrassList.Add(record);
            }
        }

        public string DebugInfo()
        {
            string info = " GrassID:" + GrassID;
            info += "\n Count:" + GrassList.Count;
            for (int i = 0, size = GrassList.Count; i < size; ++i)
            {
                GrassRecord record = GrassList[i];
                info += "\n" + record.DebugInfo();
            }
            return info;
        }
    }

    /// <summary>
    /// 草丛 挂在unity collider上的数据
    /// </summary>
    public class GrassRecord
    {
        /// <summary>
        /// 草丛编号
        /// </summary>
        public int GrassID;
        /// <summary>
        /// 父对象，Group级
        /// </summary>
        public GrassGroup mParent;
        /// <summary>
        /// 位于组中的Index序号
        /// </summary>
        public int Index;

        /// <summary>
        /// 草丛中间点
        /// </summary>
        public Vec3 Center;

        public Vec3 a;
        public Vec3 b;
        public Vec3 c;
        public Vec3 d;

        /// <summary>
        /// Indices of the cells this record covers, filled by GrassInfo.WriteCellInfo; null when it
        /// covers none.
        /// </summary>
        public int[] mGridIdx;
        #region 判点
        /// <summary>
        /// 是否包含某点(XZ平面)
        /// </summary>
        public bool IsContainPoint(Vec3 point)
        {
            Vec3 AB = b - a;
            Vec3 AD = d - a;
            Vec3 AN = point - a;
            LFixed AB_AN = Vec3.FastDot(ref AB, ref AN);
            LFixed AD_AN = Vec3.FastDot(ref AD, ref AN);
            float x1 = (float)(AB_AN / AB.fastSqrMagnitude);
            float x2 = (float)(AD_AN / AD.fastSqrMagnitude);
            bool result = (x1 >= 0 && x1 <= 1 && x2 >= 0 && x2 <= 1);
            return result;
        }
        #endregion

        /// <summary>
        /// Vectors go through StreamTool.WriteVector3 in the order Center, a, b, c, d, followed by
        /// the cell count and cell indices; a null mGridIdx is written as count 0.
        /// </summary>
        public void Encode(StreamTool st)
        {
            BinaryWriter Do = st.Out;
            Do.Write(this.GrassID);
            Do.Write(this.Index);
            st.WriteVector3(ref this.Center);
            st.WriteVector3(ref this.a);
            st.WriteVector3(ref this.b);
            st.WriteVector3(ref this.c);
            st.WriteVector3(ref this.d);
            if(mGridIdx == null)
            {
                Do.Write(0);
            }
            else
            {
                int count = mGridIdx.Length;
                Do.Write(count);
                for(int i = 0; i < count; ++i)
                {
                    Do.Write(mGridIdx[i]);
                }
            }
        }

        public void Decode(StreamTool st)
        {
            BinaryReader Do = st.In;
            this.GrassID = Do.ReadInt32();
            this.Index = Do.ReadInt32();
            st.ReadVector3(ref this.Center);
            st.ReadVector3(ref this.a);
            st.ReadVector3(ref this.b);
            st.ReadVector3(ref this.c);
            st.ReadVector3(ref this.d);
            int count = Do.ReadInt32();
            // A stored count of 0 comes back as null, mirroring how Encode writes a null array.
            if(count > 0)
            {
                mGridIdx = new int[count];
                for(int i = 0; i < count; ++i)
                {
                    mGridIdx[i] = Do.ReadInt32();
                }
            }
            else
            {
                mGridIdx = null;
            }
        }

        public string DebugInfo()
        {
            string info = " GrassID:" + GrassID;
            info += "\n Index:" + Index;
            info += "\n Center:" + Center.ToString();
            info += "\n a:" + a.ToString();
            info += "\n b:" + b.ToString();
            info += "\n c:" + c.ToString();
            info += "\n d:" + d.ToString();

            return info;
        }

    }
}
