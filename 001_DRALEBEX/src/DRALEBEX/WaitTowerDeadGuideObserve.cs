/*
 * Ends the step when a chosen castle's HP reaches zero. DoGuide shows the top view, finds the
 * castle in VecCastles whose Uid equals the config's hero_inst, and then polls it on each
 * late-timer tick. If no castle matches, or the match has no Model, the step ends at once.
 */
using System.Collections.Generic;
using UnityEngine;

namespace DRALEBEX
{
    /// <summary>
    /// 等待塔死亡
    /// </summary>
    public class WaitTowerDeadGuideObserve : InstantGuideObserve
    {
        ViewEntity mTowerEntity;
        public WaitTowerDeadGuideObserve()
            : base()
        {
        }
        public override void EndGuide(bool playNext = true)
        {
            base.EndGuide(playNext);
            BattleTimer.TryRemoveLateTimerHandler(OnUpdates);
            mTowerEntity = null;
        }
        protected override void DoGuide()
        {
            NewGuideTopView.Instance.ShowGuide(mConfig);
            List<ViewEntity> towerList = VMCache.Instance.ViewData.VecCastles;
            for (int i = 0, max = towerList.Count; i < max; i++)
            {
                ViewEntity entity = towerList[i];
                // The first match wins, and later entries with the same Uid are ignored.
                if (entity.Uid == mConfig.hero_inst)
                {
                    mTowerEntity = entity;
                    break;
                }
            }
            if (mTowerEntity != null && mTowerEntity.Model != null)
            {
                BattleTimer.Instance.LateTimer.AddUpdateHandler(OnUpdates);
            }
            else
            {
                EndGuide();
            }
        }
        private bool OnUpdates(float t)
        {
            // CurHp at or below zero counts as dead, so HP driven negative still ends the step.
            if (mTowerEntity != null && mTowerEntity.Model != null && mTowerEntity.Model.UiInfo.CurHp <= 0)
            {
                EndGuide();
                return true;
            }
            return false;
        }

    }
}
