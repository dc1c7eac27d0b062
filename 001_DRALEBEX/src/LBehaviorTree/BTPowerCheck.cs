/*
 * Tests one power value of an entity against value, using the same three OR-combined relation
 * flags as the list count check. The power entry is looked up by powerId in the model's skill
 * status info. A missing entity variable or power entry logs an error and fails.
 */
using UnityEngine;
using System;
using DRALEBEX;

namespace LBehaviorTree
{
    [System.Serializable]
    [BehaviourNode("Entity能量判断", "Entity/PowerCheck", 0.0f, 0f)]
    public class BTPowerCheck : BTLeaf
    {
        [TreeVariableID(typeof(KernalEntity))]
        private int entityId;
        [BehaviourNodeVariable]
        private int powerId;
        [BehaviourNodeVariable]
        private bool less;
        [BehaviourNodeVariable]
        private bool equal;
        [BehaviourNodeVariable]
        private bool greater;
        [BehaviourNodeVariable]
        private int value;

        public BTPowerCheck()
        {
        }

        public BTPowerCheck(int entityId, int powerId, bool less, bool equal, bool greater, int value)
        {
            this.entityId = entityId;
            this.less = less;
            this.equal = equal;
            this.greater = greater;
            this.powerId = powerId;
            this.value = value;
        }

        public override BTResult Tick(BTree tree)
        {
            base.Tick(tree);
            // The flag check runs before any lookup, so a node with all flags equal fails without
            // logging.
            if(less == equal && equal == greater)
            {
                return BTResult.Failure;
            }
            BTVarible<KernalEntity> entity = tree.GetValue<KernalEntity>(entityId);
            if(entity == null)
            {
                UnityEngine.Debug.LogErrorFormat("BTPowerCheck: entityId {0} 在BT树中查找不到对应的Entity", entityId);
                return BTResult.Failure;
            }

            KernalEntity e = entity.value;
            // The entity variable must hold an entity whose model has skill status info; only the
            // variable itself is checked for null.
            KernalEntityModel model = e.Model;
            KSkillPowerInfo info = model.SkillStatusInfo.GetPowerInfo(powerId);
            if(info == null)
            {
                UnityEngine.Debug.LogErrorFormat("BTPowerCheck: 在Entity {0}中查找不到 powerId {1} 的能量值信息", entityId, powerId);
                return BTResult.Failure;
            }
            // The current LFixed value is compared with the integer value. For example, with value
            // 50 and current 50, greater alone fails, while greater plus equal succeeds.
            LFixed current = info.Current;
            bool result = false;
            if(less)
            {
                result |= (current < value);
            }
            if(equal)
            {
                result |= (current == value);
            }
            if(greater)
            {
                result |= (current > value);
            }

            return (result ? BTResult.Success : BTResult.Failure);
        }
    }
}
