/*
 * Fits range indicators to the map grid by marching sample points along rays and checking each
 * sampled cell type against a caller-supplied list of byte types. Adjust2, with its helper
 * CheckCross, does this in fixed-point math over a fan of parallel rays. Adjust does it in floats
 * for one line or a band of lanes between two points, SectorDetect fans rays over an arc and
 * reports how far each gets, and CollideDetect tests a single point. InHideArea checks the local
 * player's cell against a per-team hide type. Adjust2 takes the map as an argument; the other
 * methods read it from the VMCache singleton.
 */
using System.Collections.Generic;
using UnityEngine;

namespace DRALEBEX
{
    /// <summary>
    /// 范围指示器. 根据地图寻求最优形态和位置.
    /// 在drag中操作和在事后appand中调用这个类的Adjust(...)方法, 来对最终的指示区域范围进行排除处理.
    /// 还有极端case是当指示器全部被排除了也就是说指示器放在当前位置完全达不到目的, 
    /// 这时候取消这次操作, 并删除表现(如果这时候删除不了在最后set a bool flag).
    /// 暂时这样作还有个原因是指示器不一定只需要在点击的时候操作, 还有可能通过提前获得必须信息的方式来
    /// 提前运算得到剔除结果.
    /// </summary>
    public class IndicatorAdaptive
    {
        /// <summary>
        /// Cell type codes compared with TypeAt results in InHideArea: HIDE_A counts for team 0 and
        /// HIDE_B for team 1, and any other team is never hidden.
        /// </summary>
        public const byte HIDE_A = (byte)15;
        public const byte HIDE_B = (byte)16;

        public IndicatorAdaptive()
        {
        }
        /// <summary>
        /// 暂时用不到的接口.
        /// </summary>
        public static bool Adjust2(MapInfoV mapInfo, Vec3 start, short angle, LFixed radius, out Vec3 ret
            , out short reflectAngle, LFixed detectWidth
            , List<byte> filt = null)
        {
            // Defaults: the input angle and the unadjusted endpoint radius along dir, which is
            // what callers get on the early false returns.
            reflectAngle = angle;
            var dir = new Rot(angle) * Vec3.forward;
            ret = start + dir * radius;

            if (null == filt || filt.Count == 0)
            {
                return false;
            }

            if (null == mapInfo)
                return false;

            var right = dir.Right();
            // len is the ray length in grid cells. count is the detect width in cells and sets how
            // many parallel rays are cast, and cap is their spacing, with a guard so a zero width
            // does not divide by zero.
            var len = (radius / MapInfoV.LUNIT).round;
            var rStart = start - right * (detectWidth / 2);
            var count = (detectWidth / MapInfoV.LUNIT).ceil;
            var cap = count == 0 ? LFixed.zero : detectWidth / count;
            LFixed minDist = new LFixed();
            minDist.L = 4294967295L;
            bool eFlag = false;
            // The loop runs count + 1 times so both edges get a ray; a width of 2.5 cells gives
            // count 3, spacing 2.5/3 cells, and rays at 0, 1/3, 2/3 and the full width.
            for (int i = 0; i <= count; i++)
            {
                var p = rStart + right * (cap * i);
                Vec3 v;
                var vr = CheckCross(mapInfo, p, dir, out v, out reflectAngle, len, filt);
                if (vr >= 0)
                {
                    // The squared distance from the ray origin to its hit cell selects the nearest
                    // hit over all rays. ret is then placed that far along the centre direction,
                    // minus one cell, so the indicator stops short of the matching cell.
                    var spqr = (p - v).fastSqrMagnitude;
                    if (spqr.L < minDist.L)
                    {
                        ret = start + dir * (spqr.sqrt - MapInfoV.LUNIT);
                        minDist.L = spqr.L;
                        eFlag = true;
                    }
                }
            }

            return eFlag;
        }

