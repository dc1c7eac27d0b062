/*
 * Succeeds when the two entities in the given tree variables have the same TeamID on their models;
 * otherwise fails.
 */
using UnityEngine;
using System;
using DRALEBEX;

namespace LBehaviorTree
{
	[System.Serializable]
    [BehaviourNode("Entity是否同队", "Entity/SameTeam", 0.0f, 0f)]
	public class BTSameTeam : BTLeaf
	{
		[TreeVariableID(typeof(KernalEntity))]
        private int EntityAID;
		[TreeVariableID(typeof(KernalEntity))]
        private int EntityBID;

		public BTSameTeam()
		{
		}

		public BTSameTeam(int EntityAID, int EntityBID)
		{
			this.EntityAID = EntityAID;
            this.EntityBID = EntityBID;
		}

        public override BTResult Tick(BTree tree)
		{
            base.Tick(tree);
            // Neither the variables nor the entities are null-checked, so both variables must hold
            // entities with models before this node ticks.
            KernalEntity EntityA = tree.GetValue<KernalEntity>(EntityAID).value;
            KernalEntity EntityB = tree.GetValue<KernalEntity>(EntityBID).value;
            if (EntityA.Model.TeamID == EntityB.Model.TeamID)
            {
                return ChangeState(BTResult.Success);
            }
			return ChangeState(BTResult.Failure);
		}
	}
}
