/*
 * Plays a boss's intro as a chain of DriverTimer timeouts. The boss is lifted, the "Show" clip and
 * the drop effect play, and the status is set to DROP. After LFixed._03 the boss is placed at the
 * first track point on the terrain, the status becomes SHOW, and the show effect plays. Near the
 * end of the show clip the status becomes PRE_MOVE with the idle clip, and LFixed._02 later the
 * callback from PlayStartAction runs. Each effect is released when its own effect time has passed.
 */
using System;

namespace DRALEBEX
{
    internal class KBossStartAction : IDisposable
    {
        /// <summary>
        /// Clip played on the boss both at the drop and at the show.
        /// </summary>
        private const string ActName = "Show";
    
        private KernalEntity mBossEntity = null;

        private KTrackUtil mTrackUtil = null;

        private Vec3 mStartPos;

        private Action mOnPlayActionEnd;

        private KernalEntity mDropEffect = null;

        private KernalEntity mShowEffect = null;

        public KBossStartAction(KernalEntity enttiy, KTrackUtil trackUtil)
        {
            mBossEntity = enttiy;
            mTrackUtil = trackUtil;
        }

        public void PlayStartAction(Action callback)
        {
            // The callback is stored and runs once, at the end of the whole chain.
            mOnPlayActionEnd = callback;
            PlayFirstAction();
        }

        private void PlayFirstAction()
        {
            mBossEntity.Model.BossInfo.SetBossCurStatus(K_E_BOSS_STATUS.START);
            PlayBossDrop();
        }

        private void PlayBossDrop()
        {
            //播放落地动画
            LFixed effectTime = LFixed._03;
            // The drop-end timeout is scheduled before the effects are set up.
            KernalCache.Instance.DriverTimer.SetTimeout(OnBossDropEnd, effectTime);

            string dropEffectName = mBossEntity.Model.ConfigData.BornEffectResPath1;
            mBossEntity.KMove.mCtrl.Decision.PlaySkill(ActName);

            //播动画
            if (mDropEffect == null)
            {
                // Each effect entity is created once and then reused by later plays.
                mDropEffect = KernalCache.Instance.Factory.CreateSkillEntity(dropEffectName, 1, 0, mBossEntity);
            }
            mDropEffect.AttachTo(mBossEntity, LFixed.zero, LFixed.zero,
                LFixed.zero, 4, 0, true);
            string effectName = KernalCache.Instance.PathSubStrManager.GetSubName(dropEffectName);

            LFixed time = KernalCache.Instance.GetEffectTime(dropEffectName);
            KernalCache.Instance.DriverTimer.SetTimeout(OnRemoveDropEffect, time);
            // The start position comes from the first track point, with y then replaced by the
            // terrain height at its x and z.
            this.mStartPos = new Vec3(this.mTrackUtil.mPointList[0].X, this.mTrackUtil.mPointList[0].Z);
            this.mStartPos.y = KernalCache.Instance.Scene.mMapHypsogramInfo.GetHeight(mStartPos.x, mStartPos.z);

            var trans = mBossEntity.Transform;
            if (trans != null)
            {
                Vec3 newPos = trans.position;
                // The boss is lifted by 8 during the drop; OnBossDropEnd later moves it to
                // mStartPos.
                newPos.y += 8;
                trans.position = newPos;
            }
            mBossEntity.Model.BossInfo.SetBossCurStatus(K_E_BOSS_STATUS.DROP);
        }

        private void OnBossDropEnd(ITimerContext ti)
        {
            this.mBossEntity.Model.BossInfo.SetBossCurStatus(K_E_BOSS_STATUS.SHOW);
            this.mBossEntity.KMove.mCtrl.Decision.PlaySkill(ActName);

            string showEffectName = mBossEntity.Model.ConfigData.IdleEffectResPath1;

            if (this.mShowEffect == null)
            {
                this.mShowEffect = KernalCache.Instance.Factory.CreateSkillEntity(showEffectName, 1, 0, this.mBossEntity);
            }

            this.mShowEffect.AttachTo(this.mBossEntity, LFixed.zero, LFixed.zero, LFixed.zero,
                4, 0, true);

            // The boss is placed on the track start as the show begins.
            mBossEntity.Transform.position = this.mStartPos;

            LFixed time = KernalCache.Instance.GetEffectTime(showEffectName);
            KernalCache.Instance.DriverTimer.SetTimeout(OnRemoveEffect, time);

            KAnimComponent animComponent = this.mBossEntity.KMove.mCtrl;
            animComponent.Decision.PlaySkill(ActName);

            // The next step is scheduled LFixed._03 before the show clip ends.
            LFixed showTime = animComponent.GetAnimTime(ActName) - LFixed._03;
            KernalCache.Instance.DriverTimer.SetTimeout(OnTimeoutToStart, showTime);
        }

        private void OnRemoveDropEffect(ITimerContext ti)
        {
            if (this.mDropEffect != null)
            {
                KernalCache.Instance.Factory.ReleaseSkillEntity(ref mDropEffect);
            }
        }

        private void OnRemoveEffect(ITimerContext ti)
        {
            if (this.mShowEffect != null)
            {
                KernalCache.Instance.Factory.ReleaseSkillEntity(ref mShowEffect);
            }
        }

        private void OnTimeoutToStart(ITimerContext ti)
        {
            this.mBossEntity.Model.BossInfo.SetBossCurStatus(K_E_BOSS_STATUS.PRE_MOVE);

            KAnimComponent animComponent = this.mBossEntity.KMove.mCtrl;
            // "IDEL" is the clip name as given to PlaySkill.
            animComponent.Decision.PlaySkill("IDEL");

            KernalCache.Instance.DriverTimer.SetTimeout(OnTimeoutToRealStart, LFixed._02);
        }

        private void OnTimeoutToRealStart(ITimerContext ti)
        {
            OnStartActionEnd();
        }

        private void OnStartActionEnd()
        {
            this.mOnPlayActionEnd.Invoke();
        }
        
        /// <summary>
        /// Only clears references; effect entities are released by the removal timeouts, not here.
        /// </summary>
        public void Dispose()
        {
            this.mBossEntity = null;
            this.mTrackUtil = null;
            this.mOnPlayActionEnd = null;

            this.mDropEffect = null;
            this.mShowEffect = null;
        }
    }
}
