/*
 * Holds a walkability grid of square cells for a map. MapInfo keeps the grid bounds, the column
 * and row counts, and a flat list of Record cells in row-major order. Decode reads a file through
 * Encryption.DecodeFile, creating one Record per cell and collecting the cells with no obstacles
 * into mClearList; SaveToFile writes the same layout back. Each Record packs obstacle counts into
 * 4-bit groups of a uint, kept apart as a static layer (loaded from file) and a dynamic layer
 * (changed at run time). CanWalk tests the sum of the two layers. Row, Col, Min, Max and Center
 * derive a cell's place from its index and the parent's minPoint.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

namespace DRALEBEX
{
    /// <summary>
    /// 地图信息
    /// </summary>
    public class MapInfo
    {
        /// <summary>
        /// Fixed-point cell edge of 1.2, with a half size of 0.6. Min, Max, Center and CalRect
        /// build cell geometry from these static values, not from the per-instance boxSize field.
        /// </summary>
        public static readonly LFixed BOX_SIZE = Fix.ToFix(1.2);
        public static readonly LFixed HALF_BOX_SIZE = BOX_SIZE / 2;
        /// <summary>
        /// Decode fills this list with cells whose state is zero at load time. Add and Sub calls
        /// made later do not add cells to it or remove them.
        /// </summary>
        public List<Record> mClearList = new List<Record>(); // 可通行的点
        /// <summary>
        /// Holds one Record per cell, with index = c + r * nCols, so the columns of one row are
        /// adjacent. Decode fills exactly nCols * nRows entries.
        /// </summary>
        public List<Record> mList = new List<Record>();
        /// <summary>
        /// 格子大小
        /// </summary>
        public LFixed boxSize;

        /// <summary>
        /// The grid's origin corner: cell (0,0) starts here, and every cell's x and z are offsets
        /// from minPoint by multiples of BOX_SIZE.
        /// </summary>
        public Vec3 minPoint;
        public Vec3 maxPoint;
        public string mapName;
        public int nCols;
        public int nRows;

        public Record this[int c, int r]
        {
            get
            {
                // There is no bounds check. With nCols = 10, cell (3, 2) maps to index 3 + 20 =
                // 23, and an index outside mList makes the list throw. Call IsOutOfRange first
                // when the input is not known to be inside the grid.
                int index = c + r * nCols;
                return mList[index];
            }
        }

        /// <summary>
        /// Checks the column on its own and then the flattened index. For example, with nCols = 10,
        /// (12, 0) counts as out of range, because column 12 does not exist.
        /// </summary>
        public bool IsOutOfRange(int c, int r)
        {
            if (c < 0 || c >= nCols) return true;
            // Rows are limited only through the list length. With nCols = 10 and 50 records, r = 5
            // gives index 50 or more and is rejected, and any negative r gives a negative index.
            int index = c + r * nCols;
            if (index >= mList.Count || index < 0) return true;
            return false;
        }

        public void SaveToFile(string path)
        {
            using (StreamTool stream = new StreamTool(path, true))
            {
                // Truncates the buffer to zero length before anything is written, so none of the
                // earlier content remains after the new data.
                stream.Buffer.SetLength(0);
                BinaryWriter Out = stream.Out;
                // The write order must match Decode field for field: box size, min and max points,
                // name, column count, row count, then every record.
                Fix.WriteFixed(Out, BOX_SIZE);
                stream.WriteVector3(ref minPoint);
                stream.WriteVector3(ref maxPoint);
                Out.Write(mapName);
                Out.Write(nCols);
                Out.Write(nRows);
                // Records are written in index order, because Decode rebuilds each record's index
                // from its position in the stream.
                for (int i = 0, icount = mList.Count; i < icount; i++)
                {
                    Record record = mList[i];
                    record.Write(stream);
                }

                stream.Flush();
            }
        }

        public StringBuilder DebugInfo(StringBuilder builder = null)
        {
            // If no builder is passed, a new one is created. The builder is returned so that calls
            // can be chained or the text read afterwards.
            if (builder == null) builder = new StringBuilder();
            builder.Append("minPoint：").AppendLine(minPoint.ToString());
            builder.Append("maxPoint：").AppendLine(maxPoint.ToString());
            builder.Append("mapName：").AppendLine(mapName);
            builder.Append("nCols：").AppendLine(nCols.ToString());
            builder.Append("nRows：").AppendLine(nRows.ToString());
            return builder;
        }
        public static MapInfo Decode(string path)
        {
            MapInfo info = new MapInfo();
            byte[] data = Encryption.DecodeFile(path);
            using (StreamTool stream = new StreamTool(data))
            {
                BinaryReader In = stream.In;
                info.boxSize = Fix.ReadFixed(In);
                stream.ReadVector3(ref info.minPoint);
                stream.ReadVector3(ref info.maxPoint);
                info.mapName = In.ReadString();
                info.nCols = In.ReadInt32();
                info.nRows = In.ReadInt32();
                // The record count is the product of the header values. A zero in either dimension
                // gives empty lists, and after that the indexer and IsOutOfRange treat every cell
                // as out of range.
                int icount = info.nCols * info.nRows;
                for (int i = 0; i < icount; i++)
                {
                    // Each record gets its position i as its index, and Row and Col are derived
                    // from that index.
                    Record record = new Record(info, i);
                    record.Read(stream);
                    info.mList.Add(record);
                    // A new record's dynamic state is still zero here, so this test looks only at
                    // the static obstacles just read.
                    if (record.CanWalk())
                    {
                        info.mClearList.Add(record);
                    }
                }
            }
            return info;
        }
        /// <summary>
        /// 地图区域信息
        /// </summary>
        public class Record
        {
            /// <summary>
            /// Supplies nCols, minPoint and mList to the geometry and neighbour code. With a null
            /// parent, Row and Col return -1.
            /// </summary>
            public MapInfo parent;

            public int index;
            /// <summary>
            /// Saved and loaded with the record, but CanWalk does not look at it.
            /// </summary>
            public bool reachable = true;

            /// <summary>
            /// 使用 32 位数据，每 4 位一组表示一种障碍物的计数
            /// 如 0x0F 为墙，0xF0 为边缘
            /// </summary>
            private const int BaseBitCount = 4; //每种障碍物占用的位数
            private const int Wall_Index = 0;   //墙
            private const int Edge_Index = 1;   //边缘
            private const int Obstacle_Index = 2;
            private const int Sunkfence_Index = 3;  //暗墙
            private const int TeamA_Index = 4;
            private const int TeamB_Index = 5;
            private const int Cliff_Index = 6;
            /// <summary>
            /// 15 is the largest count one 4-bit group can hold. Each mask shifts it into its
            /// group: Edge_Mask is 15 &lt;&lt; 4 = 0xF0, Obstacle_Mask is 0xF00 and Cliff_Mask is
            /// 0x0F000000. Bits 28 to 31 lie outside every named mask, and only All_Mask covers
            /// them.
            /// </summary>
            private const uint Max_Count = (1 << BaseBitCount) - 1;

            /// <summary>
            /// 全屏障碍物掩码
            /// </summary>
            public const uint All_Mask = 0xFFFFFFFF;

            /// <summary>
            /// 墙掩码
            /// </summary>
            public const uint Wall_Mask = (Max_Count) << (Wall_Index * BaseBitCount);

            /// <summary>
            /// 边缘掩码
            /// </summary>
            public const uint Edge_Mask = (Max_Count) << (Edge_Index * BaseBitCount);

            /// <summary>
            /// 障碍物掩码
            /// </summary>
            public const uint Obstacle_Mask = (Max_Count) << (Obstacle_Index * BaseBitCount);
            /// <summary>
            /// 暗墙掩码
            /// </summary>
            public const uint Sunkfence_Mask = (Max_Count) << (Sunkfence_Index * BaseBitCount);
            /// <summary>
            /// 我方隐身带掩码
            /// </summary>
            public const uint TeamA_Mask = (Max_Count) << (TeamA_Index * BaseBitCount);
            /// <summary>
            /// 敌方隐身带掩码
            /// </summary>
            public const uint TeamB_Mask = (Max_Count) << (TeamB_Index * BaseBitCount);
            /// <summary>
            /// 高地 上面空
            /// </summary>
            public const uint Cliff_Mask = (Max_Count) << (Cliff_Index * BaseBitCount);
            /// <summary>
            /// 墙偏移
            /// </summary>
            private const int Wall_Offset = Wall_Index * BaseBitCount; //0

            /// <summary>
            /// 边缘偏移
            /// </summary>
            private const int Edge_Offset = Edge_Index * BaseBitCount; //4

            /// <summary>
            /// 障碍物偏移
            /// </summary>
            private const int Obstacle_Offset = Obstacle_Index * BaseBitCount; //8

            private const int Sunkfence_Offset = Sunkfence_Index * BaseBitCount; //12
            private const int TeamA_Offset = TeamA_Index * BaseBitCount; //16
            private const int TeamB_Offset = TeamB_Index * BaseBitCount; //20
            private const int Cliff_Offset = Cliff_Index * BaseBitCount; //24
            /// <summary>
            /// 墙的值
            /// </summary>
            private const uint Wall_Value = 1;

            /// <summary>
            /// 边缘的值
            /// </summary>
            private const uint Edge_Value = (1 << Edge_Offset); 

            /// <summary>
            /// 障碍物的值
            /// </summary>
            private const uint Obstacle_Value = (1 << Obstacle_Offset);  

            /// <summary>
            /// Each value is a 1 in the lowest bit of its group, so adding it raises that group's
            /// count by one. For example, two obstacles and one wall give 0x200 + 0x1 = 0x201.
            /// </summary>
            private const uint Sunkfence_Value = (1 << Sunkfence_Offset);  
            private const uint TeamA_Value = (1 << TeamA_Offset);  
            private const uint TeamB_Value = (1 << TeamB_Offset);  
            private const uint Cliff_Value = (1 << Cliff_Offset);  
            /// <summary>
            /// 静态障碍物的值
            /// </summary>
            private uint Static_State;

            /// <summary>
            /// 动态障碍物的值
            /// </summary>
            private uint Dynamic_State;


            /// <summary>
            /// Both layers start at zero, so a new record counts as walkable until Read or an Add
            /// call changes that.
            /// </summary>
            public Record(MapInfo parent, int index)
            {
                this.parent = parent;
                this.index = index;
                Static_State = 0;
                Dynamic_State = 0;
            }
            #region debug
            public void DrawLine(float y,float duration = 0)
            {
                Vec3 min = this.Min;
                Vec3 max = this.Max;
                // Pulls every edge 0.05 inward, so the outlines of neighbouring cells stay apart
                // instead of sharing one line.
                LFixed offset = ((LFixed)5) / ((LFixed)100);
                min.x += offset;
                min.z += offset;
                max.x -= offset;
                max.z -= offset;
                Color c;
                // Each colour except white and red means exactly one kind is present. Gray passes
                // only when masking out walls leaves nothing, so the cell holds walls and nothing
                // else; black means edges only, and so on down the chain. Blue accepts TeamA,
                // TeamB or both. Red covers cliffs and any mix of kinds.
                if (this.CanWalk()) c = Color.white;
                else if (this.CanWalk(~Record.Wall_Mask)) c = Color.gray;  //天空墙
                else if (this.CanWalk(~Record.Edge_Mask)) c = Color.black;
                else if (this.CanWalk(~Record.Obstacle_Mask)) c = Color.yellow;
                else if (this.CanWalk(~Record.Sunkfence_Mask)) c = Color.green;
                else if (this.CanWalk(~(Record.TeamA_Mask | Record.TeamB_Mask))) c = Color.blue;
                else c = Color.red;
                // Draws the four sides of the rectangle at height y, going round from the min
                // corner.
                Vector3 v1, v2;
                v1 = new Vector3((float)min.x, y, (float)min.z);
                v2 = new Vector3((float)max.x, y, (float)min.z);
                Debug.DrawLine(v1, v2, c, duration);

                v1 = new Vector3((float)max.x, y, (float)min.z);
                v2 = new Vector3((float)max.x, y, (float)max.z);
                Debug.DrawLine(v1, v2, c, duration);

                v1 = new Vector3((float)max.x, y, (float)max.z);
                v2 = new Vector3((float)min.x, y, (float)max.z);
                Debug.DrawLine(v1, v2, c, duration);

                v1 = new Vector3((float)min.x, y, (float)max.z);
                v2 = new Vector3((float)min.x, y, (float)min.z);
                Debug.DrawLine(v1, v2, c, duration);
            }
            /// <summary>
            /// Same outline as DrawLine, but with no inset, a colour chosen by the caller and
            /// Debug.DrawLine's default duration.
            /// </summary>
            public void DrawLine2(float y, Color c)
            {
                Vector3 v1, v2;
                v1 = new Vector3((float)Min.x, y, (float)Min.z);
                v2 = new Vector3((float)Max.x, y, (float)Min.z);
                Debug.DrawLine(v1, v2, c);

                v1 = new Vector3((float)Max.x, y, (float)Min.z);
                v2 = new Vector3((float)Max.x, y, (float)Max.z);
                Debug.DrawLine(v1, v2, c);

                v1 = new Vector3((float)Max.x, y, (float)Max.z);
                v2 = new Vector3((float)Min.x, y, (float)Max.z);
                Debug.DrawLine(v1, v2, c);

                v1 = new Vector3((float)Min.x, y, (float)Max.z);
                v2 = new Vector3((float)Min.x, y, (float)Min.z);
                Debug.DrawLine(v1, v2, c);
            }
            #endregion

            /// <summary>
            /// 相邻区域
            /// </summary>
            /// <param name="L"></param>
            public void GetSurrounds(List<Record> L)
            {
                // The caller's list is cleared and then filled, so one list can be reused across
                // calls. Up to four direct neighbours are added, with no diagonals.
                L.Clear();
                // The neighbour one row back is nCols lower in the index. It is missing only for
                // cells in row 0.
                var index = this.index - parent.nCols;
                if (index >= 0)
                {
                    L.Add(parent.mList[index]);
                }

                index = this.index + parent.nCols;
                if (index < parent.mList.Count)
                {
                    L.Add(parent.mList[index]);
                }

                index = this.index - 1;
                // Column 0 has no left neighbour. With nCols = 10, index 20 would otherwise pick
                // up 19, the last cell of the row before.
                if (index >= 0 && this.index % parent.nCols != 0)
                {
                    L.Add(parent.mList[index]);
                }
                index = this.index + 1;
                // The last column has no right neighbour. With nCols = 10, index 19 would reach
                // 20, and because 20 % 10 == 0 the cell is skipped.
                if (index < parent.mList.Count && index % parent.nCols != 0)
                {
                    L.Add(parent.mList[index]);
                }
            }

            /// <summary>
            /// 返回障碍物状态
            /// </summary>
            public uint state
            {
                // The layers are added, not OR-ed, so their counts combine. A static wall and a
                // dynamic wall give 2 in the wall group, and removing one still leaves the cell
                // blocked.
                get { return Static_State + Dynamic_State; }
            }

            #region 动态障碍物处理

            /// <summary>
            /// 重置障碍物状态
            /// </summary>
            public void ResetDynamicState()
            {
                // Clears run-time obstacles only. The static counts loaded from the file stay in
                // place.
                Dynamic_State = 0;
            }
            /// <summary>
            /// Routes to Add or Sub for the same tag and layer, so the same call site can place an
            /// obstacle and later remove it.
            /// </summary>
            public void AddOrSub(bool isAdd, E_TagI tag,bool isDynamic)
            {
                if (isAdd)
                {
                    Add(tag, isDynamic);
                }
                else
                {
                    Sub(tag, isDynamic);
                }
            }
            public void Add(string tag, bool isDynamic)
            {
                // Tags that match no case are ignored and leave the state unchanged.
                switch (tag)
                {
                    case "zhangai":
                        AddObstacle(isDynamic);
                        break;
                    case "qiang": 
                        AddWall(isDynamic);
                        break;
                    case "bianjie":
                        AddEdge(isDynamic);
                        break;
                    case "AiQiang":
                        AddSunkfence(isDynamic);
                        break;
                    case "ZhenyingA":
                        AddTeamA(isDynamic);
                        break;
                    case "ZhenyingB":
                        AddTeamB(isDynamic);
                        break;
                    case "Cliff":
                        AddCliff(isDynamic);
                        break;

                }

            }
            public void Add(E_TagI tag, bool isDynamic)
            {
                // Enum values that have no case here do nothing.
                switch (tag)
                {
                    case E_TagI.OBSTACLE:
                        AddObstacle(isDynamic);
                        break;
                    case E_TagI.WALL:
                        AddWall(isDynamic);
                        break;
                    case E_TagI.EDGE:
                        AddEdge(isDynamic);
                        break;
                    case E_TagI.SUNKEN:
                        AddSunkfence(isDynamic);
                        break;
                    case E_TagI.TEAM_A:
                        AddTeamA(isDynamic);
                        break;
                    case E_TagI.TEAM_B:
                        AddTeamB(isDynamic);
                        break;
                    case E_TagI.CLIFF:
                        AddCliff(isDynamic);
                        break;
                }

            }
            /// <summary>
            /// 添加墙
            /// </summary>
            public void AddWall(bool isDynamic)
            {
                // Each call adds 1 to the wall count in the chosen layer. A group holds up to 15,
                // so a sixteenth wall in one layer carries into the edge group.
                if (isDynamic)
                {
                    Dynamic_State += Wall_Value;
                }
                else
                {
                    Static_State += Wall_Value;
                }
            }

            /// <summary>
            /// 添加边缘
            /// </summary>
            public void AddEdge(bool isDynamic)
            {
                if (isDynamic)
                {
                    Dynamic_State += Edge_Value;
                }
                else
                {
                    Static_State += Edge_Value;
                }
            }

            /// <summary>
            /// 添加障碍物
            /// </summary>
            public void AddObstacle(bool isDynamic)
            {
                if (isDynamic)
                {
                    Dynamic_State += Obstacle_Value;
                }
                else
                {
                    Static_State += Obstacle_Value;
                }
            }

            /// <summary>
            /// Works like the other Add methods, but on the group at bit 12.
            /// </summary>
            public void AddSunkfence(bool isDynamic)
            {
                if (isDynamic)
                {
                    Dynamic_State += Sunkfence_Value;
                }
                else
                {
                    Static_State += Sunkfence_Value;
                }
            }
            public void AddTeamA(bool isDynamic)
            {
                if (isDynamic)
                {
                    Dynamic_State += TeamA_Value;
                }
                else
                {
                    Static_State += TeamA_Value;
                }
            }
            public void AddTeamB(bool isDynamic)
            {
                if (isDynamic)
                {
                    Dynamic_State += TeamB_Value;
                }
                else
                {
                    Static_State += TeamB_Value;
                }
            }
            public void AddCliff(bool isDynamic)
            {
                if (isDynamic)
                {
                    Dynamic_State += Cliff_Value;
                }
                else
                {
                    Static_State += Cliff_Value;
                }
            }

            /// <summary>
            /// Mirrors Add(E_TagI) and ignores the same unhandled values. There is no string
            /// overload for removal.
            /// </summary>
            public void Sub(E_TagI tag, bool isDynamic)
            {
                switch (tag)
                {
                    case E_TagI.OBSTACLE:
                        SubObstacle(isDynamic);
                        break;
                    case E_TagI.WALL:
                        SubWall(isDynamic);
                        break;
                    case E_TagI.EDGE:
                        SubEdge(isDynamic);
                        break;
                    case E_TagI.SUNKEN:
                        SubSunkfence(isDynamic);
                        break;
                    case E_TagI.TEAM_A:
                        SubTeamA(isDynamic);
                        break;
                    case E_TagI.TEAM_B:
                        SubTeamB(isDynamic);
                        break;
                    case E_TagI.CLIFF:
                        SubCliff(isDynamic);
                        break;
                }

            }
            /// <summary>
            /// 删除墙
            /// </summary>
            public void SubWall(bool isDynamic)
            {
                // Each call is meant to undo one earlier AddWall made with the same isDynamic
                // value, so that each layer's count stays in step with what was placed.
                if (isDynamic)
                {
                    Dynamic_State -= Wall_Value;
                }
                else
                {
                    Static_State -= Wall_Value;
                }
            }

            /// <summary>
            /// 删除边缘
            /// </summary>
            public void SubEdge(bool isDynamic)
            {
                if (isDynamic)
                {
                    Dynamic_State -= Edge_Value;
                }
                else
                {
                    Static_State -= Edge_Value;
                }
            }

            /// <summary>
            /// 删除障碍物
            /// </summary>
            public void SubObstacle(bool isDynamic)
            {
                if (isDynamic)
                {
                    Dynamic_State -= Obstacle_Value;
                }
                else
                {
                    Static_State -= Obstacle_Value;
                }
            }

            public void SubSunkfence(bool isDynamic)
            {
                if (isDynamic)
                {
                    Dynamic_State -= Sunkfence_Value;
                }
                else
                {
                    Static_State -= Sunkfence_Value;
                }
            }
            public void SubTeamA(bool isDynamic)
            {
                if (isDynamic)
                {
                    Dynamic_State -= TeamA_Value;
                }
                else
                {
                    Static_State -= TeamA_Value;
                }
            }
            public void SubTeamB(bool isDynamic)
            {
                if (isDynamic)
                {
                    Dynamic_State -= TeamB_Value;
                }
                else
                {
                    Static_State -= TeamB_Value;
                }
            }
            public void SubCliff(bool isDynamic)
            {
                if (isDynamic)
                {
                    Dynamic_State -= Cliff_Value;
                }
                else
                {
                    Static_State -= Cliff_Value;
                }
            }

            /// <summary>
            /// 判断整个区域是否允许通过
            ///
            /// 为 0 则区域内不存在障碍，允许通过
            /// </summary>
            /// <returns></returns>
            public bool CanWalk()
            {
                // Any nonzero count blocks the cell, in either layer and in any group, including
                // bits outside the named masks.
                return state == 0 ;
            }
            /// <summary>
            /// 区域是否允许通过
            /// </summary>
            /// <param name="mask">掩码</param>
            /// <returns></returns>
            public bool CanWalk(uint mask)
            {
                // A set mask bit means that kind blocks. For example, one TeamA count (0x10000)
                // tested with ~TeamA_Mask gives 0, so the cell is walkable if TeamA is ignored.
                return (state & mask) == 0;
            }

            #endregion

            #region 读取属性

            /// <summary>
            /// 最小坐标
            /// </summary>
            public Vec3 Min
            {
                get
                {
                    // For example, with minPoint.x = 0 and Col = 3, Min.x is 3.6 and Max.x is 4.8.
                    // The y value is always zero.
                    return new Vec3(parent.minPoint.x + MapInfo.BOX_SIZE * Col, LFixed.zero, parent.minPoint.z + MapInfo.BOX_SIZE * Row);
                }
            }

            /// <summary>
            /// 最大坐标
            /// </summary>
            public Vec3 Max
            {
                get
                {
                    return new Vec3(parent.minPoint.x + MapInfo.BOX_SIZE * (Col + 1), LFixed.zero, parent.minPoint.z + MapInfo.BOX_SIZE * (Row + 1));
                }
            }

            /// <summary>
            /// 地图区域的中心点
            /// </summary>
            public Vec3 Center
            {
                get
                {
                    // Equals Min plus half a cell on each axis. For Col = 3 with minPoint.x = 0, x
                    // is 3.6 + 0.6 = 4.2.
                    return new Vec3(parent.minPoint.x + MapInfo.BOX_SIZE * Col + MapInfo.HALF_BOX_SIZE, LFixed.zero, parent.minPoint.z + MapInfo.BOX_SIZE * Row + MapInfo.HALF_BOX_SIZE);
                }
            }
            public void CalPos()
            {
                var min = parent.minPoint;
                var ipa = Col;
                var ipx = Row;
            }
            public void CalRect(KRectInfo rect)
            {
                rect.a = Min;
                // The corners go round the cell in order: a is (min x, min z), b is (max x, min
                // z), c is (max x, max z) and d is (min x, max z).
                rect.b = rect.a + Vec3.right * MapInfo.BOX_SIZE;
                rect.c = Max;
                rect.d = Min + Vec3.forward * MapInfo.BOX_SIZE;
                // The bounds come from the opposite corners a and c.
                rect.boundArea.xMin = rect.a.x;
                rect.boundArea.xMax = rect.c.x;
                rect.boundArea.zMin = rect.a.z;
                rect.boundArea.zMax = rect.c.z;
            }
            /// <summary>
            /// 地图区域的行索引
            /// </summary>
            public int Row
            {
                get
                {
                    if (parent == null) return -1;
                    // Division of the index gives the row and the remainder gives the column. A
                    // zero nCols with a set parent makes these throw DivideByZeroException.
                    return index / parent.nCols;
                }
            }

            /// <summary>
            /// 地图区域的列索引
            /// </summary>
            public int Col
            {
                get
                {
                    if (parent == null) return -1;
                    return index % parent.nCols;
                }
            }
            #endregion

            public void Read(StreamTool st)
            {
                BinaryReader In = st.In;
                // Only the static layer is read from the stream. The dynamic layer keeps whatever
                // value it already has.
                Static_State = In.ReadUInt32();
                reachable = In.ReadBoolean();
            }

            public void Write(StreamTool st)
            {
                BinaryWriter Out = st.Out;
                // The dynamic layer is not written, so run-time obstacles are not saved to the
                // file.
                Out.Write(Static_State);
                Out.Write(reachable);
            }

            public StringBuilder DebugInfo(StringBuilder builder)
            {
                if (builder == null) builder = new StringBuilder();
                builder.Append("index：").AppendLine(index.ToString());
                builder.Append("Row：").AppendLine(Row.ToString());
                builder.Append("Col：").AppendLine(Col.ToString());
                // Prints the summed state of both layers, not each layer on its own.
                builder.Append("states：").AppendLine(state.ToString());
                builder.Append("Reachable: ").AppendLine(reachable.ToString());
                return builder;
            }
        }
    }
}