        /// <summary>
        /// Marches from one cell ahead of start up to N-1 cells along dir, mapping each sample to
        /// grid indices. The first cell whose type is in filt yields its step number, world
        /// position and angle. With no hit it returns -1, start and angle 0; an N of 1 or less
        /// samples nothing.
        /// </summary>
        static int CheckCross(MapInfoV mapInfo, Vec3 start, Vec3 dir, out Vec3 ret, out short angle
            , int N, List<byte> filt)
        {
            for (int n = 1; n < N; n++)
            {
                int x, y;
                var detect = start + dir * (n * MapInfoV.LUNIT);
                mapInfo.IndexAt(ref detect, out x, out y);
                var tt = mapInfo.TypeAt(x, y);
                if (filt.IndexOf(tt) >= 0)
                {
                    ret = mapInfo.LPosAt(x, y);
                    angle = (short)mapInfo.AngleAt(x, y);
                    return n;
                }
            }

            ret = start;
            angle = 0;
            return -1;
        }

        /// <summary>
        /// 只提供from to之间的处理
        /// </summary>
        public bool Adjust(ref Vector3 from, ref Vector3 to, out Vector3 ret, List<byte> filt = null
            , float leftOffset = 0, float detectWidth = 0)
        {
            // Every false return leaves the unchanged target as the result.
            ret = to;

            if (null == filt || filt.Count == 0)
            {
                return false;
            }

            MapInfoV mapInfo = SimpleSingleton<VMCache>.Instance.mMapInfoV;
            if (mapInfo == null)
            {
                return false;
            }

            Vector3 dis = to - from;
            // Cross with up gives a horizontal side vector; for dis along +z it comes out as -x,
            // so a positive leftOffset shifts the start toward -x in that case.
            Vector3 right = Vector3.Cross(dis, Vector3.up).normalized;
            Vector3 start = from + right * leftOffset;

            float len = dis.magnitude;
            Vector3 normal = dis.normalized * 0.5f;

            // N counts half-unit steps. For a length of 5, N is 10 and samples run from i = 3 (1.5
            // units out) to i = 9 (4.5 units out), so points closer than 1.5 units to the start
            // are never tested.
            int N = Mathf.RoundToInt(len / 0.5f);

            if (detectWidth < 0.5f)
            {
                // Thin indicator: returns the first matching sample on the single line, or falls
                // through to false.
                for (int i = 3; i < N; i++)
                {
                    Vector3 detect = start + normal * i;
                    byte b = mapInfo.TypeAt(ref detect);
                    for (int idx = 0, max = filt.Count; idx < max; idx++)
                    {
                        if (b == filt[idx])
                        {
                            // 找到需要调整的点.
                            ret = detect;
                            return true;
                        }
                    }
                }
            }
            else
            {
                // Wide indicator: lanes start half the width out along +right and step back across
                // by cap, and because i stays below count the last lane stops one cap short of the
                // far edge. A width of 1.2 gives count 3, cap 0.4 and lanes at offsets 0.6, 0.2
                // and -0.2.
                Vector3 realStart = start + right * (detectWidth * 0.5f);
                int count = Mathf.CeilToInt(detectWidth / 0.5f);
                float cap = detectWidth / (float)count;

                float minDist = float.MaxValue;
                Vector3 bestMatch = to;

                for (int i = 0; i < count; i++)
                {
                    Vector3 newStart = realStart - right * cap * i;
                    for (int n = 3; n < N; n++)
                    {
                        Vector3 detect = newStart + normal * n;
                        byte b = mapInfo.TypeAt(ref detect);
                        bool can = false;
                        for (int idx = 0, max = filt.Count; idx < max; idx++)
                        {
                            if (b == filt[idx])
                            {
                                can = true;
                                break;
                            }
                        }
                        // A lane stops at its first matching sample when that sample is nearer
                        // than the best so far; bestMatch keeps the nearest hit over all lanes,
                        // measured from each lane's own start, or stays at to.
                        if (can)
                        {
                            float distance = (detect - newStart).sqrMagnitude;
                            if (distance < minDist)
                            {
                                minDist = distance;
                                bestMatch = detect;
                                break;
                            }
                        }
                    }
                }
                ret = bestMatch;
                return true;
            }

            return false;
        }

