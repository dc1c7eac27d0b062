/*
 * Filters a tree entity list by squared distance from a center and writes the matches into a
 * second tree list. IsEntity chooses whether the center is an entity's position or a Vec3
 * variable. The threshold is SqrValue, already squared, when ValueID is negative; otherwise it is
 * an LFixed tree variable that is squared here. Matches are gathered in a pooled list before
 * Target is cleared, so OriginID and TargetID may name the same list. The node succeeds when
 * anything matched.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using DRALEBEX;

namespace LBehaviorTree
{
    [System.Serializable]
    [BehaviourNode("按照距离条件查找所有Entity", "Entity/DistanceFiltrate", 0.0f, 0f)]
    [BehaviourNodeDescription("判断OriginID列表中所有Entity与CenterID位置距离是否满足条件，满足条件的结果加入到TargetID列表")]
    public class BTDistanceFiltrate : BTLeaf
    {
        [BehaviourNodeVariable]
        bool IsEntity;
        [TreeVariableID(typeof(KernalEntity), typeof(Vec3))]
        private int CenterID;
        [TreeVariableID(typeof(List<KernalEntity>))]
        private int OriginID;
        [TreeVariableID(typeof(List<KernalEntity>))]
        private int TargetID;
        [BehaviourNodeVariable]
        private bool IsLess;
        [TreeVariableID(typeof(LFixed))]
        private int ValueID;
        [BehaviourNodeVariable]
        private LFixed SqrValue;

        public BTDistanceFiltrate()
        {
        }

        public BTDistanceFiltrate(bool IsEntity, int CenterID, int OriginID, int TargetID, bool IsLess, int ValueID, LFixed SqrValue)
        {
            this.IsEntity = IsEntity;
            this.CenterID = CenterID;
            this.OriginID = OriginID;
            this.TargetID = TargetID;
            this.IsLess = IsLess;
            this.ValueID = ValueID;
            this.SqrValue = SqrValue;
        }

        public override BTResult Tick(BTree tree)
        {
            base.Tick(tree);
            Vec3 Center = Vec3.zero;
            if(IsEntity)//如果是Entity
            {
                KernalEntity EntityCenterID = tree.GetValue<KernalEntity>(CenterID).value;
                // If the center entity or its transform is missing, the center stays at Vec3.zero.
                if (EntityCenterID != null && EntityCenterID.Transform != null)
                {
                    Center = EntityCenterID.Transform.position;
                }
            }
            else//如果是Vec3
            {
                Center = tree.GetValue<Vec3>(CenterID).value;
            }
            List<KernalEntity> Origin = tree.GetValueList<KernalEntity>(OriginID);
            List<KernalEntity> Target = tree.GetValueList<KernalEntity>(TargetID);
            LFixed Value = 0;
            if (ValueID < 0)
            {
                Value = SqrValue;
            }
            else
            {
                BTVarible<LFixed> ValueVar = tree.GetValue<LFixed>(ValueID);
                // If the variable is missing, Value stays 0, so with IsLess set only entities
                // exactly at the center pass.
                if (ValueVar != null)
                {
                    Value = ValueVar.value;
                    Value *= Value;
                }
            }
            List<KernalEntity> result = KernalCache.Instance.PoolManager.KernalEntityList_Pool.Get();
            result.Clear();
            for (int i = 0, k = Origin.Count; i < k; i++)
            {
                KernalEntity Temp = Origin[i];

                // With IsLess set, the node keeps entities whose squared distance is at most
                // Value; without it, those strictly beyond Value. Example: a radius variable of 3
                // gives Value 9. An offset of (2,0,2) has squared length 8, so 8 > 9 is false, and
                // the entity is kept only when IsLess is true.
                if (IsLess ^ ((Temp.Transform.position - Center).fastSqrMagnitude > Value))
                {
                    result.Add(Temp);
                }
            }
            Target.Clear();
            for (int i = 0, k = result.Count; i < k; i++)
            {
                Target.Add(result[i]);
            }
            result.Clear();
            KernalCache.Instance.PoolManager.KernalEntityList_Pool.Put(result);
            if (Target.Count > 0)
            {
                return ChangeState(BTResult.Success);
            }
            return ChangeState(BTResult.Failure);
        }
    }
}
