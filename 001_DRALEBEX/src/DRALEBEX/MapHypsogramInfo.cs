/*
 * Holds a terrain height grid and answers height queries. The grid has line rows of columns
 * samples each, laid out from mMinPos at MapHypsogramManager.PointInterval spacing; each sample is
 * a byte that indexes palette, which holds the actual fixed-point heights. GetHeight(x, z) finds
 * the cell around a point, reads its four corners through the private GetHeight overload and
 * blends them bilinearly. Intermediate results live in instance fields, so each query overwrites
 * the previous one's. The test methods build cube grids or debug lines to show the data.
 */
using UnityEngine;
using System;

namespace DRALEBEX
{
    /// <summary>
    /// 地形高度图数据存放类
    /// </summary>
    [Serializable]
    public class MapHypsogramInfo
    {
        Vec3 mMinPos;
        Vec3 mMaxPos;
        int columns;
        int line;
        byte[] mHypsogramData;
        LFixed[] palette;
        LFixed minHeight;


        int thisColumns;
        int thisLine;

        Vec3 cellLD;
        Vec3 cellLU;
        Vec3 cellRD;
        Vec3 cellRU;

        Vec3 tempVec;

        LFixed weightX;
        LFixed weightZ;

        public MapHypsogramInfo(Vec3 minPos, Vec3 maxPos, int columns, int line, LFixed minHeight, LFixed[] palette, byte[] hypsogramData)
        {
            mMinPos = minPos;
            mMaxPos = maxPos;
            this.columns = columns;
            this.line = line;
            mHypsogramData = hypsogramData;
            this.palette = palette;
            this.minHeight = minHeight;
        }
        LFixed mPointInterval
        {
            get
            {
                return MapHypsogramManager.PointInterval;
            }
        }

        /// <summary>
        /// 测试用，在一个Gameobject下添加马赛克
        /// </summary>
        public void TestPoint()
        {
            UnityEngine.Vector3 scale = new UnityEngine.Vector3(0.2f, 0.2f, 0.2f);
            GameObject container = new GameObject();
            Vector3 pos;
            for (int i = 0; i < line; i++)
            {
                for (int j = 0; j < columns; j++)
                {
                    pos.x = (float)(mMinPos.x + j * mPointInterval);
                    pos.z = (float)(mMinPos.z + i * mPointInterval);
                    // Places one small cube per stored sample, using the raw byte at index i *
                    // columns + j as its height.
                    pos.y = mHypsogramData[i * columns + j];
                    if (pos.y > -900)
                    {
                        GameObject cube = GameObject.CreatePrimitive(PrimitiveType.Cube);
                        cube.transform.SetParent(container.transform);
                        cube.transform.localScale = scale;
                        cube.transform.position = pos;
                    }
                }
            }
        }
        /// <summary>
        /// 测试用，在一个Gameobject下添加马赛克
        /// </summary>
        public void TestPoint2()
        {
            UnityEngine.Vector3 scale = new UnityEngine.Vector3(0.2f, 0.2f, 0.2f);
            GameObject container = new GameObject();
            Vector3 pos;
            // Samples the interpolated height every 1.05 units across the map bounds.
            for (float i = (float)mMinPos.z; i < mMaxPos.z; i += 1.05f)
            {
                for (float j = (float)mMinPos.x; j < mMaxPos.x; j += 1.05f)
                {
                    pos.x = j;
                    pos.z = i;
                    pos.y = 0;
                    pos.y = (float)GetHeight(Fix.ToFix(pos.x), Fix.ToFix(pos.z));
                    if (pos.y > -900)
                    {
                        GameObject cube = GameObject.CreatePrimitive(PrimitiveType.Cube);
                        cube.transform.SetParent(container.transform);
                        cube.transform.localScale = scale;
                        cube.transform.position = pos;
                    }
                }
            }
        }

        ///<summary>
        /// 测试用，画线
        /// </summary>
        public void DrawLine()
        {
            DrawLine(Color.red);
        }
        /// <summary>
        /// 测试用，画线
        /// </summary>
        public void DrawLine(Color color)
        {
            // Each grid point except those in the last row and column gets a line to its
            // right-hand and its upper neighbour.
            for (int i = 0; i < line - 1; i++)
            {
                for (int j = 0; j < columns - 1; j++)
                {
                    GetHeight(j, i);
                    Vector3 v1 = tempVec;
                    GetHeight(j + 1, i);
                    Vector3 v2 = tempVec;
                    GetHeight(j, i + 1);
                    Vector3 v3 = tempVec;
                    Debug.DrawLine(v1, v2, color);
                    Debug.DrawLine(v1, v3, color);
                }
            }
        }

        /// <summary>
        /// 获得高度
        /// </summary>
        public LFixed GetHeight(LFixed x, LFixed z)
        {

            // Points outside the bounds give zero. The upper limit sits one unit inside mMaxPos,
            // which leaves room for the column + 1 and line + 1 samples read below while the step
            // is at most one unit.
            if (x < mMinPos.x || z < mMinPos.z || x >= mMaxPos.x - 1 || z >= mMaxPos.z - 1)
            {
                return LFixed.zero;
            }
            // Cell indices come from truncation. With mMinPos.x 10, a step of 0.5 and x 11.3: 1.3
            // / 0.5 = 2.6, so column 2, whose corner lies at x 11.
            thisColumns = (int)((x - mMinPos.x) / mPointInterval);
            thisLine = (int)((z - mMinPos.z) / mPointInterval);
            GetHeight(thisColumns, thisLine);
            cellLD = tempVec;
            GetHeight(thisColumns, thisLine + 1);
            cellLU = tempVec;
            GetHeight(thisColumns + 1, thisLine);
            cellRD = tempVec;
            GetHeight(thisColumns + 1, thisLine + 1);
            cellRU = tempVec;

            // Weights are the offset inside the cell as a fraction of the step: (11.3 - 11) / 0.5
            // gives 0.6. With weightZ 0, corners 4 (left) and 6 (right) blend to 4 × 0.4 + 6 × 0.6
            // = 5.2; the four weights always sum to one.
            weightX = (x - cellLD.x) / mPointInterval;
            weightZ = (z - cellLD.z) / mPointInterval;
            return Fix.ToFix(cellLD.y * (1 - weightX) * (1 - weightZ) + cellLU.y * (1 - weightX) * weightZ + cellRD.y * weightX * (1 - weightZ) + cellRU.y * weightX * weightZ);
        }

        /// <summary>
        /// Returns through tempVec instead of a value, so callers copy tempVec before the next
        /// call. The grid is row-major, so the sample sits at inputLine * columns + inputColumns,
        /// and its byte, 0 to 255, must be a valid palette index.
        /// </summary>
        void GetHeight(int inputColumns, int inputLine)
        {
            tempVec.x = mMinPos.x + inputColumns * mPointInterval;
            tempVec.z = mMinPos.z + inputLine * mPointInterval;
            tempVec.y = palette[(int)mHypsogramData[inputLine * columns + inputColumns]];
        }
    }
}
