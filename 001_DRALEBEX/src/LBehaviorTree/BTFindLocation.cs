/*
 * Leaf node that asks the battle message manager which occupy point contains the entity under tree
 * variable 10001. It writes that point to ContainerID and returns Success, or returns Failure when
 * GetLocationPoint gives null.
 */
namespace LBehaviorTree
{
    using System;

    /// <summary>Entity是否在占领点</summary>
    [Serializable]
    [BehaviourNode("Entity是否在占领点", "Entity/FindLocation")]
    [BehaviourNodeDescription("针对三路占点模式，如果AI在某一个占领点，则将占领点KOccupyPointLogic存入ContgainerID中，并返回成功，否则返回失败。")]
    public class BTFindLocation : BTLeaf
    {
        // container Point
        [TreeVariableID(typeof(DRALEBEX.KOccupyPointLogic))]
        private int ContainerID;



        public BTFindLocation() { }
        public BTFindLocation(int ContainerID)
        {
            this.ContainerID = ContainerID;
        }

        public override BTResult Tick(BTree tree)
        {
            base.Tick(tree);

            var self = tree.GetValue<DRALEBEX.KernalEntity>(10001).value;
            DRALEBEX.KOccupyPointLogic occ_point = DRALEBEX.KernalCache.Instance.BattleMessageManager.GetLocationPoint(self);
            // The variable is written before the null test, so a Failure also overwrites
            // ContainerID with null.
            tree.SetVarible<DRALEBEX.KOccupyPointLogic>(this.ContainerID, occ_point);
            if (occ_point == null)
            {
                return ChangeState(BTResult.Failure);
            }

            return ChangeState(BTResult.Success);
        }
    }
}
