/*
 * Leaf node that steers the entity under tree variable 10001 along the direction in PointID. It
 * turns that direction's x and z into an angle and issues a move command. Tick keeps returning
 * Running, and Reset issues the stop command, so the movement lasts until the tree resets this
 * node.
 */
namespace LBehaviorTree
{
    using System;


    /// <summary>向某个点直接移动</summary>
    [Serializable]
    [BehaviourNode("向某个点直接移动", "PathFinding/DirMove")]
    [BehaviourNodeDescription("直接通过修改Entity的KMoveComponent中的LastCmd_RotationY和AngleInfo来强制AI行走，这个节点不寻路。\nPointID是方向，不是位置")]
    public class BTDirMove : BTLeaf
    {
        //point move to
        [TreeVariableID(typeof(DRALEBEX.Vec3))]
        private int PointID;



        public BTDirMove() { }
        public BTDirMove(int PointID)
        {
            this.PointID = PointID;
        }

        public override BTResult Tick(BTree tree)
        {
            base.Tick(tree);

            var point = tree.GetValue<DRALEBEX.Vec3>(this.PointID).value;
            var self = tree.GetValue<DRALEBEX.KernalEntity>(10001).value;

            // Only x and z feed the angle, so the y part of the direction has no effect.
            var angle = DRALEBEX.Tr.Angle(point.x, point.z);
            self.KMove.OnMove_Internal((short)angle);

            return ChangeState(BTResult.Running);
        }

        /// <summary>
        /// Without this stop call, the last move command from Tick would stay in effect after the
        /// node leaves.
        /// </summary>
        public override void Reset(BTree tree)
        {
            base.Reset(tree);

            var self = tree.GetValue<DRALEBEX.KernalEntity>(10001).value;
            self.KMove.OnStopCmd_Internal();
        }
    }
}
