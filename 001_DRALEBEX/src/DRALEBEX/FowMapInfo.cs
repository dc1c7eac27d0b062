/*
 * Holds a fog-of-war grid loaded from a per-map bytes file and converts world positions into cell
 * indices. Create decodes the file through Decode, which fills the grid size, the XZ bounds, their
 * fixed-point copies and two row-major byte arrays of fowRows*fowCols entries; Encode writes the
 * same layout back. The GetFowCoordinate overloads map a float or fixed-point position to a
 * column, row and flat index, and the two Draw methods outline non-empty cells with timed debug
 * lines in the Scene view.
 */
using System.IO;
using UnityEngine;
namespace DRALEBEX
{

    /// <summary>
    /// 战争迷雾地图数据结构
    /// </summary>
    public class FowMapInfo : IEncodable
    {
        /// <summary>
        /// 一个格子的长度。注意：必须能被Kernal.UnitLength整除
        /// </summary>
        public const float Fow_Unit_Length = 1.2f;
        /// <summary>
        /// Fixed-point copy of the cell length, used by the Vec3 overloads of GetFowCoordinate so
        /// their cell math stays in fixed point.
        /// </summary>
        public static readonly LFixed Fow_Unit_Length_LFixed = Fix.ToFix(Fow_Unit_Length);//1.2
        /// <summary>
        /// 行数
        /// </summary>
        public int fowRows;
        /// <summary>
        /// 列数
        /// </summary>
        public int fowCols;

        /// <summary>
        /// 地图数据。
        /// 由非草地遮挡物的数据组成
        /// </summary>
        public byte[] fowData;

        /// <summary>
        /// 草地遮挡物数据
        /// </summary>
        public byte[] fowGrassData;

        /// <summary>
        /// Only x and z are read from and written to the file; y is not stored.
        /// </summary>
        public Vector3 min;//战争迷雾的绝对min值
        public Vector3 max;//战争迷雾的绝对max值
        /// <summary>
        /// Fixed-point copies of min and max, refreshed by Decode; the Vec3 overloads of
        /// GetFowCoordinate measure offsets from lFixedMin, so it must agree with min.
        /// </summary>
        public Vec3 lFixedMin;
        public Vec3 lFixedMax;

        public FowMapInfo()
        {

        }

        /// <summary>
        /// Outlines each fowData cell tagged wall, sunken, obstacle or grass in its own color, as a
        /// square at height 10 that stays visible for 10 seconds; any other tag is skipped.
        /// </summary>
        public void DrawFogOfWarLine()
        {
            for (int i = 0, size = fowData.Length; i < size; ++i)
            {
                byte data = fowData[i];
                E_TagI tag = (E_TagI)data;
                Color c = Color.white;
                switch (tag)
                {
                    case E_TagI.WALL: c = Color.blue; break;
                    case E_TagI.SUNKEN: c = Color.yellow; break;
                    case E_TagI.OBSTACLE: c = Color.magenta; break;
                    case E_TagI.GRASS: c = Color.green; break;
                    default: continue;
                }
                // Cells are row-major: with fowCols = 10, index 12 is column 2, row 1, and its
                // center x is min.x + 2*1.2 + 0.6 = min.x + 3.0.
                int coordX = i % fowCols;
                int coordY = i / fowCols;
                float wx = min.x + coordX * Fow_Unit_Length + Fow_Unit_Length * 0.5f;
                float wz = min.z + coordY * Fow_Unit_Length + Fow_Unit_Length * 0.5f;
                Vector3 center = new Vector3(wx, 10, wz);
                float l = Fow_Unit_Length * 0.5f;
                // The four corners of the cell square, half a cell away from the center along x
                // and z.
                Vector3 s = center + Vector3.left*l + Vector3.back*l;
                Vector3 h = center + Vector3.left*l + Vector3.forward*l;
                Vector3 t = center + Vector3.right*l + Vector3.back*l;
                Vector3 r = center + Vector3.right*l + Vector3.forward*l;
                Debug.DrawLine(s,h,c,10);
                Debug.DrawLine(s,t,c,10);
                Debug.DrawLine(h,r,c,10);
                Debug.DrawLine(t,r,c,10);
            }
        }

        /// <summary>
        /// Same outline as DrawFogOfWarLine but driven by fowGrassData: any non-zero byte is drawn
        /// green, zero means no grass in that cell.
        /// </summary>
        public void DrawFogOfWarGrassLine()
        {
            
            for (int i = 0, size = fowGrassData.Length; i < size; ++i)
            {
                byte data = fowGrassData[i];
                if (data == 0)
                {
                    continue;
                }
                Color c = Color.green;
                c.a = 1;
                int coordX = i % fowCols;
                int coordY = i / fowCols;
                float wx = min.x + coordX * Fow_Unit_Length + Fow_Unit_Length * 0.5f;
                float wz = min.z + coordY * Fow_Unit_Length + Fow_Unit_Length * 0.5f;
                Vector3 center = new Vector3(wx, 10, wz);
                float l = Fow_Unit_Length * 0.5f;
                Vector3 s = center + Vector3.left * l + Vector3.back * l;
                Vector3 h = center + Vector3.left * l + Vector3.forward * l;
                Vector3 t = center + Vector3.right * l + Vector3.back * l;
                Vector3 r = center + Vector3.right * l + Vector3.forward * l;
                Debug.DrawLine(s, h, c, 10);
                Debug.DrawLine(s, t, c, 10);
                Debug.DrawLine(h, r, c, 10);
                Debug.DrawLine(t, r, c, 10);
            }

        }
        /// <summary>
        /// Returns null when the map's _Fow.bytes file is absent from the persistent path;
        /// otherwise decodes the file's bytes from the start of a fresh stream into a new instance.
        /// </summary>
        public static FowMapInfo Create(string mapName)
        {
            FowMapInfo fow = null;
            string dir = DirTool.PersistantPath;
            string path = dir + "/" + mapName + "_Fow.bytes";
            if(!File.Exists(path))
            {
                return null;
            }
            byte[] stData = Encryption.DecodeFile(path);
            using(var st = new StreamTool(stData))
            {
                fow = new FowMapInfo();
                st.Position = 0;
                fow.Decode(st.In);
            }
            return fow;
        }

