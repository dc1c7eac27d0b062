/*
 * Leaf node that stores element 0 of an entity list variable into an entity variable. It returns
 * Failure for an empty list and Success otherwise.
 */
namespace LBehaviorTree
{
    using System;
    using System.Collections.Generic;

    /// <summary>获取Entity列表第一个</summary>
    [Serializable]
    [BehaviourNode("获取Entity列表第一个", "Entity/TargetsFirst")]
    public class BTTargetsFirst : BTLeaf
    {
        //from list
        [TreeVariableID(typeof(List<DRALEBEX.KernalEntity>))]
        private int ListID;
        //into entity
        [TreeVariableID(typeof(DRALEBEX.KernalEntity))]
        private int TargetID;



        public BTTargetsFirst() { }
        public BTTargetsFirst(int ListID, int TargetID)
        {
            this.ListID = ListID;
            this.TargetID = TargetID;
        }

        public override BTResult Tick(BTree tree)
        {
            base.Tick(tree);

            var list = tree.GetValueList<DRALEBEX.KernalEntity>(this.ListID);
            // The list is read without a null check, so ListID must name an existing list. Once
            // BTTargetsSort has ordered that list, element 0 is the first entity in the chosen
            // order.
            if (list.Count == 0)
            {
                return ChangeState(BTResult.Failure);
            }
            else
            {
                tree.SetVarible<DRALEBEX.KernalEntity>(this.TargetID, list[0]);
                return ChangeState(BTResult.Success);
            }
        }
    }
}
