/*
 * Leaf node that stores the forward vector of an entity's Transform into a Vec3 tree variable and
 * returns Success. The stored value is a direction, the form BTDirMove reads from its PointID.
 */
namespace LBehaviorTree
{
    using System;

    /// <summary>Entity正前方</summary>
    [Serializable]
    [BehaviourNode("Entity正前方", "Entity/EntityForward")]
    [BehaviourNodeDescription("获取Entity面朝正前方方向存入PointID中(是方向！不是位置！)")]
    public class BTEntityForward : BTLeaf
    {
        [TreeVariableID(typeof(DRALEBEX.KernalEntity))]
        private int EntityID;
        [TreeVariableID(typeof(DRALEBEX.Vec3))]
        private int PointID;



        public BTEntityForward() { }
        public BTEntityForward(int EntityID, int PointID)
        {
            this.EntityID = EntityID;
            this.PointID = PointID;
        }

        public override BTResult Tick(BTree tree)
        {
            base.Tick(tree);

            // The entity variable is dereferenced without checks, so EntityID must hold a live
            // entity before this node runs.
            var self = tree.GetValue<DRALEBEX.KernalEntity>(this.EntityID).value;

            tree.SetVarible<DRALEBEX.Vec3>(this.PointID, self.Transform.forward);

            return ChangeState(BTResult.Success);
        }
    }
}
