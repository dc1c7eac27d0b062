/*
 * Fills a tree entity list with the living entities from the entity manager's Heros, Summons and
 * Others lists, in that order. It succeeds only if at least one entity was added. The list is
 * cleared first, so it holds only this tick's result and stays empty when the node fails. Bosses
 * are also filtered by their current status.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using DRALEBEX;

namespace LBehaviorTree
{
    [System.Serializable]
    [BehaviourNode("获取所有Entity", "Entity/AddAllTarget", 0.0f, 0f)]
    [BehaviourNodeDescription("获取所有Heros/Summons/Others列表的Entity")]
    public class BTAddAllTarget : BTLeaf
    {
        [TreeVariableID(typeof(List<KernalEntity>))]
        private int ContainerID;

        public BTAddAllTarget()
        {
        }

        public BTAddAllTarget(int ContainerID)
        {
            this.ContainerID = ContainerID;
        }

        public override BTResult Tick(BTree tree)
        {
            base.Tick(tree);

            List<KernalEntity> container = tree.GetValueList<KernalEntity>(ContainerID);
            container.Clear();

            KEntityManager mgr = KernalCache.Instance.EntitiesManager;
            AddList(container, mgr.Heros.GetList());
            AddList(container, mgr.Summons.GetList());
            AddList(container, mgr.Others.GetList());

            if(container.Count > 0)
            {
                return ChangeState(BTResult.Success);
            }
            return ChangeState(BTResult.Failure);
        }

        /// <summary>
        /// Appends the live entities of one manager list. Null slots are skipped, and an entity
        /// needs a model with resurgence info whose IsAlive is true.
        /// </summary>
        private void AddList(List<KernalEntity> container, XFragmentList<KeyValue<int, KernalEntity>> subList)
        {
            for(int i = 0; i < subList.Count; ++i)
            {
                KeyValue<int, KernalEntity> kv = subList[i];
                if(kv == null)
                {
                    continue;
                }
                KernalEntity e = kv.value;
                if(e.Model != null && e.Model.ResurgenceInfo != null && e.Model.ResurgenceInfo.IsAlive)
                {
                    // An entity with boss info is added only while its status is one of the six
                    // cases listed below. Any other status reaches continue, which moves on to the
                    // next entry of the for loop.
                    if(e.Model.BossInfo != null)
                    {
                        switch(e.Model.BossInfo.BossCurStatus)
                        {
                            case K_E_BOSS_STATUS.DROP:
                            case K_E_BOSS_STATUS.SHOW:
                            case K_E_BOSS_STATUS.PRE_MOVE:
                            case K_E_BOSS_STATUS.MOVING:
                            case K_E_BOSS_STATUS.IDLE:
                            case K_E_BOSS_STATUS.ATTACK:
                                break;
                            default:
                                continue;
                        }
                    }
                    container.Add(e);
                }
            }
        }
    }
}
