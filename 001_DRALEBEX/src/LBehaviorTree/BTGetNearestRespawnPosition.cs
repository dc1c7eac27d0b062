/*
 * Finds the respawn point nearest the entity in tree variable 10001 among the born positions in
 * KernalCache. The point goes to a Vec3 tree variable, and the distance goes to an LFixed variable
 * when resultDistanceId is not negative. Which list counts as friendly depends on the hero's team
 * in VMConfig.HeroInfo. For a team A hero, teamA0 is friendly and teamB0 is enemy; otherwise the
 * roles swap. When both kinds are enabled, friendly points are scanned before enemy points.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using DRALEBEX;

namespace LBehaviorTree
{
    [System.Serializable]
    [BehaviourNode("获取最近出生位置", "Game/GetNearestRespawnPosition", 0.0f, 0f)]
    public class BTGetNearestRespawnPosition : BTLeaf
    {
        [BehaviourNodeVariable]
        private bool includeFriendlyPoint;
        [BehaviourNodeVariable]
        private bool includeEnemyPoint;
        [TreeVariableID(typeof(Vec3))]
        private int resultPosId;
        [TreeVariableID(typeof(LFixed))]
        private int resultDistanceId;

        public BTGetNearestRespawnPosition()
        {
        }

        public BTGetNearestRespawnPosition(bool includeFriendlyPoint, bool includeEnemyPoint, int resultPosId, int resultDistanceId)
        {
            this.includeFriendlyPoint = includeFriendlyPoint;
            this.includeEnemyPoint = includeEnemyPoint;
            this.resultPosId = resultPosId;
            this.resultDistanceId = resultDistanceId;
        }

        public override BTResult Tick(BTree tree)
        {
            base.Tick(tree);
            if (resultPosId < 0)
            {
                return BTResult.Failure;
            }
            // With neither kind of point enabled there is nothing to search, so the node fails
            // without writing anything.
            if (!includeFriendlyPoint && !includeEnemyPoint)
                return BTResult.Failure;
            BornPosInfo BornPosData = KernalCache.Instance.BornPosData;
            KernalEntity Self = tree.GetValue<KernalEntity>(10001).value;
            MatchHeroInfo MatchHeroInfoS = VMConfig.HeroInfo;
            // The hero record is indexed by the entity model's ID, so this entity needs an entry
            // in VecRecord.
            MatchHeroInfo.Record HeroRecord = MatchHeroInfoS.VecRecord[Self.Model.ID];
            List<BornPosInfo.TransformData> FriendlyPoint = BornPosData.teamA0;
            List<BornPosInfo.TransformData> EnemyPoint = BornPosData.teamB0;
            // Starting at LFixed.maxValue lets the first point always win. The strict comparisons
            // below keep the earlier of two equally near points; for example, a friendly point at
            // 5 beats an enemy point at 5.
            LFixed Distance = LFixed.maxValue;
            Vec3 SelfPos = Self.Transform.position;
            Vec3 result = new Vec3();
            if (HeroRecord.IsTeamA)
            {
                if (includeFriendlyPoint)
                {
                    for (int i = 0; i < FriendlyPoint.Count; ++i)
                    {
                        // fastMagnitude gives the plain distance, not the squared one, and that is
                        // the value written to resultDistanceId.
                        LFixed Dis = (FriendlyPoint[i].Pos - SelfPos).fastMagnitude;
                        if (Dis < Distance)
                        {
                            Distance = Dis;
                            result = FriendlyPoint[i].Pos;
                        }
                    }
                }
                if (includeEnemyPoint)
                {
                    for (int i = 0; i < EnemyPoint.Count; ++i)
                    {
                        LFixed Dis = (EnemyPoint[i].Pos - SelfPos).fastMagnitude;
                        if (Dis < Distance)
                        {
                            Distance = Dis;
                            result = EnemyPoint[i].Pos;
                        }
                    }
                }
            }
            else
            {
                if (includeFriendlyPoint)
                {
                    for (int i = 0; i < EnemyPoint.Count; ++i)
                    {
                        LFixed Dis = (EnemyPoint[i].Pos - SelfPos).fastMagnitude;
                        if (Dis < Distance)
                        {
                            Distance = Dis;
                            result = EnemyPoint[i].Pos;
                        }
                    }
                }
                if (includeEnemyPoint)
                {
                    for (int i = 0; i < FriendlyPoint.Count; ++i)
                    {
                        LFixed Dis = (FriendlyPoint[i].Pos - SelfPos).fastMagnitude;
                        if (Dis < Distance)
                        {
                            Distance = Dis;
                            result = FriendlyPoint[i].Pos;
                        }
                    }
                }
            }
            // If the searched lists are empty, the freshly constructed Vec3 is written and the
            // distance stays LFixed.maxValue, yet the node still succeeds.
            tree.SetVarible<Vec3>(resultPosId, result);
            if (resultDistanceId >= 0)
            {
                tree.SetVarible<LFixed>(resultDistanceId, Distance);
            }
            return BTResult.Success;
        }

        /// <summary>
        /// The node keeps no state between ticks, so there is nothing to reset.
        /// </summary>
        protected override void OnReset(BTree tree)
        {
        }
    }
}
