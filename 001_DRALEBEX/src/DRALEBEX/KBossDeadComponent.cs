/*
 * Handles a boss's death without the base dead-status path. StartDead caches the boss's AI, model
 * and transform through Start, announces GAME_BOSS_DEAD with its team id, hides the life bar,
 * plays the death action and attaches a death effect. When the configured effect duration ends,
 * OnDeadEffectEnd releases the effect, hides the boss and queues a resurgence at the first boss
 * birth position without hit circle, life bar or effect. It then resets the scene model.
 */
using System;
using DRALEBEX;
namespace DRALEBEX
{
    public class KBossDeadComponent : KBaseDeadComponent
    {
        const string BOSS_DEAD_EFFECT = "Boss_die01";
        private KBossAIComponent mAI;
        private System.Action<ITimerContext> mDeadEffectEnd;
        private KernalEntityModel mGM;
        private KLogicTransform mLogicTransform;
        private KernalEntity mGE;
        private KernalEntity mBossEntity;
        public KBossDeadComponent()
        {
        }

        protected override void OnDispose()
        {
            mAI = null;
            mDeadEffectEnd = null;
            mGM = null;
            mLogicTransform = mLogicTransform.TryDispose();
            mGE = null;
            mBossEntity = null;
            mDeadEffect = mDeadEffect.TryDispose();
            base.OnDispose();
        }

        /// <summary>
        /// Runs at the start of every StartDead; the delegate is only created once.
        /// </summary>
        public void Start()
        {
            if (mDeadEffectEnd == null)
            {
                mDeadEffectEnd = OnDeadEffectEnd;
            }
            mAI = Entity.KAI as KBossAIComponent;
            mGE = this.Entity;
            if (this.mGE != null)
            {
                mBossEntity = mGE;
                mGM = mGE.Model;
                if (mGM != null)
                {
                    mLogicTransform = mGE.Transform;
                }
            }
        }

        LFixed DeathHideBodyTime = Fix.ToFix(2.15f);

        public override bool StartDead(KernalEntity defender, KSkillInfo skillInfo)
        {
            this.Start();
            KernalCache.Instance.BattleNotifier.DispatchCmdInt("GAME_BOSS_DEAD", defender.Model.TeamID);
            SetLifeBarEnabled(false);
            PlayDeadAction();
            PlayDeadEffect();

            //三方护送
            KGameScene gameScene = KGameScene.Current;
            // When the scene holds a KThreeEscortTowerMode under key 11, its link switches to
            // OCCUPY_POINT.
            KThreeEscortTowerMode mode = gameScene.Get(11) as KThreeEscortTowerMode;
            if (mode != null)
            {
                mode.mModel.CurGameLink = THREE_ESCORT_TOWER_LINK_TYPE.OCCUPY_POINT;
            }
            return false;
        }

        KernalEntity mDeadEffect;
        private void PlayDeadEffect()
        {
            mDeadEffect = KernalCache.Instance.Factory.CreateSkillEntity(mGE.Model.ConfigData.DeadEffectResPath1, (int)E_KBigSkillKind.BOSS_RESURGENCE_EFFECT, 0, mBossEntity);

            mDeadEffect.AttachTo(mBossEntity, Vec3.zero, Rot.identity, (byte)E_PointModelType.Specified_effect, (byte)E_AttachTargetType.EntityModel, true);
            TBL.X_SkillResConfig.Data.Values skillResVales;
            // The timer is set only when the "Boss_die01" row exists in X_SkillResConfig, so
            // without it OnDeadEffectEnd is not reached from here.
            if (TBL.X_SkillResConfig.Data.map.TryGetValue(BOSS_DEAD_EFFECT, out skillResVales))
            {
                var duringTime = Fix.ToFix(skillResVales.during);
                KernalCache.Instance.DriverTimer.SetTimeout(OnDeadEffectEnd, duringTime);
            }
        }

        private void OnDeadEffectEnd(ITimerContext ti)
        {
            KernalCache.Instance.Factory.ReleaseSkillEntity(ref mDeadEffect);
            mBossEntity.KDisplay.SetActive(false);
            // The resurgence operation is fully configured before it is added to the action root
            // and started.
            KOpResurgence op = KernalCache.Instance.ActionReflector.Get(E_ActionType.RESURGENCE) as KOpResurgence;
            op.Defender = mGE;
            op.NeedResetHitCircle = false;
            op.NeedShowLifeBar = false;
            op.NeedEffect = false;
            op.BornTrans = BornPosInfo.Current.BossBorn[0];
            KernalCache.Instance.ActionRoot.AddToList(op);
            op.InvokeStart(null);
            if (KernalCache.Instance.Scene != null && KernalCache.Instance.Scene.Model != null)
            {
                KernalCache.Instance.Scene.Model.ResetData();
            }
        }
        public override void OnDeadActionFinished(ITimerContext ti)
        {
            base.OnDeadActionFinished(ti);
        }
    }
}
