/*
 * Action leaf that adds or subtracts the Vec3 values in VectorID1 and VectorID2, as IsAdd chooses,
 * and stores the result in ContainerID.
 */
using System;
using LBehaviorTree;
using DRALEBEX;

namespace LBehaviorTree
{
    [Serializable]
    [BehaviourNodeAttribute("向量加减", "Calculate/VectorAddition", BTCategory.Action)]
    public class BTVectorAddition : BTLeaf
    {
        //矢量1
        [TreeVariableID(typeof(Vec3))]
        int VectorID1;
        //矢量2
        [TreeVariableID(typeof(Vec3))]
        int VectorID2;
        //输出矢量位置
        [TreeVariableID(typeof(Vec3))]
        int ContainerID;
        /// <summary>
        /// True adds; false computes vector1 minus vector2, so operand order matters only when
        /// subtracting.
        /// </summary>
        [BehaviourNodeVariable]
        bool IsAdd;

        public BTVectorAddition()
        {
        }

        public BTVectorAddition(int VectorID1, int VectorID2, int ContainerID, bool IsAdd)
        {
            this.VectorID1 = VectorID1;
            this.VectorID2 = VectorID2;
            this.ContainerID = ContainerID;
            this.IsAdd = IsAdd;
        }

        public override BTResult Tick(BTree tree)
        {
            base.Tick(tree);
            Vec3 vector1 = Vec3.zero;
            // A VectorID1 of -1 makes the first operand zero, so with IsAdd false the node negates
            // vector2; for example, (1, 2, 3) becomes (-1, -2, -3).
            if (VectorID1 != -1)
            {
                vector1 = tree.GetValue<Vec3>(VectorID1).value;
            }
            // VectorID2 has no such fallback and is always read.
            Vec3 vector2 = tree.GetValue<Vec3>(VectorID2).value;
            Vec3 result;
            if (IsAdd)
            {
                result = vector1 + vector2;
            }
            else
            {
                result = vector1 - vector2;
            }

            tree.SetVarible(ContainerID, result);
            return ChangeState(BTResult.Success);
        }
    }
}
