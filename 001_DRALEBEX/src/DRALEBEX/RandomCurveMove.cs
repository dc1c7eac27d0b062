/*
 * Flies a transform from a start point to an end point over a given time, along a curve that
 * drifts sideways at random and arcs upward. Fire chains cubic Bézier segments for the horizontal
 * path, adds a quadratic arc for height, samples 20 points and stores the lengths between them.
 * Update advances a time fraction each frame and turns it into distance along the samples, which
 * keeps speed roughly even. It then places and turns the transform. Stop pauses the flight.
 */
using System.Collections.Generic;
using UnityEngine;

namespace DRALEBEX
{
public class RandomCurveMove
{
    /// <summary>
    /// The samples include both ends, so 20 points give 19 straight fragments.
    /// </summary>
    private const int sampleCounts = 20;
    private Vector3[] samplePointsArray;
    private float[] pathFragmentLength;
    private float pathTotalLength;
    private List<Vector3> bezierPointList = new List<Vector3>();
    private int bezierPointCount;
    private float yOffset;
    private float maxZXOffset;
    private Vector3 baseDirection;
    private Vector3 leftDirection;
    private bool isFiring;
    private Transform trans;
    private Vector3 startPosition;
    private Vector3 endPosition;
    private int totalRoutePoint;
    private Vector3 heightAnchorPos;
    private float updatePercent;
    private float invertTime;
    //上一帧更新的坐标，用来做计算面向的方向
    private Vector3 lastPos;

    //发射抛物线飞镖
    public void Fire(Transform trans, Vector3 startPos, Vector3 endPos, float durationTime, float curveYOffset = 0.5f, float curveXZOffset = 1f, int bezierPointCount = 1)
    {
        isFiring = true;
        this.trans = trans;
        lastPos = startPos;
        // The share of the flight covered per second: a 2-second flight gives 0.5.
        invertTime = 1f / durationTime;

        //贝塞尔曲线控制点数量，该值代表了中间点的数量，为0则直接成为一条二阶贝塞尔曲线了
        this.bezierPointCount = bezierPointCount;
        if (this.bezierPointCount <= 0)
        {
            this.bezierPointCount = 1;
        }

        // yOffset lifts the height anchor above the higher end. With both ends at y 0 and yOffset
        // 0.5, the arc peaks at 0.25 at mid-flight.
        this.yOffset = curveYOffset;
        this.maxZXOffset = curveXZOffset;

        //找到开始位置和结束位置的高度的较高者
        float temphigh = startPos.y > endPos.y ? startPos.y : endPos.y;
        //根据开始的最终的位置点，来构建传回路线
        //首先计算开始和结束位置的中心点
        Vector3 centerPos = (startPos + endPos) * 0.5f;
        //根据中心点来设置生成高度锚点（为计算方便，所有的位置偏移量都是相对于开始和结束位置较高者的分量来计算）
        heightAnchorPos = new Vector3(centerPos.x, temphigh + yOffset, centerPos.z);

        //准备各种计算需要的变量
        //从开始位置指向最终位置的方向，飞镖会朝着该方向进行飞行
        this.baseDirection = (endPos - startPos).normalized;
        //上述两个方向叉乘的方向
        this.leftDirection = Vector3.Cross(baseDirection, Vector3.up).normalized;
        //获取起终点的距离
        float routeLength = (endPos - startPos).magnitude;
        //获取单位长度
        float unitLength = routeLength / (bezierPointCount+1);

        //组装二次贝塞尔曲线的阶段点
        this.bezierPointList.Clear();
        this.startPosition = startPos;
        this.endPosition = endPos;
        // The list holds start, a hook, three points per middle control point, a hook and the end:
        // 3n + 4 points, read as n + 1 four-point segments that share their end points. With n =
        // 1, segment 1 reads indices 0–3 and segment 2 reads 3–6.
        this.bezierPointList.Add(this.startPosition);//起始点
        Vector3 hookPos0 = startPos + this.baseDirection * unitLength * 0.2f;
        this.bezierPointList.Add(hookPos0);//第一个钩子的位置
        //生成中间段的路径
        for (int i = 0; i < bezierPointCount; i++)
        {
            // For a 10-unit route with n = 1, unitLength is 5, so the point sits 2.5 units along
            // the line with hooks 1 unit either side. It then shifts sideways by a random amount
            // within ±curveXZOffset. If the ends are vertically aligned, leftDirection is zero and
            // no drift appears.
            Vector3 controlPoint = startPos + this.baseDirection * unitLength * (i + 1) * 0.5f + this.leftDirection * UnityEngine.Random.Range(-this.maxZXOffset, this.maxZXOffset);
            this.bezierPointList.Add(controlPoint - this.baseDirection * unitLength * 0.2f);//控制点前的钩子
            this.bezierPointList.Add(controlPoint);//使飞镖产生自然飘移的控制点
            this.bezierPointList.Add(controlPoint + this.baseDirection * unitLength * 0.2f);//控制点后的钩子
        }

        Vector3 hookPos = endPos - this.baseDirection * unitLength * 0.2f;
        this.bezierPointList.Add(hookPos);//结束之前减缓速度
        this.bezierPointList.Add(this.endPosition);//结束点


        //计算总的采样次数
        if (null == this.samplePointsArray)
        {
            // The arrays are made on the first Fire only and reused after that.
            this.samplePointsArray = new Vector3[sampleCounts];
            this.pathFragmentLength = new float[sampleCounts-1];//这样做更加省空间，故意的
        }
        this.pathTotalLength = 0;
        //采样数组 和 总长度变量的构建
        for (int i = 0; i < sampleCounts; i++)
        {
            float timeValue = 0;//(0.0--1.0)
            float sectionTime = 0;

            timeValue = (float)i / (sampleCounts - 1);

            // Only the last sample has t exactly 1. It is set to the end point directly, because
            // the segment math would choose index n + 2 and read past the list.
            if(timeValue >= 1 && i >= 1)
            {
                this.samplePointsArray[i] = this.endPosition;
            }
            else
            {
                
                //查找对应的当前处于第几段
                float segmentTimeValue = timeValue * (bezierPointCount + 1);
                // Example with n = 1 and i = 7: t = 7/19 ≈ 0.368, which scaled by 2 is 0.737, so
                // the point falls in segment 1 at local time 0.737.
                sectionTime = segmentTimeValue - Mathf.FloorToInt(segmentTimeValue);
                //当前所在段数
                int segmentIndex = (Mathf.FloorToInt(segmentTimeValue) + 1);

                //得到在当前段中的起点(P1)、控制点(P2)和终点(P3)
                Vector3 startPoint = this.bezierPointList[segmentIndex * 3 - 3];
                Vector3 controlPoint = this.bezierPointList[segmentIndex * 3 - 2];
                Vector3 controlPoint2 = this.bezierPointList[segmentIndex * 3 - 1];
                // x and z come from this segment's cubic at local time. y comes from a quadratic
                // through heightAnchorPos at global t, so the height rises and falls once however
                // many segments there are.
                Vector3 endPoint = this.bezierPointList[segmentIndex * 3];

                //这样就获得了3阶贝塞尔曲线的的在顶面上的抛物线坐标
                Vector3 finalXZPos = Mathf.Pow((1 - sectionTime), 3) * startPoint + (3 * Mathf.Pow((1 - sectionTime), 2)) * sectionTime * controlPoint + (3 * (1 - sectionTime)) * sectionTime * sectionTime * controlPoint2 + Mathf.Pow(sectionTime, 3) * endPoint;

                //计算y偏移，这样就获得了最终的y坐标,使用到的是顶面的抛物线计算
                var yOffsetPos = Mathf.Pow(1 - timeValue, 2) * this.startPosition + 2 * (1 - timeValue) * timeValue * this.heightAnchorPos + Mathf.Pow(timeValue, 2) * this.endPosition;

                //合并之后的结果
                Vector3 finalPos = new Vector3(finalXZPos.x, yOffsetPos.y, finalXZPos.z);

                //填入数组中
                this.samplePointsArray[i] = finalPos;
            }

            //获取当前单段的近似长度并填入数据中
            if (i >= 1)//0无总长度，故而这样
            {
                var lastPos = this.samplePointsArray[i - 1];
                float fragLength = (this.samplePointsArray[i] - lastPos).magnitude;
                pathFragmentLength[i - 1] = fragLength;
                //积累总长度
                this.pathTotalLength += fragLength;
            }
        }

        updatePercent = 0;
        this.isFiring = true;

    }

