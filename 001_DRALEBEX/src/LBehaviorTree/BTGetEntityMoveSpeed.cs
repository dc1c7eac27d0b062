/*
 * Behaviour tree action leaf that reads the current move speed of the entity in the Target tree
 * variable and writes it into the LFixed tree variable ContainerID.
 */
using LBehaviorTree;
using DRALEBEX;
using System;

namespace LBehaviorTree
{
    [Serializable]
    [BehaviourNode("获得Entity移动速度", "Entity/EntityMoveSpeed", BTCategory.Action)]
    public class BTGetEntityMoveSpeed : BTLeaf
    {
        /// <summary>
        /// Tree variable ID of the entity whose speed is read, used as the key passed to
        /// tree.GetValue.
        /// </summary>
        [TreeVariableID(typeof(KernalEntity))]
        int Target;
        [TreeVariableID(typeof(LFixed))]
        int ContainerID;

        public BTGetEntityMoveSpeed()
        {
        }

        public BTGetEntityMoveSpeed(int Target, int ContainerID)
        {
            this.Target = Target;
            this.ContainerID = ContainerID;
        }

        public override BTResult Tick(BTree tree)
        {
            base.Tick(tree);
            BTVarible<KernalEntity> targetEntity = tree.GetValue<KernalEntity>(Target);
            // A missing variable slot logs an error and ends Invalid. A slot holding no entity,
            // model or speed data ends Failure. Only complete data reaches Success.
            if (targetEntity == null)
            {
                LogMessage.LogError("BTGetEntityMoveSpeed没有找到Target：" + Target);
                return ChangeState(BTResult.Invalid);
            }
            KernalEntity entity = targetEntity.value;
            if (entity == null || entity.Model == null || entity.Model.SpeedData == null)
            {
                return ChangeState(BTResult.Failure);
            }
            tree.SetVarible(ContainerID, entity.Model.SpeedData.CurrentSpeed);
            return ChangeState(BTResult.Success);
        }
    }
}
