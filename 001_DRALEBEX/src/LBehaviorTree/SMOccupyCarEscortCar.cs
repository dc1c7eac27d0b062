/*
 * State machine check that succeeds while the occupy mode, looked up with
 * KGameScene.Current.Get(10), is in its ESCORT_CAR link.
 */
using System;
using DRALEBEX;

namespace LBehaviorTree
{
    [Serializable]
    [BehaviourNode("占点推车模式是否进入推车模式", "StateMachine/SMOccupyCarEscortCar", 0, 0)]
    [BehaviourNodeDescription("状态机专用节点。占点推车模式是否进入推车阶段。")]
    public class SMOccupyCarEscortCar : BTLeaf
    {
        public SMOccupyCarEscortCar()
        { }

        public override BTResult Tick(BTree tree)
        {
            base.Tick(tree);

            KOccupyGameMode gameMode = KGameScene.Current.Get(10) as KOccupyGameMode;
            // A missing mode, or a mode of another type, gives null from the as cast and so
            // returns Failure.
            if (gameMode != null && gameMode.mModel.CurLinkType == E_OCCUPY_LINK_TYPE.ESCORT_CAR) return ChangeState(BTResult.Success);

            return ChangeState(BTResult.Failure);
        }
    }
}
