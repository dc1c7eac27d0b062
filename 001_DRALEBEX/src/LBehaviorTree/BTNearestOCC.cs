/*
 * Action leaf that finds the occupy point closest to the entity in CenterID and stores that
 * point's position in the Vec3 variable ContainerID. It reports Failure only when the CenterID
 * slot is missing.
 */
using LBehaviorTree;
using DRALEBEX;

namespace LBehaviorTree
{
    [System.Serializable]
    [BehaviourNodeAttribute("最近的一个占领点", "Game/NearestOCC", BTCategory.Action)]
    [BehaviourNodeDescriptionAttribute("离CenterID最近的一个占领点(KOccupyPointLogic)，结果存入到ContainerID。")]
    public class BTNearestOCC : BTLeaf
    {
        [TreeVariableID(typeof(KernalEntity))]
        int CenterID;
        [TreeVariableID(typeof(Vec3))]
        int ContainerID;

        public BTNearestOCC()
        {
        }

        public BTNearestOCC(int CenterID, int ContainerID)
        {
            this.CenterID = CenterID;
            this.ContainerID = ContainerID;
        }

        public override BTResult Tick(BTree tree)
        {
            base.Tick(tree);

            BTVarible<KernalEntity> e = tree.GetValue<KernalEntity>(CenterID);
            if (e == null)
            {
                LogMessage.LogError("BTNearestOCC CenterID:" + CenterID + " 不正确!");
                return ChangeState(BTResult.Failure);
            }
            Vec3 position = e.value.Transform.position;

            var list = KernalCache.Instance.BattleMessageManager.GetPoints();
            Vec3 p = Vec3.zero;
            // Starting at maxValue lets the first point always win the comparison. With no points
            // the loop never runs, and Vec3.zero is stored.
            LFixed minDisSqr = LFixed.maxValue;

            for (int i = 0, iMax = list.Count; i < iMax; i++)
            {
                KOccupyPointLogic logic = list[i];
                // Squared distances keep the same order as true distances, so no square root is
                // needed. Strict less-than keeps the earlier point on ties.
                LFixed newDis = (logic.OccupyPointPos - position).fastSqrMagnitude;
                if (newDis < minDisSqr)
                {
                    p = logic.OccupyPointPos;
                    minDisSqr = newDis;
                }
            }

            tree.SetVarible(ContainerID, p);

            return ChangeState(BTResult.Success);
        }
    }
}
