/*
 * Leaf node that keeps the entities of list OriginID for which a scan from a center point to their
 * positions passes, and writes them to list TargetID. IsEntity decides whether the center is an
 * entity's position or a Vec3. The battle message manager's scanner is set up with the obstacle
 * flags, radius and step, queried once per entity, then closed. Success means at least one entity
 * passed.
 */
namespace LBehaviorTree
{
    using System;
    using System.Collections.Generic;

    /// <summary>按是否有阻挡过滤列表</summary>
    [Serializable]
    [BehaviourNode("按是否有阻挡过滤列表", "Entity/ScaneFiltrate")]
    [BehaviourNodeDescription("判断OriginID列表中所有Entity与CenterID位置是否没有阻挡，结果加入到TargetID列表")]
    public class BTScaneFiltrate : BTLeaf
    {
        //是否是Entity
        [BehaviourNodeVariable]
        private bool IsEntity;

        ////KernalEntity or Vec3
        [TreeVariableID(typeof(DRALEBEX.KernalEntity), typeof(DRALEBEX.Vec3))]
        private int CenterID;

        //list from
        [TreeVariableID(typeof(List<DRALEBEX.KernalEntity>))]
        private int OriginID;

        //list into
        [TreeVariableID(typeof(List<DRALEBEX.KernalEntity>))]
        private int TargetID;

        //障碍
        [BehaviourNodeVariable]
        private bool OBSTACLE;
        //沉墙
        [BehaviourNodeVariable]
        private bool SUNKFENCE;
        //计算半径
        [BehaviourNodeVariable]
        private DRALEBEX.LFixed Radius;
        //步长
        [BehaviourNodeVariable]
        private DRALEBEX.LFixed Step;



        public BTScaneFiltrate() { }
        public BTScaneFiltrate(bool IsEntity, int CenterID, int OriginID, int TargetID, bool OBSTACLE, bool SUNKFENCE, DRALEBEX.LFixed Radius, DRALEBEX.LFixed Step)
        {
            this.IsEntity = IsEntity;
            this.CenterID = CenterID;
            this.OriginID = OriginID;
            this.TargetID = TargetID;
            this.OBSTACLE = OBSTACLE;
            this.SUNKFENCE = SUNKFENCE;
            this.Radius = Radius;
            this.Step = Step;
        }

        public override BTResult Tick(BTree tree)
        {
            base.Tick(tree);

            // center Point
            DRALEBEX.Vec3 CenterPoint;
            // IsEntity must match the type stored under CenterID, because it alone decides which
            // GetValue reads that variable.
            if (this.IsEntity)
            {
                var entity = tree.GetValue<DRALEBEX.KernalEntity>(this.CenterID).value;
                CenterPoint = entity.Transform.position;
            }
            else
            {
                CenterPoint = tree.GetValue<DRALEBEX.Vec3>(this.CenterID).value;
            }

            // entity Point
            var list_from = tree.GetValueList<DRALEBEX.KernalEntity>(this.OriginID);
            var targets = tree.GetValueList<DRALEBEX.KernalEntity>(this.TargetID);

            // Tmp Target
            List<DRALEBEX.KernalEntity> results = DRALEBEX.KernalCache.Instance.PoolManager.KernalEntityList_Pool.Get();
            results.Clear();

            DRALEBEX.KBattleMessageManager scaner = DRALEBEX.KernalCache.Instance.BattleMessageManager;
            // ScanePrepare must run before the Scane calls and ScaneOver after them. Each Scane
            // between them uses the flags, radius and step passed here.
            scaner.ScanePrepare(OBSTACLE, SUNKFENCE, Radius, Step);
            for (int i = 0, count = list_from.Count; i < count; i++)
            {
                var entity = list_from[i];
                var Result = scaner.Scane(CenterPoint, entity.Transform.position);

                if (Result) { results.Add(entity); }
            }
            scaner.ScaneOver();
            
            // cout not 0, complete
            targets.Clear();
            // Passing results through a pooled temporary list lets OriginID and TargetID name the
            // same list: targets is cleared only after list_from has been fully read.
            DRALEBEX.ListExt.AddRangeNoAlloc<DRALEBEX.KernalEntity>(targets, results);
            results.Clear();
            // The pooled list is emptied before it goes back, so the next user receives it empty,
            // and this node does not touch it after Put.
            DRALEBEX.KernalCache.Instance.PoolManager.KernalEntityList_Pool.Put(results);

            if (targets.Count > 0)
            {
                return ChangeState(BTResult.Success);
            }

            // else Failure
            return ChangeState(BTResult.Failure);
        }
    }
}
