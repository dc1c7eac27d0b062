/*
 * Writes Vec3.zero into the Vec3 tree variable named by resultPosId and always succeeds; no scene
 * data is read, so the reported spawn point is always the origin.
 */
using UnityEngine;
using System;
using DRALEBEX;

namespace LBehaviorTree
{
    [System.Serializable]
    [BehaviourNode("获取宝石生成点位置", "Game/GetGemStoneSpawnPoint", 0.0f, 0f)]
    public class BTGetGemStoneSpawnPoint : BTLeaf
    {
        [TreeVariableID(typeof(Vec3))]
        private int resultPosId;

        public BTGetGemStoneSpawnPoint()
        {
        }

        public BTGetGemStoneSpawnPoint(int resultPosId)
        {
            this.resultPosId = resultPosId;
        }

        public override BTResult Tick(BTree tree)
        {
            base.Tick(tree);
            tree.SetVarible<Vec3>(resultPosId, Vec3.zero);
            return BTResult.Success;
        }
    }
}
