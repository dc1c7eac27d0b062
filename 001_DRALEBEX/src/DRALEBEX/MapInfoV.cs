/*
 * Holds a second grid of cells 0.5 units wide, with one type byte and one angle per cell, both
 * stored row-major. The grid has two parallel origins: float min and max for the Vector3 lookups
 * and drawing, and fixed-point LMin and LMax for IndexAt and LPosAt. Create reads
 * "<mapName>_V.bytes" from the persistent path through Encryption.DecodeFile and hands it to
 * Decode; Encode writes the same layout back. Lookups outside the grid return 0 instead of
 * throwing.
 */
using System.IO;
using UnityEngine;
namespace DRALEBEX
{
    /// <summary>
    /// 垂直地图
    /// </summary>
    public class MapInfoV : IEncodable
    {
        /// <summary>
        /// The same cell size in two numeric forms. The fixed-point methods use LUNIT, and the
        /// float methods use UNIT.
        /// </summary>
        public static LFixed LUNIT = Fix.ToFix(0.5f);
        public const float UNIT = 0.5f;
        public readonly bool NeedDrawLine = false; 

        /// <summary>
        /// 行数
        /// </summary>
        public int rows;
        /// <summary>
        /// 列数
        /// </summary>
        public int cols;
        /// <summary>
        /// One type byte per cell at index r * cols + c, where 0 means nothing is there. The angles
        /// array uses the same layout.
        /// </summary>
        public byte[] data;
        /// <summary>
        /// 角度
        /// </summary>
        public ushort[] angles;
        public Vector3 min;
        public Vector3 max;
        /// <summary>
        /// 服务端 最小值
        /// </summary>
        public Vec3 LMin;
        /// <summary>
        /// 服务端 最大值
        /// </summary>
        public Vec3 LMax;

        /// <summary>
        /// 获取坐标上的障碍物类型
        /// </summary>
        /// <param name="pos"></param>
        /// <returns></returns>
        public byte TypeAt(ref Vector3 pos)
        {
            // The cast truncates toward zero, giving the cell that contains the point. Values
            // between -1 and 0 truncate to 0, so slightly
            // negative offsets still map to column 0.
            int col = (int)((pos.x - min.x) / UNIT);
            // Points outside the grid return 0, the same value as an empty cell, so callers cannot
            // tell the two apart.
            if (col < 0) return 0;
            if (col >= cols) return 0;
            int row = (int)((pos.z - min.z) / UNIT);
            if (row < 0) return 0;
            if (row >= rows) return 0;
            return data[row * cols + col];
        }

        /// <summary>
        /// 获取列行上的障碍物类型
        /// </summary>
        /// <param name="c"></param>
        /// <param name="r"></param>
        /// <returns></returns>
        public byte TypeAt(int c, int r)
        {
            // Bad coordinates return 0 instead of throwing.
            if (c < 0 || c >= cols) return 0;
            if (r < 0 || r >= rows) return 0;
            return data[r * cols + c];
        }

        /// <summary>
        /// 通过位置得到列行
        /// </summary>
        /// <param name="pos"></param>
        /// <param name="x"></param>
        /// <param name="z"></param>
        public void IndexAt(ref Vec3 pos, out int x, out int z)
        {
            // Floors to the cell that contains the point and does no bounds check, so the result
            // can be negative or at least rows/cols.
            x = ((pos.x - LMin.x) / LUNIT).floor;
            z = ((pos.z - LMin.z) / LUNIT).floor;
        }

        /// <summary>
        /// 列行得到位置
        /// </summary>
        /// <param name="c"></param>
        /// <param name="r"></param>
        /// <returns></returns>
        public Vec3 LPosAt(int c, int r)
        {
            // Gives the cell centre in fixed point. For c = 4, x = LMin.x + 4.5 * 0.5 = LMin.x +
            // 2.25. The y value keeps its default.
            return new Vec3()
            {
                x = LMin.x+ (c+ LFixed._05)* LUNIT,
                z = LMin.z + (r+LFixed._05)* LUNIT,
            };
        }
        /// <summary>
        /// 列行得到位置
        /// </summary>
        /// <param name="c"></param>
        /// <param name="r"></param>
        /// <returns></returns>
        public Vector3 PosAt(int c, int r)
        {
            // The float counterpart of LPosAt, built from min instead of LMin.
            return new Vector3()
            {
                x = (c +0.5f) * UNIT + min.x,
                z = (r +0.5f) * UNIT + min.z,
            };
        }

        /// <summary>
        /// 获取列行上的角度
        /// </summary>
        /// <param name="c"></param>
        /// <param name="r"></param>
        /// <returns></returns>
        public ushort AngleAt(int c, int r)
        {
            // Returns 0 outside the grid, and a stored 0 also means no angle.
            if (c < 0 || c >= cols) return 0;
            if (r < 0 || r >= rows) return 0;
            return angles[r * cols + c];
        }


