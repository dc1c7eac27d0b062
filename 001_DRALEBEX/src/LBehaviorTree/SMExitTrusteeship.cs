/*
 * State machine check on the hero in tree variable 10001 that succeeds when ContinueOperateHero
 * returns true.
 */
using System;
using DRALEBEX;

namespace LBehaviorTree
{
    [Serializable]
    [BehaviourNode("是否结束AI托管", "StateMachine/SMExitTrusteeship", 0, 0)]
    [BehaviourNodeDescription("状态机专用节点。是否退出AI托管。")]
    public class SMExitTrusteeship : BTLeaf
    {
        public SMExitTrusteeship()
        { }

        public override BTResult Tick(BTree tree)
        {
            base.Tick(tree);

            KernalEntity hero = tree.GetValue<KernalEntity>(10001).value;
            // The inverse of SMEnterTrusteeship, so the two nodes give opposite results for the
            // same hero and state.
            if (KernalCache.Instance.BattleMessageManager.ContinueOperateHero(hero)) return ChangeState(BTResult.Success);

            return ChangeState(BTResult.Failure);
        }
    }
}
