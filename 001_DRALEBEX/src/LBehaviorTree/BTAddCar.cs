/*
 * Leaf node that writes the car entity held by KernalCache.Instance into the tree variable named
 * by ContainerID and returns Success. The value is stored without any check.
 */
namespace LBehaviorTree
{
    using System;

    /// <summary>获取车辆Entity</summary>
    [Serializable]
    [BehaviourNode("获取车辆Entity", "Entity/AddCar")]
    public class BTAddCar : BTLeaf
    {
        ////container Entity
        [TreeVariableID(typeof(DRALEBEX.KernalEntity))]
        private int ContainerID;



        /// <summary>
        /// The parameterless constructor leaves ContainerID at 0, so that is the variable written
        /// unless another id is set.
        /// </summary>
        public BTAddCar() { }
        public BTAddCar(int ContainerID)
        {
            this.ContainerID = ContainerID;
        }

        public override BTResult Tick(BTree tree)
        {
            base.Tick(tree);

            tree.SetVarible<DRALEBEX.KernalEntity>(this.ContainerID, DRALEBEX.KernalCache.Instance.CarEntity);
            return ChangeState(BTResult.Success);
        }
    }
}
