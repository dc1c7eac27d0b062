/*
 * Copies a tree entity list into another, dropping the entity held in tree variable 10001, read
 * here as Self. The node succeeds when any entity remains.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using DRALEBEX;

namespace LBehaviorTree
{
    [System.Serializable]
    [BehaviourNode("排除自己", "Entity/ExcludeSelf", 0.0f, 0f)]
    public class BTExcludeSelf : BTLeaf
    {
        [TreeVariableID(typeof(List<KernalEntity>))]
        private int OriginID;
        [TreeVariableID(typeof(List<KernalEntity>))]
        private int TargetID;

        public BTExcludeSelf()
        {
        }

        public BTExcludeSelf(int OriginID, int TargetID)
        {
            this.OriginID = OriginID;
            this.TargetID = TargetID;
        }

        public override BTResult Tick(BTree tree)
        {
            base.Tick(tree);
            KernalEntity Self = tree.GetValue<KernalEntity>(10001).value;
            List<KernalEntity> Origin = tree.GetValueList<KernalEntity>(OriginID);
            List<KernalEntity> Target = tree.GetValueList<KernalEntity>(TargetID);
            // Survivors go into a pooled list first, and Target is cleared only afterwards, so
            // OriginID and TargetID may point at the same list. The pooled list is emptied before
            // it goes back to the pool.
            List<KernalEntity> result = KernalCache.Instance.PoolManager.KernalEntityList_Pool.Get();
            result.Clear();
            for (int i = 0, k = Origin.Count; i < k; i++)
            {
                KernalEntity item = Origin[i];
                // Matching uses Equals, so every entry equal to Self is dropped, duplicates
                // included.
                if (item.Equals(Self))
                {
                    continue;
                }
                result.Add(item);
            }
            Target.Clear();
            for (int i = 0, k = result.Count; i < k; i++)
            {
                Target.Add(result[i]);
            }
            result.Clear();
            KernalCache.Instance.PoolManager.KernalEntityList_Pool.Put(result);
            if (Target.Count > 0)
            {
                return ChangeState(BTResult.Success);
            }
            return ChangeState(BTResult.Failure);
        }
    }
}
