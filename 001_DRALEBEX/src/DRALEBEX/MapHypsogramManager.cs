/*
 * Loads height-map files into MapHypsogramInfo objects. At runtime the file is found by map id
 * under the persistent data path and decoded first; in the editor it is read directly from
 * TmpRes/Map under the project's Assets folder and named after the active scene. Both readers
 * parse the same layout and return null on any exception, so callers must handle a missing map.
 */
using System;
using UnityEngine;
using System.IO;
using System.Collections.Generic;

namespace DRALEBEX
{
    /// <summary>
    /// 地形高度图管理类（包括数据的保存，读取）
    /// </summary>
    public class MapHypsogramManager
    {
        /// <summary>
        /// 文件的存放路径
        /// </summary>
        const string filePath = "/TmpRes/Map/";

        /// <summary>
        /// 文件名形式前缀
        /// </summary>
        const string fileNamePrefixion = "/MapHypsogram_";

        /// <summary>
        /// 文件扩展名
        /// </summary>
        const string flieExtension = ".bytes";

        /// <summary>
        /// 网格的步长
        /// </summary>
        public static LFixed PointInterval
        {
            get
            {
                // Grid spacing shared by every MapHypsogramInfo for converting between world
                // coordinates and sample indices.
                return LFixed.half;
            }
        }


        /// <summary>
        /// 根据该地图名的到该地图的地图信息
        /// 
        /// 用在非编辑器模式下的地图读取
        /// 
        /// </summary>
        public static MapHypsogramInfo CreateMapHypsogramInfo(string MapID)
        {
            // For MapID "5" this is PersistantPath followed by "//MapHypsogram_5.bytes", since
            // both a slash and the prefix's own leading slash are added.
            string cacheFilePath = DirTool.PersistantPath + "/" + fileNamePrefixion + MapID + flieExtension;
            MapHypsogramInfo info = null;
            try
            {
                Vec3 mMinPos, mMaxPos;
                int columns, line;
                LFixed[] palette;
                byte[] mHypsogramData;

                // The stored file is passed through Encryption.DecodeFile before parsing; the
                // editor reader reads its file as is.
                byte[] data = Encryption.DecodeFile(cacheFilePath);
                using (StreamTool tool = new StreamTool(data))
                {
                    BinaryReader br = tool.In;

                    // Layout: a UInt16 palette count and that many fixed-point heights, the min
                    // and max corners as six fixed values, Int32 columns, Int32 rows, an Int64 raw
                    // min height, then the sample bytes.
                    int paletteNum = br.ReadUInt16();
                    palette = new LFixed[paletteNum];
                    for (int i = 0; i < paletteNum; i++)
                    {
                        palette[i] = Fix.ReadFixed(br);
                    }

                    mMinPos.x = Fix.ReadFixed(br);
                    mMinPos.y = Fix.ReadFixed(br);
                    mMinPos.z = Fix.ReadFixed(br);
                    mMaxPos.x = Fix.ReadFixed(br);
                    mMaxPos.y = Fix.ReadFixed(br);
                    mMaxPos.z = Fix.ReadFixed(br);
                    columns = br.ReadInt32();
                    line = br.ReadInt32();
                    LFixed minHeight = new LFixed();
                    // The Int64 goes into the LFixed's raw field L without conversion.
                    minHeight.L = br.ReadInt64();
                    // All bytes left after the header are taken as samples; their count is not
                    // compared with columns * line.
                    int mHypsogramDataCount = (int)(tool.Buffer.Length - tool.Buffer.Position);

                    mHypsogramData = br.ReadBytes(mHypsogramDataCount);
                    info = new MapHypsogramInfo(mMinPos, mMaxPos, columns, line, minHeight, palette, mHypsogramData);
                }
            }
            catch (Exception e)
            {
                string s = e.ToString();
            }

            // Any failure, such as a missing file or data too short for the header, is caught
            // above and leaves info null here.
            return info;
        }

        /// <summary>
        /// 根据当前场景名得到该地图的地图信息，在编辑器中使用
        /// </summary>
        public static MapHypsogramInfo CreateMapHypsogramInfoEditor()
        {
            string currMapName = UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;
            // For a scene named "Arena" this is Application.dataPath +
            // "/TmpRes/Map//MapHypsogram_Arena.bytes".
            string cacheFilePath = UnityEngine.Application.dataPath + filePath + fileNamePrefixion + currMapName + flieExtension;
            MapHypsogramInfo info = null;
            try
            {
                Vec3 mMinPos, mMaxPos;
                int columns, line;
                LFixed[] palette;
                byte[] mHypsogramData;

                using (StreamTool tool = new StreamTool(cacheFilePath, false))
                {
                    BinaryReader br = tool.In;

                    int paletteNum = br.ReadUInt16();
                    palette = new LFixed[paletteNum];
                    for (int i = 0; i < paletteNum; i++)
                    {
                        palette[i] = Fix.ReadFixed(br);
                    }

                    mMinPos.x = Fix.ReadFixed(br);
                    mMinPos.y = Fix.ReadFixed(br);
                    mMinPos.z = Fix.ReadFixed(br);
                    mMaxPos.x = Fix.ReadFixed(br);
                    mMaxPos.y = Fix.ReadFixed(br);
                    mMaxPos.z = Fix.ReadFixed(br);
                    columns = br.ReadInt32();
                    line = br.ReadInt32();
                    LFixed minHeight = new LFixed();
                    minHeight.L = br.ReadInt64();
                    int mHypsogramDataCount = (int)(tool.Buffer.Length - tool.Buffer.Position);

                    mHypsogramData = br.ReadBytes(mHypsogramDataCount);
                    info = new MapHypsogramInfo(mMinPos, mMaxPos, columns, line, minHeight, palette, mHypsogramData);
                }
            }
            catch (Exception e)
            {
                string s = e.ToString();
            }

            return info;
        }

        static Dictionary<LFixed, int> tmpDic = new Dictionary<LFixed, int>();
        private static void LogFileLen(string path)
        {
            FileInfo info;
            info = new FileInfo(path);     
        }
          
    }

}
