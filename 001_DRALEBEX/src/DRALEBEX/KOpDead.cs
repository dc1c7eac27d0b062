/*
 * Runs an entity's death phase. It locks the entity's HP, starts its death component and plays the
 * death action. It then adds the configured death buffs and plays an effect, and counts down
 * before reviving or hiding the entity. Start sets a wait time from a buff value and a revive time
 * from the game mode plus a buff delay. UpdateSelf counts down the wait first and the revive time
 * second, pushing both to the entity's resurgence info each tick. DeadEntity must be assigned
 * before Start. Without it or its model, or when StartDead refuses, the action finishes on its
 * next update.
 */
using DG.Tweening;

namespace DRALEBEX
{
    //  受击者死亡阶段
    /// <summary>
    ///  受击者死亡阶段
    /// </summary>
    public class KOpDead : KBaseAction
    {
        public DeadActionInfo Model;
        /// <summary>
        /// 死亡实体
        /// </summary>
        public KernalEntity DeadEntity;
        KernalEntityModel DeadModel;
        KernalEntity mDeadEffect;
        KBaseDeadComponent mDead;
        bool IsFinished;
        /// <summary>
        /// The delegate is built once in the constructor so each SetTimeout call receives the same
        /// instance.
        /// </summary>
        System.Action<ITimerContext> mOnDeadEffectFinished;

        /// <summary>
        /// 实际复活的时间
        /// </summary>
        public LFixed mOnfloorTime = LFixed.zero;
        private LFixed mWaitRebornTime = LFixed.zero;
        public KOpDead()
        {
            Model = new DeadActionInfo();
            SetEditorInfo(Model);
            mOnDeadEffectFinished = OnDeadEffectFinished;
        }

        public static void SetUp(KActionReflector Reflector)
        {
            Reflector.Regist<KOpDead>(E_ActionTag.KOp_Dead, "受击者死亡阶段");
        }

        protected override void Start(KBaseAction prevNode)
        {
            base.Start(prevNode);
            if (DeadEntity != null && DeadEntity.Model != null)
            {
                DeadModel = DeadEntity.Model;
                //设置血保证不被复活打断
                DeadModel.HP.SetDeadLockHp(true);
                KSpeedInfo speedInfo = DeadModel.SpeedData;
                if (speedInfo != null && (speedInfo.FlyStatus == Z_FlyStatus.DEADLY || speedInfo.FlyStatus == Z_FlyStatus.DEADLY2))
                {
                    // For these fly statuses the wait phase is skipped and the countdown goes
                    // straight to the revive time.
                    mWaitRebornTime = LFixed.zero;
                }
                else
                {
                    mWaitRebornTime = DeadModel.AllBuffs.GetValueByType(65); //作用：特殊单位（世界树）死亡后的原型需要在展示 死亡后不再设置为不可见
                }

                mDead = DeadEntity.KDead;
                // The death steps run only when the entity has a death component and StartDead
                // accepts the entity and skill.
                if (mDead != null && mDead.StartDead(DeadEntity, SkillInfo))
                {
                    IsFinished = false;
                    // The revive time is computed before the death action, buffs and effect start.
                    ChangeReviveTime();
                    mDead.PlayDeadAction();
                    CreateBuff();
                    PlayDeadEffect();
                }
                else
                {
                    IsFinished = true;
                }
            }
            else
            {
                IsFinished = true;
            }
        }

        public static LFixed GetReliveTime(KernalEntityModel model)
        {
            //多人复活时间由关卡配置决定
            return VMConfig.GetRebornTime(KGameScene.Current.CurGameMode, model);
        }

        private void PlayDeadEffect()
        {
            if (DeadEffectPath.Filled() && SkillInfo != null && SkillInfo.Entity != null)
            {
                // The effect is placed at the dead entity's position. Its lifetime comes from the
                // resource table entry for the path's sub-name; with no entry, no timer is set and
                // the effect stays until Reset releases it.
                mDeadEffect = KCache.Factory.CreateSkillEntity(DeadEffectPath, null, 1, -1, SkillInfo.Entity);

                if (mDeadEffect == null) return;

                mDeadEffect.Transform.position = DeadEntity.Transform.position;

                //计时
                string filename = KCache.PathSubStrManager.GetSubName(DeadEffectPath);
                if (!TBL.X_SkillResConfig.Data.map.ContainsKey(filename)) return;

                float time = TBL.X_SkillResConfig.Data.map[filename].during;

                // When the timer fires, OnDeadEffectFinished releases the effect.
                SetTimeout(mOnDeadEffectFinished, Fix.ToFix(time));
            }
        }

