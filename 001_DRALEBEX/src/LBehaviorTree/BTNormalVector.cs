/*
 * Action leaf that turns the Vec3 in VectorID a quarter turn in the x/z plane and stores the
 * perpendicular in ContainerID, with IsRight choosing the side.
 */
using System;
using LBehaviorTree;
using DRALEBEX;

namespace LBehaviorTree
{
    [Serializable]
    [BehaviourNodeAttribute("垂直向量", "Calculate/NormalVector", BTCategory.Action)]
    [BehaviourNodeDescriptionAttribute("返回VectorID存储的向量的垂直向量，放入ContainerID中")]
    public class BTNormalVector : BTLeaf
    {
        //矢量
        [TreeVariableID(typeof(Vec3))]
        int VectorID;
        //输出矢量位置
        [TreeVariableID(typeof(Vec3))]
        int ContainerID;

        [BehaviourNodeVariable]
        bool IsRight;

        public BTNormalVector()
        {
        }

        public BTNormalVector(int VectorID, int ContainerID, bool IsRight)
        {
            this.VectorID = VectorID;
            this.ContainerID = ContainerID;
            this.IsRight = IsRight;
        }

        public override BTResult Tick(BTree tree)
        {
            base.Tick(tree);
            Vec3 vector = tree.GetValue<Vec3>(VectorID).value;

            Vec3 result;
            if (IsRight)
            {
                // Only vector.x and vector.z are read, and the two branches negate each other. For
                // example, x=1 and z=0 passes (0, -1) to the two-argument Vec3 constructor when
                // IsRight is true, and (0, 1) when it is false.
                result = new Vec3(vector.z, -vector.x);
            }
            else
            {
                result = new Vec3(-vector.z, vector.x);
            }

            tree.SetVarible(ContainerID, result);
            return ChangeState(BTResult.Success);
        }
    }
}
