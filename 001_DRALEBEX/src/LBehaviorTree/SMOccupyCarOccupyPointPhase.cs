/*
 * State machine check that succeeds while the occupy mode, looked up with
 * KGameScene.Current.Get(10), is in its OCCUPY_POINT link.
 */
using System;
using DRALEBEX;

namespace LBehaviorTree
{
    [Serializable]
    [BehaviourNode("占点推车模式是否进入占点阶段", "StateMachine/SMOccupyCarOccupyPointPhase", 0, 0)]
    [BehaviourNodeDescription("状态机专用节点。占点推车模式是否进入占点阶段。")]
    public class SMOccupyCarOccupyPointPhase : BTLeaf
    {
        public SMOccupyCarOccupyPointPhase()
        { }

        public override BTResult Tick(BTree tree)
        {
            base.Tick(tree);

            KOccupyGameMode gameMode = KGameScene.Current.Get(10) as KOccupyGameMode;
            // A missing mode, or a mode of another type, gives null from the as cast and so
            // returns Failure.
            if (gameMode != null && gameMode.mModel.CurLinkType == E_OCCUPY_LINK_TYPE.OCCUPY_POINT) return ChangeState(BTResult.Success);

            return ChangeState(BTResult.Failure);
        }
    }
}
