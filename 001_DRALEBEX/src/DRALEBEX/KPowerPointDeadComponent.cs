/*
 * When killed, the entity is hidden, its life bar and hit circle are removed, and the battle
 * notifier and the entity's own notifier are told. A death effect, created only on the first
 * death, is attached, and a revive is scheduled after mRebornTime. The timeout releases the
 * effect, resets HP, shows the entity and restores its hit circle and life bar. Kills by skill
 * entities are credited to the skill's parent entity.
 */
using System;



using TBLDataPool = System.Object;



namespace DRALEBEX
{
    public class KPowerPointDeadComponent: KBaseDeadComponent, IObserver
    {
        /// <summary>
        /// Read once per component from the constant table entry 9103.
        /// </summary>
        private LFixed mRebornTime = E_ConstantValue.GetFloatLFixedValue(9103);

        KernalEntity deadEntity;

        int mRebornTimeoutID;

        KernalEntity deathEffectEntity;

        /// <summary>
        /// Reused two-entry array of killer and dead entity, so each death avoids a new allocation.
        /// </summary>
        KernalEntity[] heroDestroyPowerPointEventParam;

        public KPowerPointDeadComponent()
        {
        }

        public override bool StartDead(KernalEntity defender, KSkillInfo skillInfo)
        {
            KernalEntity killer = skillInfo.Entity;
            if(killer.EntityType == ENTITY_TYPE.SKILL)
            {
                killer = (KernalEntity)killer.ParentEntity;
            }

            deadEntity = defender;

            defender.KDisplay.SetActive(false);
            SetLifeBarEnabled(false);
            ResetModelState(defender);
            RemoveHitCircle(defender);

            if (heroDestroyPowerPointEventParam == null)
            {
                heroDestroyPowerPointEventParam = new KernalEntity[2];
            }
            heroDestroyPowerPointEventParam[0] = killer;
            heroDestroyPowerPointEventParam[1] = deadEntity;
            KernalCache.Instance.BattleNotifier.DispatchCmd<KernalEntity[]>("21", heroDestroyPowerPointEventParam);
            KernalCache.Instance.BattleNotifier.DispatchCmd<KernalEntity>("1", defender);
            defender.KNotifier.DispatchCmd<KernalEntity>("1", defender);

            
            KernalDriverTimer driverTimer = KernalCache.Instance.DriverTimer;
            // Removing the old timeout before setting a new one keeps one pending revive when a
            // second death comes first.
            driverTimer.RemoveTimeout(mRebornTimeoutID);
            mRebornTimeoutID = driverTimer.SetTimeout(OnRebornTimeout, mRebornTime);

            if (deathEffectEntity == null)
            {
                deathEffectEntity = KernalCache.Instance.Factory.CreateSkillEntity("Scene/Effects/Prefab/map10_nengliangti_dead", 1, 0, defender);
            }
            deathEffectEntity.AttachTo(defender, LFixed.zero, LFixed.zero, LFixed.zero, E_AttachPoint.NULL.ToInt(), (byte)BindRotate.BindOrg, true);

            return false;
        }

        private void OnRebornTimeout(ITimerContext tc)
        {
            ExecuteRelive();
        }

        private void ExecuteRelive()
        {
            if(deathEffectEntity != null)
            {
                KernalCache.Instance.Factory.ReleaseSkillEntity(ref deathEffectEntity);
            }
            deadEntity.Model.HP.ResetValue();
            deadEntity.KDisplay.SetActive(true);
            SetLifeBarEnabled(true);
            AddHitCircle(deadEntity);
            KernalCache.Instance.BattleNotifier.DispatchCmd<KernalEntity>("22", deadEntity);
        }

        protected override void OnDispose()
        {
            base.OnDispose();
            deadEntity = deadEntity.TryDispose();

            // The timer is removed only while the cache instance still exists.
            if(KernalCache.HasInstance())
            {
                KernalCache.Instance.DriverTimer.RemoveTimeout(mRebornTimeoutID);
            }
        }

        public void OnMessage(ref EventArgumentsF e)
        {
        }
    } 
}
