/*
 * State machine check that succeeds when the hero in tree variable 10001 should enter AI
 * trusteeship.
 */
using System;
using DRALEBEX;

namespace LBehaviorTree
{
    [Serializable]
    [BehaviourNode("是否进入AI托管", "StateMachine/SMEnterTrusteeship", 0, 0)]
    [BehaviourNodeDescription("状态机专用节点。是否进入AI托管。")]
    public class SMEnterTrusteeship : BTLeaf
    {
        public SMEnterTrusteeship()
        { }

        public override BTResult Tick(BTree tree)
        {
            base.Tick(tree);

            KernalEntity hero = tree.GetValue<KernalEntity>(10001).value;
            // Succeeds when ContinueOperateHero returns false for the hero; SMExitTrusteeship
            // tests the opposite.
            if (!KernalCache.Instance.BattleMessageManager.ContinueOperateHero(hero)) return ChangeState(BTResult.Success);

            return ChangeState(BTResult.Failure);
        }
    }
}