    public void Stop()
    {
        this.isFiring = false;
    }
    public void Update()
    {
        if (!this.isFiring || null == this.samplePointsArray) return;

        updatePercent += invertTime * Time.deltaTime;

        //走完或者超过
        if (updatePercent >= 1)
        {
            // The last sample equals endPosition, so a finished flight lands exactly on the
            // target.
            this.trans.position = this.samplePointsArray[sampleCounts-1];
            this.isFiring = false;
            return;
        }
        //当前运行路程,使用了近似算法
        //找到与当前百分比对应的具体坐标
        float runingLength = this.pathTotalLength * updatePercent;
        float lengthCal = 0;
        Vector3 finalPosition = lastPos;
        // Finds the first fragment whose running sum passes the distance covered, then moves into
        // it by the remainder. Example: three fragments of 1 at 0.5 give a distance of 1.5, the
        // sum first passes it at fragment 1 with a sum of 2, and the offset is 1 − 2 + 1.5 = 0.5.
        for (int i = 0; i < pathFragmentLength.Length; i++)
        {
            lengthCal += this.pathFragmentLength[i];
            //现在已经超越了
            if (lengthCal > runingLength)
            {
                //获取当前在哪个点上
                Vector3 tempPos = this.samplePointsArray[i];
                Vector3 nextDir = (samplePointsArray[i + 1] - samplePointsArray[i]).normalized;
                //计算超越运动了多少
                float offset = pathFragmentLength[i] - lengthCal + runingLength;
                finalPosition = tempPos + nextDir * offset;
                break;
            }
        }

        // Facing follows the move since the previous frame, and lastPos starts at startPos in
        // Fire.
        this.trans.position = finalPosition;

        //计算面朝方向
        Quaternion rotation = Quaternion.LookRotation(this.trans.position - this.lastPos);
        //设置面相方向
        this.trans.rotation = rotation;

        //记录上一个坐标
        lastPos = finalPosition;
    }
}
}
