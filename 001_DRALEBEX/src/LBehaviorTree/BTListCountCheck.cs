/*
 * Tests the count of a tree entity list against value. Each of the three flags accepts one
 * relation, and the flags are combined with OR, so less plus equal means the count is at most
 * value.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using DRALEBEX;

namespace LBehaviorTree
{
    [System.Serializable]
    [BehaviourNode("Entity数量判断", "Entity/ListCountCheck", 0.0f, 0f)]
    public class BTListCountCheck : BTLeaf
    {
        [TreeVariableID(typeof(List<KernalEntity>))]
        private int entityListId;

        [BehaviourNodeVariable]
        private bool less;
        [BehaviourNodeVariable]
        private bool equal;
        [BehaviourNodeVariable]
        private bool greater;
        [BehaviourNodeVariable]
        private int value;

        public BTListCountCheck()
        {
        }

        public BTListCountCheck(int entityListId, bool less, bool equal, bool greater, int value)
        {
            this.entityListId = entityListId;
            this.less = less;
            this.equal = equal;
            this.greater = greater;
            this.value = value;
        }

        public override BTResult Tick(BTree tree)
        {
            base.Tick(tree);
            List<KernalEntity> list = tree.GetValueList<KernalEntity>(entityListId);
            int count = list.Count;
            // When all three flags are equal, either no relation or every relation is accepted.
            // Both cases fail before the list count is compared, so setting all three never
            // succeeds.
            if(less == equal && equal == greater)
            {
                return BTResult.Failure;
            }
            // Example: with less and equal set and value 2, a count of 2 succeeds and a count of 3
            // fails.
            bool result = false;
            if(less)
            {
                // count < value
                result |= (count < value);
            }
            if(equal)
            {
                // count == value
                result |= (count == value);
            }
            if(greater)
            {
                // count > value
                result |= (count > value);
            }

            return (result ? BTResult.Success : BTResult.Failure);
        }
    }
}
