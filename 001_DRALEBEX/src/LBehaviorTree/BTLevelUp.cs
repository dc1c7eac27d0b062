/*
 * Action leaf that passes the tree's main entity to the battle message manager's LevelUp and
 * always reports Success; it has no configurable fields.
 */
using LBehaviorTree;
using DRALEBEX;

namespace LBehaviorTree
{
    [System.Serializable]
    [BehaviourNodeAttribute("升级天赋", "Entity/LevelUp", BTCategory.Action)]
    [BehaviourNodeDescriptionAttribute("没什么可配置的，就是随机左右选一个天赋升级。")]
    public class BTLevelUp : BTLeaf
    {
        public BTLevelUp()
        {
        }

        public override BTResult Tick(BTree tree)
        {
            base.Tick(tree);
            // The entity comes from the fixed MainEntityID slot, not from a configurable variable.
            KernalEntity entity = tree.GetValue<KernalEntity>((int)EnumBehaviorTreeVariableID.MainEntityID).value;
            KernalCache.Instance.BattleMessageManager.LevelUp(entity);
            return ChangeState(BTResult.Success);
        }
    }
}
