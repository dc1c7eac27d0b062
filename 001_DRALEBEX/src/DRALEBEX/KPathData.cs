/*
 * Holds one planned list of waypoints and steers an entity along it one tick at a time.
 * KFindPathDelegation fills pathData through the path finder and calls SetTarget, then calls Step
 * each tick. Step turns the entity toward pathData[index] through its move component and moves
 * index forward once that waypoint is within one step. Instances come from, and go back to,
 * KernalCache's KPathData pool.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace DRALEBEX
{
    public class KPathData
    {
        KernalEntityModel target;
        KMoveComponent targetMoveComp;
        public int index;
        public List<Vec3> pathData;
        public bool isOver = false;

        public KPathData()
        {
            this.pathData = new List<Vec3>();
        }

        public void Release()
        {
            target = null;
            targetMoveComp = null;
            targetMoveComp = null;
            pathData.Clear();
            KernalCache.Instance.PoolManager.KPathData_Pool.Put(this);
        }

        public void SetTarget(KernalEntity entity)
        {
            target = entity.Model;
            targetMoveComp = entity.KMove;
            index = 0;
            isOver = false;
        }

        /// <summary>
        /// Returns true when nothing is left to walk. On the tick that passes the last waypoint it
        /// also sends one stop command, and later calls return true without sending another.
        /// </summary>
        public bool Step(LFixed deltaTime)
        {
            if (isOver)
            {
                return true;
            }
            if (pathData == null)
            {
                return true;
            }
            if (index >= pathData.Count)
            {
                isOver = true;
                if (targetMoveComp != null)
                {
                    targetMoveComp.OnStopCmd_Internal();
                }
                
                return true;
            }
            // Without speed data a fixed length of 10 is used. Otherwise the step is speed times
            // delta, for example 5 × 0.1 = 0.5.
            LFixed stepLength = LFixed._10;
            if (target != null && target.SpeedData != null)
            {
                stepLength = target.SpeedData.CurrentSpeed * deltaTime;
            }
            MoveTowardWaypoint(stepLength);
            return false;
        }
        void MoveTowardWaypoint(LFixed stepLength)
        {
            Vec3 currentPoint = target.Entity.Transform.position;
            Vec3 targetPoint = pathData[index];
            Vec3 dir = targetPoint - currentPoint;

            LFixed distance = dir.fastMagnitude;

            int angle = Tr.Angle(dir.x, dir.z);//真是角度
            // 到达中转点
            if (distance <= stepLength)
            {
                index++;
            }
            targetMoveComp.OnMove_Internal((short)angle);
        }

        public void StopMove()
        {
            if (targetMoveComp != null)
            {
                targetMoveComp.OnStopCmd_Internal();
            }
        }
    }
}
