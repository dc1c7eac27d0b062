/*
 * Writes the positions of all grounded stones of the gem stone fight mode into a tree Vec3 list. A
 * negative container id or a missing list fails before anything is touched.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using DRALEBEX;

namespace LBehaviorTree
{
    [System.Serializable]
    [BehaviourNode("获取所有宝石位置", "Game/GetAllGemStonePosition", 0.0f, 0f)]
    public class BTGetAllGemStonePosition : BTLeaf
    {
        [TreeVariableID(typeof(List<Vec3>))]
        private int containerId;

        public BTGetAllGemStonePosition()
        {
        }

        public BTGetAllGemStonePosition(int containerId)
        {
            this.containerId = containerId;
        }

        public override BTResult Tick(BTree tree)
        {
            base.Tick(tree);
            if(containerId < 0)
            {
                return BTResult.Failure;
            }
            List<Vec3> posList = tree.GetValueList<Vec3>(containerId);
            if(posList == null)
            {
                return BTResult.Failure;
            }
            // The list is cleared before the mode is checked. It is left empty when the current
            // scene mode is not a gem stone fight or has no stone logic.
            posList.Clear();
            KGemStoneFightMode gameMode = KernalCache.Instance.Scene.mGameMode as KGemStoneFightMode;
            if(gameMode != null)
            {
                KGemStoneLogic stoneLogic = gameMode.mStoneLogic;
                if(stoneLogic != null)
                {
                    List<KernalEntity> list = stoneLogic.groundedStoneList;
                    for(int i = 0; i < list.Count; ++i)
                    {
                        posList.Add(list[i].Transform.position);
                    }
                    // Succeeds even when no stones are grounded and the list stays empty.
                    return BTResult.Success;
                }
            }

            return BTResult.Failure;
        }
    }
}
