/*
 * Leaf node that picks one occupy point position for the entity under tree variable 10001. Tick
 * takes every point from KOccupyPoints.Current whose owner class is allowed by the include flags.
 * It then drops points that contain an excluded entity's position or an excluded position. From
 * what is left, it chooses one at random, the nearest or the furthest by squared distance, and
 * writes its OccupyPointPos to resultPosId. Any step that leaves nothing to choose returns
 * Failure, and resultPosId is then not written.
 */
namespace LBehaviorTree
{
    using System;
    using System.Collections.Generic;

    /// <summary>占领点</summary>
    [Serializable]
    [BehaviourNode("按条件获取占领点位置", "Game/OccupyPointFilter")]
    public class BTOccupyPointFilter : BTLeaf
    {
        public BTOccupyPointFilter()
        { }

        public BTOccupyPointFilter(bool includeFrindlyOccupyPoint, bool includeEnemyOccupyPoint, bool includeNeutralOccupyPoint, int excludeEntityId, int excludePositionId, SortType sortType, int resultPosId)
        {
            this.includeFrindlyOccupyPoint = includeFrindlyOccupyPoint;
            this.includeEnemyOccupyPoint = includeEnemyOccupyPoint;
            this.includeNeutralOccupyPoint = includeNeutralOccupyPoint;
            this.excludeEntityId = excludeEntityId;
            this.excludePositionId = excludePositionId;
            this.sortType = sortType;
            this.resultPosId = resultPosId;
        }


        /// <summary>
        /// Each include flag admits one owner class: friendly, enemy or neutral. All three default
        /// to false, and with none set the filtered list stays empty, so the node returns Failure.
        /// </summary>
        [BehaviourNodeVariable]
        private bool includeFrindlyOccupyPoint = false;
        [BehaviourNodeVariable]
        private bool includeEnemyOccupyPoint = false;
        [BehaviourNodeVariable]
        private bool includeNeutralOccupyPoint = false;
        /// <summary>
        /// A negative id turns off exclusion by entity. Otherwise, any point that contains that
        /// entity's current position is removed.
        /// </summary>
        [TreeVariableID(typeof(DRALEBEX.KernalEntity))]
        private int excludeEntityId;
        /// <summary>
        /// Works like excludeEntityId, but with a fixed Vec3 from the tree. A negative id turns it
        /// off.
        /// </summary>
        [TreeVariableID(typeof(DRALEBEX.Vec3))]
        private int excludePositionId;
        public enum SortType
        {
            RandomOrder,
            Nearest,
            Furthest,
        }
        [BehaviourNodeVariable]
        private SortType sortType;
        [TreeVariableID(typeof(DRALEBEX.Vec3))]
        private int resultPosId;

        /// <summary>
        /// Reused across ticks and cleared at the start of each one, so filtering does not build a
        /// new list every tick. NonSerialized keeps it out of the serialized node data.
        /// </summary>
        [NonSerialized]
        private List<DRALEBEX.KOccupyPointLogic> resultList = null;

