/*
 * Action leaf that multiplies the Vec3 in VectorID by a scale, stores the product in ContainerID
 * and always reports Success.
 */
using System;
using LBehaviorTree;
using DRALEBEX;

namespace LBehaviorTree
{
    [Serializable]
    [BehaviourNodeAttribute("向量缩放", "Calculate/VectorScale", BTCategory.Action)]
    public class BTVectorScale : BTLeaf
    {
        //矢量1
        [TreeVariableID(typeof(Vec3))]
        int VectorID;
        [TreeVariableID(typeof(LFixed))]
        int ScaleID;
        [BehaviourNodeVariable]
        LFixed Scale;
        [TreeVariableID(typeof(Vec3))]
        int ContainerID;

        public BTVectorScale()
        {
        }

        public BTVectorScale(int VectorID, int ScaleID, LFixed Scale, int ContainerID)
        {
            this.VectorID = VectorID;
            this.ScaleID = ScaleID;
            this.Scale = Scale;
            this.ContainerID = ContainerID;
        }

        public override BTResult Tick(BTree tree)
        {
            base.Tick(tree);
            Vec3 vector1 = tree.GetValue<Vec3>(VectorID).value;
            LFixed scale;
            // A negative ScaleID selects the fixed Scale set on the node; otherwise the LFixed in
            // tree variable ScaleID is used and Scale is ignored. For example, ScaleID -1 with
            // Scale 2 turns (1, 0, 3) into (2, 0, 6).
            if (ScaleID < 0)
            {
                scale = Scale;
            }
            else
            {
                scale = tree.GetValue<LFixed>(ScaleID).value;
            }
            Vec3 result = vector1 * scale;

            tree.SetVarible(ContainerID, result);
            return ChangeState(BTResult.Success);
        }
    }
}
