/*
 * Action leaf that reads an occupy point from OccupyPoint_ContainerID, stores a random position
 * near it in MovePoint_ContainerID and always reports Success.
 */
using LBehaviorTree;
using DRALEBEX;
using System;

namespace LBehaviorTree
{
    [Serializable]
    [BehaviourNodeAttribute("占领点范围内随机一点", "Game/RandomPointInOCC", BTCategory.Action)]
    [BehaviourNodeDescriptionAttribute("从OccupyPoint_ContainerID（KOccupyPointLogic）中选择随机范围内一个格子。没考虑这个点是否可以行走")]
    public class BTRandomPointInOCC : BTLeaf
    {
        [TreeVariableID(typeof(KOccupyPointLogic))]
        int OccupyPoint_ContainerID;

        [TreeVariableID(typeof(Vec3))]
        int MovePoint_ContainerID;

        public BTRandomPointInOCC()
        {
        }

        public BTRandomPointInOCC(int OccupyPoint_ContainerID, int MovePoint_ContainerID
    )
        {
            this.OccupyPoint_ContainerID = OccupyPoint_ContainerID;
            this.MovePoint_ContainerID = MovePoint_ContainerID;
        }

        public override BTResult Tick(BTree tree)
        {
            base.Tick(tree);

            KOccupyPointLogic OccupyPoint = (tree.GetValue<KOccupyPointLogic>(OccupyPoint_ContainerID)).value;

            // RangeCircle receives the static KOccupyPointLogic.CHECK_RANGE, and its offset is
            // added to OccupyPointPos. Every occupy point therefore uses the same radius, shared
            // with that class's constant.
            Vec3 p = KernalCache.Instance.Random.RangeCircle(KOccupyPointLogic.CHECK_RANGE) + OccupyPoint.OccupyPointPos;
            tree.SetVarible(MovePoint_ContainerID, p);

            return ChangeState(BTResult.Success);
        }
    }
}
