/*
 * On death the life bar and hit circle are removed and the dead data is sent. The notifier
 * broadcasts SUPPLY_ENTITY_DEAD with the team id, and the battle report credits the killer, which
 * is the caster, or the skill entity's parent. The component then subscribes to
 * OCCUPY_POINT_SET_UP. When that event arrives it unsubscribes and revives the entity by showing
 * its display and restoring life bar and hit circle. Reset and OnDispose also unsubscribe, so a
 * component cleared early does not revive later.
 */
using System;
using System.Collections.Generic;



using TBLDataPool = System.Object;



namespace DRALEBEX
{
    public class KSupplyDeadComponent: KBaseDeadComponent, IObserver
    {
        KernalEntity defender;

        public KSupplyDeadComponent()
        {
        }

        public override void Reset()
        {
            base.Reset();
            KernalCache.Instance.BattleNotifier.Remove("OCCUPY_POINT_SET_UP", this);
        }

        public override bool StartDead(KernalEntity defender, KSkillInfo skillInfo)
        {
            this.defender = defender;

            KernalEntity entity = defender;
            SetLifeBarEnabled(false);
            ResetModelState(defender);
            RemoveHitCircle(defender);
            SendDeadData(defender, skillInfo);

            KernalCache.Instance.BattleNotifier.DispatchCmdInt("SUPPLY_ENTITY_DEAD", entity.Model.TeamID);

            KGameScene scene = KernalCache.Instance.Scene;
            if (scene != null && scene.mBattleReport != null)
            {
                Int32 killerID = skillInfo.CasterEntity.Model.ID;
                if (skillInfo.Entity.EntityType == ENTITY_TYPE.SKILL)
                {
                    KernalEntity sfo = skillInfo.Entity as KernalEntity;
                    KernalEntity sfo2 = sfo.ParentEntity.Lock() as KernalEntity;
                    killerID = sfo2.Model.ID;
                }

                scene.mBattleReport.DestroySupply(killerID);
            }


            KernalCache.Instance.BattleNotifier.Regist("OCCUPY_POINT_SET_UP", this);
            return false;
        }

        private void OnOccupyRefresh(ref EventArgumentsF e)
        {
            KernalCache.Instance.BattleNotifier.Remove("OCCUPY_POINT_SET_UP", this);
            ExecuteRelive();
        }
        
        private void ExecuteRelive()
        {
            defender.KDisplay.SetActive(true);
            SetLifeBarEnabled(true);
            AddHitCircle(defender);
        }

        protected override void OnDispose()
        {
            base.OnDispose();
            if (KernalCache.Instance != null && KernalCache.Instance.BattleNotifier != null)
                KernalCache.Instance.BattleNotifier.Remove("OCCUPY_POINT_SET_UP", this);
            // The stored defender is passed through TryDispose and the returned value is kept.
            defender = defender.TryDispose();
        }

        public void OnMessage(ref EventArgumentsF e)
        {
            switch(e.type)
            {
                case "OCCUPY_POINT_SET_UP":
                    OnOccupyRefresh(ref e);
                    break;
            }
        }
    }
}