        /// <summary>
        /// Reads the layout that Encode writes: rows, cols, min.x, min.z, max.x, max.z, then
        /// rows*cols bytes of fowData followed by rows*cols bytes of fowGrassData.
        /// </summary>
        public void Decode(BinaryReader In)
        {

            fowRows = In.ReadInt32();
            fowCols = In.ReadInt32();

            min.x = In.ReadSingle();
            min.z = In.ReadSingle();
            max.x = In.ReadSingle();
            max.z = In.ReadSingle();
            lFixedMin = (Vec3)min;
            lFixedMax = (Vec3)max;

            int count = fowRows * fowCols;
            int dist = fowRows * fowCols;
            fowData = new byte[dist];
            for (int i = 0; i < dist; ++i)
            {
                fowData[i] = In.ReadByte();
            }
            fowGrassData = new byte[dist];
            for(int i =0 ; i < dist; ++i)
            {
                fowGrassData[i] = In.ReadByte();
            }
            
        }

        /// <summary>
        /// Writes each array at its current length, so a round trip through Decode only lines up
        /// when both arrays hold exactly fowRows*fowCols bytes.
        /// </summary>
        public void Encode(BinaryWriter Out)
        {
            Out.Write(fowRows);
            Out.Write(fowCols);
            Out.Write(this.min.x);
            Out.Write(this.min.z);
            Out.Write(this.max.x);
            Out.Write(this.max.z);
            for (int i = 0; i < fowData.Length; ++i)
            {
                Out.Write(fowData[i]);
            }
            for(int i =0 ; i < fowGrassData.Length; ++i)
            {
                Out.Write(fowGrassData[i]);
            }

        }

        public bool GetFowCoordinate(Vec3 pos, out int coordinate)
        {
            int x, y;
            return GetFowCoordinate(pos, out coordinate, out x, out y);
        }
        /// <summary>
        /// Fixed-point lookup; on any failure all three outputs are -1 and the result is false.
        /// With lFixedMin at the origin and fowCols = 10, pos (3.0, _, 1.3) gives floor(3.0/1.2) =
        /// 2 and floor(1.3/1.2) = 1, so coordinate = 1*10 + 2 = 12.
        /// </summary>
        public bool GetFowCoordinate(Vec3 pos, out int coordinate, out int coordX, out int coordY)
        {
            coordinate = -1;
            coordX = -1;
            coordY = -1;
            LFixed offsetX = pos.x - lFixedMin.x;
            LFixed offsetZ = pos.z - lFixedMin.z;

            // Positions with x or z below the grid origin are rejected before dividing.
            if (offsetX < 0 || offsetZ < 0)
            {
                return false;
            }
            coordX = (offsetX / Fow_Unit_Length_LFixed).floor;
            coordY = (offsetZ / Fow_Unit_Length_LFixed).floor;
            if (coordX < 0 || coordX >= fowCols || coordY < 0 || coordY >= fowRows)
            {
                return false;
            }

            coordinate = coordY * fowCols + coordX;

            // Also rejects a flat index past the end of fowData, which can only happen if fowData
            // is shorter than fowRows*fowCols.
            if (coordinate < 0 || coordinate >= fowData.Length)
            {
                coordinate = -1;
                coordX = -1;
                coordY = -1;
                return false;
            }

            return true;
        }

        public bool GetFowCoordinate(Vector3 pos, out int coordinate)
        {
            int x, y;
            return GetFowCoordinate(pos, out coordinate, out x, out y);
        }

        /// <summary>
        /// Float counterpart of the fixed-point lookup, measuring from min instead of lFixedMin and
        /// flooring with Mathf.FloorToInt; the two agree as long as both origins match.
        /// </summary>
        public bool GetFowCoordinate(Vector3 pos, out int coordinate, out int coordX, out int coordY)
        {
            coordinate = -1;
            coordX = -1;
            coordY = -1;
            float offsetX = pos.x - min.x;
            float offsetZ = pos.z - min.z;

            if(offsetX < 0 || offsetZ < 0)
            {
                return false;
            }
            coordX = Mathf.FloorToInt(offsetX / Fow_Unit_Length);
            coordY = Mathf.FloorToInt(offsetZ / Fow_Unit_Length);
            if(coordX < 0 || coordX >= fowCols || coordY <0 || coordY  >= fowRows)
            {
                return false;
            }

            coordinate = coordY * fowCols + coordX;

            if (coordinate < 0 || coordinate >= fowData.Length)
            {
                coordinate = -1;
                coordX = -1;
                coordY = -1;
                return false;
            }

            return true;
        }
    }
}
