/*
 * Leaf node that scans every unit of the current KBuffLogic and keeps the one whose Center is
 * closest to the entity under tree variable 10001. Units whose mIsCoolDown flag is false are
 * skipped. Success means a unit was found and stored in ContainerID. Failure leaves ContainerID
 * unchanged.
 */
namespace LBehaviorTree
{
    using System;


    /// <summary>获得Entity最近的一个Buff点</summary>
    [Serializable]
    [BehaviourNode("获得Entity最近的一个Buff点", "Entity/FindNearestBuff")]
    [BehaviourNodeDescription("这里Buff是KBuffLogic，就是场景中血包一类的东西。")]
    public class BTFindNearestBuff : BTLeaf
    {
        // Point
        [TreeVariableID(typeof(DRALEBEX.KBuffLogic.Unit))]
        private int ContainerID;



        public BTFindNearestBuff() { }
        public BTFindNearestBuff(int ContainerID)
        {
            this.ContainerID = ContainerID;
        }

        public override BTResult Tick(BTree tree)
        {
            base.Tick(tree);

            var self = tree.GetValue<DRALEBEX.KernalEntity>(10001).value;
            var position = self.Transform.position;

            DRALEBEX.KBuffLogic.Unit target = null;
            // Starting from LFixed.maxValue means any eligible unit nearer than that bound
            // replaces the empty starting choice.
            DRALEBEX.LFixed distance = DRALEBEX.LFixed.maxValue;

            var list = DRALEBEX.KBuffLogic.Current.GetUnitList().GetList();

            for(int i=0, count = list.Count; i < count; i++)
            {
                var buff = list[i].Value;
                // not CD
                if (!buff.mIsCoolDown)
                {
                    continue;
                }
                // Handle
                var sqrDistance = (buff.Center - position).fastSqrMagnitude;
                // Squared distances rank units the same way real distances would, without a square
                // root. The test is a strict less-than, so of two equally near units the earlier
                // one is kept: for squared distances 4 and 4, the first stays.
                if (sqrDistance < distance)
                {
                    target = buff;
                    distance = sqrDistance;
                }
            }

            if (target != null)
            {
                tree.SetVarible<DRALEBEX.KBuffLogic.Unit>(this.ContainerID, target);
                return ChangeState(BTResult.Success);
            }

            return ChangeState(BTResult.Failure);
        }
    }
}