        //angle : 扇形半角
        public void SectorDetect(Vector3 startPos, Vector3 direction, float radius, float angle, ref List<float> detectedLengthList, List<byte> filterList)
        {
            // The caller's list is reused, or created when null, and cleared in both cases, so an
            // invalid angle or radius returns it empty.
            if (null == detectedLengthList)
            {
                detectedLengthList = new List<float>();
            }
            detectedLengthList.Clear();

            if (angle <= 0.0f || radius <= 0.0f)
                return;

            MapInfoV mapInfo = SimpleSingleton<VMCache>.Instance.mMapInfoV;

            direction = direction.normalized;

            //扇形的外圆弧
            float circumference = Mathf.PI * 2f * radius;
            //外圆弧的弧长
            float arcLength = circumference * (angle / 360f);

            // One ray per half unit of outer arc and steps of half a unit along each ray. For
            // radius 5 and angle 90 the arc is about 7.85, giving 16 intervals of 5.625 degrees
            // (17 rays) and 10 steps of 0.5.
            int dirCount = Mathf.Max(1, Mathf.RoundToInt(arcLength / 0.5f));
            float eachCap = angle / dirCount;

            // A radius below 0.25 rounds stepCount to 0, so no sample is taken and every ray
            // reports the full radius.
            int stepCount = Mathf.RoundToInt(radius / 0.5f);
            float stepCap = radius / stepCount;

            // Rays sweep about the Y axis from -angle/2 to +angle/2 around direction, so angle
            // acts as the full spread, and the list gets dirCount + 1 entries in that order.
            Vector3 firstDir = Quaternion.Euler(0.0f, 0.0f - angle / 2f, 0.0f) * direction;
            for (int i = 0; i <= dirCount; ++i)
            {
                Vector3 currDir = Quaternion.Euler(0.0f, i * eachCap, 0.0f) * firstDir;
                bool isOk = false;
                if (null != filterList && filterList.Count > 0)
                {
                    for (int n = 1; n <= stepCount; n++)
                    {
                        // Each entry is the distance to the first sample whose type is in
                        // filterList; a null or empty filterList leaves every entry at radius.
                        Vector3 detect = startPos + currDir * stepCap * n;
                        byte b = mapInfo.TypeAt(ref detect);

                        for (int j = 0; j < filterList.Count; j++)
                        {
                            if (filterList[j] == b)
                            {
                                //找到需要调整的点.
                                isOk = true;
                                break;
                            }
                        }
                        if (isOk)
                        {
                            detectedLengthList.Add(stepCap * n);
                            break;
                        }
                    }
                }

                //如果没有遇到，则直接取半径
                if (!isOk)
                    detectedLengthList.Add(radius);
            }
        }

        public bool CollideDetect(Vector3 position, List<byte> filterList)
        {
            MapInfoV mapInfo = SimpleSingleton<VMCache>.Instance.mMapInfoV;

            byte b = mapInfo.TypeAt(ref position);
            for (int j = 0; j < filterList.Count; j++)
            {
                if (filterList[j] == b)
                {
                    return true;
                }
            }

            return false;
        }

        public bool InHideArea()
        {
            bool inHideArea = false;

            VMCache cache = SimpleSingleton<VMCache>.Instance;
            if (null == cache)
            {
                return inHideArea;
            }
            GameViewData vData = cache.ViewData;
            if (null == vData)
            {
                return inHideArea;
            }
            ViewEntity plyr = vData.Player;
            if (null == plyr)
            {
                return inHideArea;
            }
            ViewEntityModel vModel = plyr.Model;
            if (null == vModel)
            {
                return inHideArea;
            }
            Vector3 pos = vModel.Position;
            MapInfoV mapInfo = cache.mMapInfoV;
            if (null == mapInfo)
            {
                return inHideArea;
            }
            byte detect = mapInfo.TypeAt(ref pos);

            // 这里TeamID可用Index代替...
            if (vModel.TeamId == 0 && detect == HIDE_A)
            {
                inHideArea = true;
            }
            else if (vModel.TeamId == 1 && detect == HIDE_B)
            {
                inHideArea = true;
            }

            return inHideArea;
        }
    }
}
