/*
 * Action leaf that reads the Vec3 in VectorID, takes its normalizedWithoutY form, writes that into
 * ContainerID and always reports Success.
 */
using System;
using LBehaviorTree;
using DRALEBEX;

namespace LBehaviorTree
{
    [Serializable]
    [BehaviourNodeAttribute("归一化向量", "Calculate/NormalizeVector", BTCategory.Action)]
    public class BTNormalizeVector : BTLeaf
    {
        //矢量
        [TreeVariableID(typeof(Vec3))]
        int VectorID;
        //输出矢量位置
        [TreeVariableID(typeof(Vec3))]
        int ContainerID;

        public BTNormalizeVector()
        {
            
        }

        public BTNormalizeVector(int VectorID, int ContainerID)
        {
            this.VectorID = VectorID;
            this.ContainerID = ContainerID;
        }

        public override BTResult Tick(BTree tree)
        {
            base.Tick(tree);
            Vec3 vector = tree.GetValue<Vec3>(VectorID).value;
            Vec3 result = vector.normalizedWithoutY;

            // ContainerID is written only after VectorID has been read, so pointing both IDs at
            // one slot replaces the input with its normalized form.
            tree.SetVarible(ContainerID, result);
            return ChangeState(BTResult.Success);
        }
    }
}
