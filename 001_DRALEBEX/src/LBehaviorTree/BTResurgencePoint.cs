/*
 * Action leaf that looks up the respawn position for the entity in EntityID through
 * BornPosInfo.Current, keyed by the entity's model ID, and stores that position in ContainerID.
 */
using System;
using LBehaviorTree;
using DRALEBEX;

namespace LBehaviorTree
{
    [Serializable]
    [BehaviourNodeAttribute("获得出生点位置", "Entity/ResurgencePoint", BTCategory.Action)]
    public class BTResurgencePoint : BTLeaf
    {
        [TreeVariableID(typeof(KernalEntity))]
        int EntityID;
        [TreeVariableID(typeof(Vec3))]
        int ContainerID;

        public BTResurgencePoint()
        {
        }

        /// <summary>
        /// Only ContainerID is assigned here; EntityID keeps its default or deserialized value.
        /// </summary>
        public BTResurgencePoint(int ContainerID)
        {
            this.ContainerID = ContainerID;
        }

        public override BTResult Tick(BTree tree)
        {
            base.Tick(tree);
            KernalEntity entity = tree.GetValue<KernalEntity>(EntityID).value;

            BornPosInfo.TransformData p = BornPosInfo.Current.GetResurgencePoint(entity.Model.ID);
            Vec3 pos = p.Pos;

            tree.SetVarible(ContainerID, pos);
            return ChangeState(BTResult.Success);
        }
    }
}
