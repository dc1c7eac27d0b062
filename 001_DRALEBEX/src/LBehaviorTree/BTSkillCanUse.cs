/*
 * Asks the battle message manager whether an entity can use a skill whose id is read from an int
 * tree variable, and succeeds when it can.
 */
using UnityEngine;
using System;
using DRALEBEX;

namespace LBehaviorTree
{
    [System.Serializable]
    [BehaviourNode("技能是否可用", "Entity/SkillCanUse", 0.0f, 0f)]
    public class BTSkillCanUse : BTLeaf
    {
        [TreeVariableID(typeof(KernalEntity))]
        private int EntityID;
        /// <summary>
        /// Holds the id of the tree variable that contains the skill id, not the skill id itself;
        /// the constructor's SkillID argument is stored here.
        /// </summary>
        [TreeVariableID(typeof(int))]
        private int SkillValueID;

        public BTSkillCanUse()
        {
        }

        public BTSkillCanUse(int EntityID, int SkillID)
        {
            this.EntityID = EntityID;
            this.SkillValueID = SkillID;
        }

        public override BTResult Tick(BTree tree)
        {
            base.Tick(tree);
            KernalEntity Entity = tree.GetValue<KernalEntity>(EntityID).value;
            BTVarible<int> SkillValue = tree.GetValue<int>(SkillValueID);
            // A missing skill variable fails; the entity value is passed on without a check.
            if(SkillValue==null)
            {
                return ChangeState(BTResult.Failure);
            }
            int SkillID = SkillValue.value;
            if (KernalCache.Instance.BattleMessageManager.SkillCanUse(Entity, SkillID))
            {
                return ChangeState(BTResult.Success);
            }
            return ChangeState(BTResult.Failure);
        }
    }
}
