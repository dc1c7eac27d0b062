/*
 * Leaf node that writes the boss entity held by KernalCache.Instance into the tree variable named
 * by ContainerID and returns Success. BossEntity is stored as it is, without any check.
 */
namespace LBehaviorTree
{
    using System;

    /// <summary>获取Boss Entity</summary>
    [Serializable]
    [BehaviourNode("获取Boss Entity", "Entity/AddBoss")]
    public class BTAddBoss : BTLeaf
    {
        ////container Entity
        [TreeVariableID(typeof(DRALEBEX.KernalEntity))]
        private int ContainerID;



        public BTAddBoss() { }
        public BTAddBoss(int ContainerID)
        {
            this.ContainerID = ContainerID;
        }

        public override BTResult Tick(BTree tree)
        {
            base.Tick(tree);

            // Nothing in this node can fail, so later nodes must check the stored entity
            // themselves.
            tree.SetVarible<DRALEBEX.KernalEntity>(this.ContainerID, DRALEBEX.KernalCache.Instance.BossEntity);
            return ChangeState(BTResult.Success);
        }
    }
}
