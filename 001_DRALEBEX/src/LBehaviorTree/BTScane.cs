/*
 * Asks the battle message manager whether a scan between the positions of two entities from tree
 * variables returns true, and succeeds when it does. The scan is set up with the OBSTACLE and
 * SUNKFENCE flags, a Radius and a Step.
 */
using UnityEngine;
using System;
using DRALEBEX;

namespace LBehaviorTree
{
	[System.Serializable]
    [BehaviourNode("Entity之间是否阻挡", "Entity/Scane", 0.0f, 0f)]
    [BehaviourNodeDescription("判断两个Entity之间是否有障碍或矮墙。")]
	public class BTScane : BTLeaf
	{
		[TreeVariableID(typeof(KernalEntity))]
        private int EntityAID;
		[TreeVariableID(typeof(KernalEntity))]
        private int EntityBID;

		[BehaviourNodeVariable]
        private bool OBSTACLE;
        [BehaviourNodeVariable]
        private bool SUNKFENCE;
        [BehaviourNodeVariable]
        private LFixed Radius;
        [BehaviourNodeVariable]
        private LFixed Step;

		public BTScane()
		{
		}

		public BTScane(int EntityAID, int EntityBID, bool OBSTACLE, bool SUNKFENCE, LFixed Radius, LFixed Step)
		{
			this.EntityAID = EntityAID;
            this.EntityBID = EntityBID;
            this.OBSTACLE = OBSTACLE;
            this.SUNKFENCE = SUNKFENCE;
            this.Radius = Radius;
            this.Step = Step;
		}

        public override BTResult Tick(BTree tree)
		{
            base.Tick(tree);
            KernalEntity EntityA = tree.GetValue<KernalEntity>(EntityAID).value;
            KernalEntity EntityB = tree.GetValue<KernalEntity>(EntityBID).value;
            KBattleMessageManager BMM = KernalCache.Instance.BattleMessageManager;
            // ScanePrepare must come before Scane, and ScaneOver after it. The settings are passed
            // in again on every tick and closed with ScaneOver before the result is used.
            BMM.ScanePrepare(OBSTACLE, SUNKFENCE, Radius, Step);
            bool scane = BMM.Scane(EntityA.Transform.position, EntityB.Transform.position);
            BMM.ScaneOver();
            if (scane)
            {
                return ChangeState(BTResult.Success);
            }
			return ChangeState(BTResult.Failure);
		}
	}
}
