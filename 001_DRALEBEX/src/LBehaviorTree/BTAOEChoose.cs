/*
 * Picks the point where an area effect of radius ChooseRange covers the most entities from a tree
 * list. The list goes to the battle message manager's AOEChoose, which finds that point. The best
 * position is written to the Vec3 tree variable before the count is checked, so it is stored even
 * when the node fails.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using DRALEBEX;

namespace LBehaviorTree
{
    [System.Serializable]
    [BehaviourNode("获取最佳AOE位置", "Entity/AOEChoose", 0.0f, 0f)]
    [BehaviourNodeDescription("从指定TargetListID获取Entity列表，然后以ChooseRange作为半径的圆，获取能够覆盖最多Entity的位置")]
    public class BTAOEChoose : BTLeaf
    {
        [TreeVariableID(typeof(List<KernalEntity>))]
        private int TargetListID;
        [BehaviourNodeVariable]
        private LFixed ChooseRange;
        [BehaviourNodeVariable]
        private int MinCount;
        [TreeVariableID(typeof(Vec3))]
        private int TargetPointContainerID;


        public BTAOEChoose()
        {
        }

        public BTAOEChoose(int TargetListID, LFixed ChooseRange, int MinCount, int TargetPointContainerID)
        {
            this.TargetListID = TargetListID;
            this.ChooseRange = ChooseRange;
            this.MinCount = MinCount;
            this.TargetPointContainerID = TargetPointContainerID;
        }


        public override BTResult Tick(BTree tree)
        {
            base.Tick(tree);
            List<KernalEntity> targets = tree.GetValueList<KernalEntity>(TargetListID);
            KBattleMessageManager.KAOEChooseResult result = KernalCache.Instance.BattleMessageManager.AOEChoose(targets, ChooseRange);
            tree.SetVarible<Vec3>(TargetPointContainerID, result.bestPos);
            // Example: with MinCount 3 and a best cover of 2 entities, the position is still
            // written but the node fails.
            if (result.bestCount < MinCount)
            {
                return ChangeState(BTResult.Failure);
            }
            return ChangeState(BTResult.Success);
        }
    }
}
