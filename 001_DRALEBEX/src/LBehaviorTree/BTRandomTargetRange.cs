/*
 * Action leaf that draws a random offset around the entity in TargetID and stores the resulting
 * world position in PointContainerID. The offset is drawn in the entity's local frame and turned
 * by its Transform.rotation, so any angle limits are relative to that rotation.
 */
using LBehaviorTree;
using DRALEBEX;
using System;

namespace LBehaviorTree
{
    [Serializable]
    [BehaviourNodeAttribute("目标点范围内随机一个位置", "Calculate/RandomTargetRange", BTCategory.Action)]
    public class BTRandomTargetRange : BTLeaf
    {
        [TreeVariableID(typeof(Vec3))]
        int PointContainerID;

        [TreeVariableID(typeof(KernalEntity))]
        int TargetID;

        [BehaviourNodeVariable]
        LFixed Range;
        [BehaviourNodeVariable]
        LFixed MinRange;
        /// <summary>
        /// When false, AngleStart and AngleEnd are ignored and the two-argument RangeCircle is
        /// used.
        /// </summary>
        [BehaviourNodeVariable]
        bool SpecificAngle;
        [BehaviourNodeVariable]
        LFixed AngleStart;
        [BehaviourNodeVariable]
        LFixed AngleEnd;

        public BTRandomTargetRange()
        {
        }

        public BTRandomTargetRange(int PointContainerID, int TargetID, LFixed Range, LFixed MinRange, bool SpecificAngle, LFixed AngleStart, LFixed AngleEnd)
        {
            this.PointContainerID = PointContainerID;
            this.TargetID = TargetID;
            this.Range = Range;
            this.MinRange = MinRange;
            this.SpecificAngle = SpecificAngle;
            this.AngleStart = AngleStart;
            this.AngleEnd = AngleEnd;
        }

        public override BTResult Tick(BTree tree)
        {
            base.Tick(tree);

            KernalEntity returnEntiy = (tree.GetValue<KernalEntity>(TargetID)).value;
            Vec3 result;
            if (SpecificAngle)
            {
                result = KernalCache.Instance.Random.RangeCircle(Range, MinRange, AngleStart, AngleEnd);
            }
            else
            {
                result = KernalCache.Instance.Random.RangeCircle(Range, MinRange);
            }

            // Rotating before adding carries the local offset into world space around the target.
            // Without the rotation, the offset would lie along world axes.
            result = returnEntiy.Transform.position + returnEntiy.Transform.rotation * result;

            tree.SetVarible(PointContainerID, result);

            return ChangeState(BTResult.Success);
        }
    }
}
