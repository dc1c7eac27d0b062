/*
 * Succeeds when the supply entity in the given tree variable has an active KSupplyAIComponent;
 * otherwise fails.
 */
using UnityEngine;
using System;
using DRALEBEX;

namespace LBehaviorTree
{
    [System.Serializable]
    [BehaviourNode("补给点是否激活", "Entity/SupplyActive", 0.0f, 0f)]
    public class BTSupplyActive : BTLeaf
    {
        [TreeVariableID(typeof(KernalEntity))]
        private int SupplyEntityID;

        public BTSupplyActive()
        {
        }

        public BTSupplyActive(int SupplyEntityID)
        {
            this.SupplyEntityID = SupplyEntityID;
        }

        public override BTResult Tick(BTree tree)
        {
            base.Tick(tree);
            KernalEntity SupplyEntity = tree.GetValue<KernalEntity>(SupplyEntityID).value;
            // The as cast is dereferenced directly, so the entity's KAI must be a
            // KSupplyAIComponent; any other component type leaves null here.
            if ((SupplyEntity.KAI as KSupplyAIComponent).mIsActive)
            {
                return ChangeState(BTResult.Success);
            }
            return ChangeState(BTResult.Failure);
        }
    }
}
