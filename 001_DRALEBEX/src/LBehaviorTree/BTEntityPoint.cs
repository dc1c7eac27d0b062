/*
 * Leaf node that copies an entity's Transform.position into a Vec3 tree variable and returns
 * Success.
 */
namespace LBehaviorTree
{
    using System;

    /// <summary>获得Entity位置</summary>
    [Serializable]
    [BehaviourNode("获得Entity位置", "Entity/EntityPoint")]
    public class BTEntityPoint : BTLeaf
    {
        // entity
        [TreeVariableID(typeof(DRALEBEX.KernalEntity))]
        private int EntityID;
        // pos
        [TreeVariableID(typeof(DRALEBEX.Vec3))]
        private int PointID;



        public BTEntityPoint() { }
        public BTEntityPoint(int EntityID, int PointID)
        {
            this.EntityID = EntityID;
            this.PointID = PointID;
        }

        public override BTResult Tick(BTree tree)
        {
            base.Tick(tree);

            // Neither the variable nor the entity is checked, so EntityID must hold an entity with
            // a Transform before this node ticks.
            var self = tree.GetValue<DRALEBEX.KernalEntity>(this.EntityID).value;
            tree.SetVarible<DRALEBEX.Vec3>(this.PointID, self.Transform.position);
            return ChangeState(BTResult.Success);
        }
    }
}