        #region debug
        /// <summary>
        /// 画线
        /// </summary>
        public void DrawLine()
        {
            for (int i = 0, icount = data.Length; i < icount; i++)
            {
                byte value = data[i];
                // Empty cells and any type without a case below are skipped.
                if (value == 0) continue;
                E_TagI type = (E_TagI)value;
                Color c = Color.white;
                switch (type)
                {
                    case E_TagI.WALL:
                        c = Color.blue;
                        break;
                    case E_TagI.SUNKEN:
                        c = Color.yellow;
                        break;
                    case E_TagI.HIDE_A:
                        c = Color.green;
                        break;
                    case E_TagI.HIDE_B:
                        c = Color.red;
                        break;
                    default:
                        continue;
                }
                int col = i % cols;
                int row = i / cols;
                float x = min.x + col * UNIT + UNIT * 0.5f;
                float z = min.z + row * UNIT + UNIT * 0.5f;
                Vector3 v1, v2;
                // Draws the four sides of a one-unit square at height 10, with one corner at the
                // cell centre.
                v1 = new Vector3(x, 10, z);
                v2 = v1 + Vector3.right * UNIT;
                Debug.DrawLine(v1, v2, c);
                v2 = v1 + Vector3.forward * UNIT;
                Debug.DrawLine(v1, v2, c);
                v1 = v2 + Vector3.right * UNIT;
                Debug.DrawLine(v1, v2, c);
                v2 = v1 + Vector3.back * UNIT;
                Debug.DrawLine(v1, v2, c);
            }
        }

        public void DrawAngle()
        {
            for (int i = 0, icount = angles.Length; i < icount; i++)
            {
                int col = i % cols;
                int row = i / cols;
                Vector3 v1 = PosAt(col, row);
                v1.y = 10;
                ushort angle = angles[i];
                if (angle > 0)
                {
                    Quaternion q = Quaternion.Euler(0, angle / 2f, 0);
                    Vector3 v2 = q * Vector3.forward * 0.1f + v1;
                    Vector3 v3 = v1 - q * Vector3.forward * 0.1f;
                    Debug.DrawLine(v3, v2, Color.red, 100);
                }
            }
        }


        /// <summary>
        /// 创建垂直地形数据
        /// </summary>
        /// <param name="mapName"></param>
        /// <returns></returns>
        public static MapInfoV Create(string mapName)
        {
            MapInfoV self = null;
            string path = DirTool.PersistantPath;
            string filePath = path + "/" + mapName + "_V.bytes";
            // Returns null when the file does not exist, so callers must handle a map without this
            // data.
            if (!System.IO.File.Exists(filePath))
            {
                return self;
            }
            byte[] buffer = Encryption.DecodeFile(filePath);
            using (DRALEBEX.StreamTool st = new DRALEBEX.StreamTool(buffer))
            {
                self = new MapInfoV();
                // Rewinds to the start so Decode reads the header from the first byte.
                st.Position = 0;
                self.Decode(st.In);
            }
            return self;
        }
        #endregion

        #region 辅助
        /// <summary>
        /// 墙壁个数
        /// </summary>
        public int WallCount
        {
            get
            {
                int count = 0;
                // Counts cells whose byte equals 1. Each read scans the whole grid. The three
                // counters below work the same way with 5, 15 and 16.
                for (int i = 0, icount = data.Length; i < icount; i++)
                {
                    if (data[i] == 1)
                    {
                        count++;
                    }
                }
                return count;
            }
        }
        /// <summary>
        /// 暗墙个数
        /// </summary>
        public int SunkenCount
        {
            get
            {
                int count = 0;
                for (int i = 0, icount = data.Length; i < icount; i++)
                {
                    if (data[i] == 5)
                    {
                        count++;
                    }
                }
                return count;
            }
        }
        /// <summary>
        /// 我方隐身个数
        /// </summary>
        public int HideACount
        {
            get
            {
                int count = 0;
                for (int i = 0, icount = data.Length; i < icount; i++)
                {
                    if (data[i] == 15)
                    {
                        count++;
                    }
                }
                return count;
            }
        }
        /// <summary>
        /// 敌方隐身个数
        /// </summary>
        public int HideBCount
        {
            get
            {
                int count = 0;
                for (int i = 0, icount = data.Length; i < icount; i++)
                {
                    if (data[i] == 16)
                    {
                        count++;
                    }
                }
                return count;
            }
        }
        #endregion

        public void Decode(BinaryReader In)
        {
            // The read order is rows, cols, four floats, the two fixed-point corners, then rows *
            // cols type bytes followed by the same number of 16-bit angles.
            rows = In.ReadInt32();
            cols = In.ReadInt32();
            // Only x and z are read. The y parts of min and max keep their previous values.
            min.x = In.ReadSingle();
            min.z = In.ReadSingle();
            max.x = In.ReadSingle();
            max.z = In.ReadSingle();
            StreamExt.ReadVec3(In, ref LMin);
            StreamExt.ReadVec3(In, ref LMax);
            int icount = rows * cols;
            data = new byte[icount];
            angles = new ushort[icount];
            for (int i = 0; i < icount; i++)
            {
                data[i] = In.ReadByte();
            }
            for (int i = 0; i < icount; i++)
            {
                angles[i] = In.ReadUInt16();
            }
        }

        public void Encode(BinaryWriter Out)
        {
            Out.Write(rows);
            Out.Write(cols);
            Out.Write(min.x);
            Out.Write(min.z);
            Out.Write(max.x);
            Out.Write(max.z);
            StreamExt.WriteVec3(Out, ref LMin);
            StreamExt.WriteVec3(Out, ref LMax);
            // Writes the actual array lengths, which must equal rows * cols for Decode to read the
            // data back in step.
            for (int i = 0, count = data.Length; i < count; i++)
            {
                Out.Write(data[i]);
            }
            for (int i = 0, count = angles.Length; i < count; i++)
            {
                Out.Write(angles[i]);
            }
        }
    }
}
