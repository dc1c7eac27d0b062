/*
 * State machine check that succeeds while the three-escort-tower mode, looked up with
 * KGameScene.Current.Get(11), is in its BOSS_ATK link.
 */
using System;
using DRALEBEX;

namespace LBehaviorTree
{
    [Serializable]
    [BehaviourNode("三路推塔模式是否进入Boss阶段", "StateMachine/SMThreeEscortTowerBossAttack", 0, 0)]
    [BehaviourNodeDescription("状态机专用节点。三路推塔模式是否进入Boss阶段。")]
    public class SMThreeEscortTowerBossAttack : BTLeaf
    {
        public SMThreeEscortTowerBossAttack()
        { }

        public override BTResult Tick(BTree tree)
        {
            base.Tick(tree);

            KThreeEscortTowerMode gameMode = KGameScene.Current.Get(11) as KThreeEscortTowerMode;
            // A missing mode, or a mode of another type, gives null from the as cast and so
            // returns Failure.
            if (gameMode != null && gameMode.mModel.CurGameLink == THREE_ESCORT_TOWER_LINK_TYPE.BOSS_ATK) return ChangeState(BTResult.Success);

            return ChangeState(BTResult.Failure);
        }
    }
}
