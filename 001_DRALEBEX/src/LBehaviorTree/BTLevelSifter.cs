/*
 * Gates its single child on the AI level that the battle message manager reports for the entity in
 * tree variable 10001.
 */
using UnityEngine;
using System;
using DRALEBEX;

namespace LBehaviorTree
{
    [System.Serializable]
    [BehaviourNode("Ai等级判断", "Ai/LevelSifter", 0, 0, minChildNodeNum=1, maxChildNodeNum=1)]
    [BehaviourNodeDescription("这里的等级指的是服务器下发的AI难度等级，而不是AI在游戏内的等级。如果SifterLevel小于等于AI等级，返回子节点结果。否则返回成功")]
    public class BTLevelSifter : BTAction
    {
        [BehaviourNodeVariable]
        private int SifterLevel;

        public BTLevelSifter()
        {
        }

        public BTLevelSifter(int SifterLevel)
        {
            this.SifterLevel = SifterLevel;
        }

        public override BTResult Tick(BTree tree)
        {
            base.Tick(tree);
            KernalEntity entity = tree.GetValue<KernalEntity>(10001).value;
            int level = KernalCache.Instance.BattleMessageManager.GetAILevel(entity);
            // Example: with SifterLevel 3, an AI level of 2 skips the child and succeeds. A level
            // of 3 or above ticks the child and takes its result as this node's state.
            if(SifterLevel <= level)
            {
                BTAction action = tree.GetAction(ChildList[0]);
                return ChangeState(action.Tick(tree));
            }
            else
                return ChangeState(BTResult.Success);
        }
    }
}