        public override BTResult Tick(BTree tree)
        {
            base.Tick(tree);

            // With no result variable there is nowhere to write, so the node returns Failure
            // before reading any game state.
            if (this.resultPosId < 0)
            {
                return BTResult.Failure;
            }

            DRALEBEX.KernalEntity self = tree.GetValue<DRALEBEX.KernalEntity>(10001).value;
            DRALEBEX.MatchHeroInfo heroInfo = DRALEBEX.VMConfig.HeroInfo;
            // The hero record indexed by self's Model.ID supplies LogicTeamID, which decides below
            // whether an owned point counts as friendly or enemy.
            DRALEBEX.MatchHeroInfo.Record selfRecord = heroInfo.VecRecord[self.Model.ID];

            DRALEBEX.KOccupyPoints occupyPoints = DRALEBEX.KOccupyPoints.Current;
            List<DRALEBEX.KOccupyPointLogic> occupyPointsList = occupyPoints.PointsList;
            if (null == this.resultList) { this.resultList = new List<DRALEBEX.KOccupyPointLogic>(occupyPointsList.Count); }
            this.resultList.Clear();
            if (null == occupyPointsList || 0 == occupyPointsList.Count)
            {
                return BTResult.Failure;
            }

            for (int i = 0; i < occupyPointsList.Count; i++)
            {
                DRALEBEX.KOccupyPointLogic p = occupyPointsList[i];
                // A negative OccupyTeamID counts as neutral and is only taken when neutrals are wanted.
                if (p.OccupyTeamID < 0)
                {
                    if (this.includeNeutralOccupyPoint)
                    {
                        this.resultList.Add(p);
                    }
                }
                else if (p.OccupyTeamID == selfRecord.LogicTeamID)
                {
                    if (this.includeFrindlyOccupyPoint)
                    {
                        this.resultList.Add(p);
                    }
                }
                else
                {
                    if (this.includeEnemyOccupyPoint)
                    {
                        this.resultList.Add(p);
                    }
                }
            }
            // Exclusion below can still empty the list; that case is checked again before selection.
            if (0 == this.resultList.Count)
            {
                return BTResult.Failure;
            }
            if (excludeEntityId >= 0 && tree.GetValue<DRALEBEX.KernalEntity>(this.excludeEntityId) != null)
            {
                var exclude_entity = tree.GetValue<DRALEBEX.KernalEntity>(this.excludeEntityId).value;
                var exclude_pos = exclude_entity.Transform.position;
                // Iterating from the end lets RemoveAt drop an item without shifting elements that
                // have not been visited yet.
                for (int i = this.resultList.Count - 1; i >= 0; i--)
                {
                    DRALEBEX.KOccupyPointLogic p = this.resultList[i];
                    if (p.CheckIsIncludePosition(exclude_pos))
                    {
                        this.resultList.RemoveAt(i);
                    }
                }
            }
            if (excludePositionId >= 0 && tree.GetValue<DRALEBEX.Vec3>(this.excludePositionId)  != null)
            {
                var exclude_pos = tree.GetValue<DRALEBEX.Vec3>(this.excludePositionId).value;
                for (int i = this.resultList.Count - 1; i >= 0; i--)
                {
                    DRALEBEX.KOccupyPointLogic p = this.resultList[i];
                    if (p.CheckIsIncludePosition(exclude_pos))
                    {
                        this.resultList.RemoveAt(i);
                    }
                }
            }

            if (0 == this.resultList.Count)
            {
                return BTResult.Failure;
            }
            DRALEBEX.Vec3 result_pos = DRALEBEX.Vec3.zero;
            if (this.sortType == SortType.RandomOrder)
            {
                // One index is drawn from the shared KernalCache random source, using the filtered
                // list's size.
                int rand = DRALEBEX.KernalCache.Instance.Random.Range(0, this.resultList.Count);
                result_pos = this.resultList[rand].OccupyPointPos; ;
            }
            else if (this.sortType == SortType.Nearest)
            {
                // Nearest keeps the first point with the smallest squared distance. For squared
                // distances 9, 4, 4 it picks index 1, since the later tie is not strictly smaller.
                DRALEBEX.LFixed dis = DRALEBEX.LFixed.maxValue;
                for (int i = 0; i < this.resultList.Count; ++i)
                {
                    DRALEBEX.LFixed sqrDistance = (this.resultList[i].OccupyPointPos - self.Transform.position).fastSqrMagnitude;
                    if (sqrDistance < dis)
                    {
                        result_pos = this.resultList[i].OccupyPointPos;
                        dis = sqrDistance;
                    }
                }
            }
            else if (this.sortType == SortType.Furthest)
            {
                // Furthest starts at minValue and keeps the first strictly larger value. For
                // squared distances 9, 4, 4 it picks index 0.
                DRALEBEX.LFixed dis = DRALEBEX.LFixed.minValue;
                for (int i = 0; i < this.resultList.Count; ++i)
                {
                    DRALEBEX.LFixed sqrDistance = (this.resultList[i].OccupyPointPos - self.Transform.position).fastSqrMagnitude;
                    if (sqrDistance > dis)
                    {
                        result_pos = this.resultList[i].OccupyPointPos;
                        dis = sqrDistance;
                    }
                }
            }
            else
            {
                // A sortType value outside the three enum members returns Failure without writing
                // the result.
                return BTResult.Failure;
            }

            tree.SetVarible<DRALEBEX.Vec3>(this.resultPosId, result_pos);

            return BTResult.Success;
        }

        /// <summary>
        /// Nothing to reset: resultList is cleared at the start of every tick anyway.
        /// </summary>
        protected override void OnReset(BTree tree)
        {
        }
    }
}