        private void CreateBuff()
        {
            // Every ID in GameConfig.DEAD_ADD_BUFF is added to the dead entity, in list order.
            XList<int> AllEffect = GameConfig.DEAD_ADD_BUFF;
            if (AllEffect.Count > 0)
            {
                for (int i = 0, max = AllEffect.Count; i < max; i++)
                {
                    int effectId = AllEffect[i];
                    AddBuff(effectId, DeadEntity, null, null, true);
                }
            }
        }

        private void ChangeReviveTime()
        {
            mOnfloorTime = GetReliveTime(DeadModel);
            LFixed delayTime = DeadModel.AllBuffs.GetValueByType(91); //作用：复活时间特殊增加一段等待时间
            // Example: base time 10 and buff delay 3 give 13. A total of zero or less is clamped
            // to zero, which skips the revive countdown.
            mOnfloorTime = mOnfloorTime + delayTime;
            if (mOnfloorTime <= LFixed.zero)
            {
                mOnfloorTime = LFixed.zero;
            }
        }

        void OnDeadEffectFinished(ITimerContext ti)
        {
            RemoveDeadEffect();
        }

        void RemoveDeadEffect()
        {
            ReleaseSkillEntity(ref mDeadEffect);
        }

        protected override void Reset()
        {
            base.Reset();
            // Releasing here covers an effect whose timer has not fired yet.
            RemoveDeadEffect();
            mWaitRebornTime = LFixed.zero;
            mOnfloorTime = LFixed.zero;
            DeadEntity = null;
            DeadModel = null;
            mDead = null;
            IsFinished = false;
        }

        protected override KActionResult UpdateSelf()
        {
            if (IsFinished)
            {
                return KActionResult.FINISHED;
            }
            //锁血为死亡的时候
            if (DeadModel.HP != null && !DeadModel.HP.IsRealDead)
            {
                // Once HP no longer reports the entity as really dead, the phase ends at once
                // without reviving or hiding it.
                return KActionResult.FINISHED;
            }

            //处理特殊死亡情况不等待、reset落地时间和经过时间
            if (mWaitRebornTime > LFixed.zero)
            {
                // Example: wait 1, revive 5, FTime 0.5 give two ticks of wait, during which the
                // revive time is shown unchanged, then ten ticks of revive countdown, then the
                // relive check on the next tick.
                mWaitRebornTime -= GameConfig.FTime;
                DeadEntity.Model.ResurgenceInfo.SetWaitBornTime(mWaitRebornTime);
                DeadEntity.Model.ResurgenceInfo.SetBornTime(mOnfloorTime);
                
            }
            else if (mOnfloorTime > LFixed.zero)
            {
                mOnfloorTime -= GameConfig.FTime;
                DeadEntity.Model.ResurgenceInfo.SetWaitBornTime(LFixed.zero);
                DeadEntity.Model.ResurgenceInfo.SetBornTime(mOnfloorTime);
            }
            else
            {
                CreateOpResurgence();
            }
            return KActionResult.CONTINUE;
        }

        private void CreateOpResurgence()
        {
           // Relive needs both CanRelive and CanReliveInKingMode. If CanRelive is false the entity
           // is hidden, and if it is no longer dead neither happens. Every path marks the action
           // finished.
           if (DeadModel.HP.IsDead)
            {
                if (DeadModel.ResurgenceInfo.CanRelive)
                {
                    if (DeadModel.ResurgenceInfo.CanReliveInKingMode)
                    {
                        KOpResurgence.ExecuteRelive(DeadEntity);
                    }
                }
                else
                {
                    DeadEntity.KDisplay.SetActive(false);
                }
            }
            IsFinished = true;
        }
    }
}
