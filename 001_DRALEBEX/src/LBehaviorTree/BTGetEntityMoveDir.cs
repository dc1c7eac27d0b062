/*
 * Leaf node that turns an entity's current move angle into a forward direction and stores it in
 * ContainerID. It has three outcomes. Invalid, with an error logged, when the Target variable does
 * not exist. Failure when the entity, its KMove or AngleInfo is missing, or when it is not moving.
 * Success otherwise.
 */
namespace LBehaviorTree
{
    using System;

    /// <summary>获得Entity移动方向</summary>
    [Serializable]
    [BehaviourNode("获得Entity移动方向", "Entity/GetEntityMoveDir")]
    public class BTGetEntityMoveDir : BTLeaf
    {
        //Target
        [TreeVariableID(typeof(DRALEBEX.KernalEntity))]
        private int Target;
        //Dir
        [TreeVariableID(typeof(DRALEBEX.Vec3))]
        private int ContainerID;



        public BTGetEntityMoveDir() { }
        public BTGetEntityMoveDir(int Target, int ContainerID)
        {
            this.Target = Target;
            this.ContainerID = ContainerID;
        }

        public override BTResult Tick(BTree tree)
        {
            base.Tick(tree);

            BTVarible<DRALEBEX.KernalEntity> var_target = tree.GetValue<DRALEBEX.KernalEntity>(this.Target);
            if (var_target == null)
            {
                LogMessage.LogError("BTGetEntityMoveDir没有找到Target：" + this.Target);
                // Invalid rather than Failure marks a missing variable, which differs from an
                // entity that simply is not moving.
                return ChangeState(BTResult.Invalid);
            }


            DRALEBEX.KernalEntity target = var_target.value;
            if (target == null || target.KMove == null || target.KMove.AngleInfo == null || !target.KMove.AngleInfo.Moving)
            {
                return ChangeState(BTResult.Failure);
            }

            int angle = target.KMove.AngleInfo.MoveAngle;
            // Rotating Vec3.forward by MoveAngle gives the heading as a direction vector, the same
            // form BTDirMove takes as its PointID.
            DRALEBEX.Vec3 forward = new DRALEBEX.Rot(angle) * DRALEBEX.Vec3.forward;
            tree.SetVarible<DRALEBEX.Vec3>(this.ContainerID, forward);

            return ChangeState(BTResult.Success);
        }
    }
}
