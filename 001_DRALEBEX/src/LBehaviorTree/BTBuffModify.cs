/*
 * Leaf node that adds or removes one buff on an entity taken from a tree variable. Tick rejects
 * negative ids, resolves the entity, then calls AddBuffWithoutSkillInfo or RemoveBuffById on its
 * Model.AllBuffs, according to modifyType.
 */
namespace LBehaviorTree
{
    using System;
    using System.Collections.Generic;

    /// <summary>添加/移除Buff</summary>
    [Serializable]
    [BehaviourNode("添加/移除Buff", "Buff/BuffModify")]
    public class BTBuffModify : BTLeaf
    {
        public enum ModifyType { Add, Remove }



        // 操作对像
        [TreeVariableID(typeof(DRALEBEX.KernalEntity))]
        private int buffToEntityId;
        // buffId
        [BehaviourNodeVariable]
        private int buffId;
        // 修改类型
        [BehaviourNodeVariable]
        private ModifyType modifyType = ModifyType.Add;



        public BTBuffModify() { }
        public BTBuffModify(int buffToEntityId, int buffId, ModifyType modifyType)
        {
            this.buffToEntityId = buffToEntityId;
            this.buffId = buffId;
            this.modifyType = modifyType;
        }

        public override BTResult Tick(BTree tree)
        {
            base.Tick(tree);

            // A negative id in either field ends the node with Failure before any tree lookup or
            // buff change.
            if (this.buffToEntityId < 0 || this.buffId < 0)
            {
                return BTResult.Failure;
            }

            var var_entity_mod = tree.GetValue<DRALEBEX.KernalEntity>(this.buffToEntityId);
            // Both the wrapper and the entity it holds are checked before the buff data is reached.
            if (var_entity_mod == null || var_entity_mod.value == null)
            {
                return BTResult.Failure;
            }

            var entity_mod = var_entity_mod.value;
            DRALEBEX.KBuffData buffData = entity_mod.Model.AllBuffs;
            if (this.modifyType == ModifyType.Add)
            {
                // Null is passed as the second argument, so the buff is added without any skill
                // information attached.
                buffData.AddBuffWithoutSkillInfo(this.buffId, null);
            }
            else if (this.modifyType == ModifyType.Remove)
            {
                buffData.RemoveBuffById(this.buffId, true);
            }

            // Success is returned after either buff call, and that call's own outcome is not
            // checked.
            return BTResult.Success;
        }

        /// <summary>
        /// Empty override: the node keeps no state between ticks, so a reset has nothing to clear.
        /// </summary>
        protected override void OnReset(BTree tree)
        {
        }
    }
}
