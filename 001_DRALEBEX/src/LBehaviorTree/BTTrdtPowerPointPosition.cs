/*
 * Leaf node that copies the three-road tower mode's power point position into a Vec3 tree variable
 * and succeeds.
 */
using DRALEBEX;
using System;

namespace LBehaviorTree
{
    [Serializable]
    [BehaviourNode("(三路推塔)获取能量点位置", "Game/BTTrdtPowerPointPosition", 0, 0)]
    [BehaviourNodeDescription("(三路推塔)获取能量点位置，并存储到containerId中")]
    public class BTTrdtPowerPointPosition : BTLeaf
    {
        [TreeVariableID(typeof(Vec3))]
        public int containerId;

        public BTTrdtPowerPointPosition()
        { }

        public override BTResult Tick(BTree tree)
        {
            base.Tick(tree);

            KThreeRoadDestroyTowerMode gameMode = KGameScene.Current.mGameMode as KThreeRoadDestroyTowerMode;
            // When the current scene mode is not KThreeRoadDestroyTowerMode, the node fails
            // without writing, so the variable keeps its old value.
            if (gameMode == null) return ChangeState(BTResult.Failure);

            Vec3 targetPos = gameMode.powerPointPosition;
            tree.SetVarible(containerId, targetPos);
            return ChangeState(BTResult.Success);
        }
    }
}
