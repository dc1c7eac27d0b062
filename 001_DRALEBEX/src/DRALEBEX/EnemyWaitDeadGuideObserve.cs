/*
 * Waits for the entity hero_inst to die. If it is already dead, or there is no view entity for it,
 * the step ends at once. Otherwise it shows the guide overlay with no target and checks each late
 * tick until the entity is dead or gone. EndGuide removes that check.
 */
using UnityEngine;
using TBL;

namespace DRALEBEX
{
    // 等待怪死亡
    public class EnemyWaitDeadGuideObserve : BaseViewGuideObserve
    {
        /// <summary>
        /// Cached in DoGuide and read by every poll; the poll does not fetch it again.
        /// </summary>
        GameViewData mViewData;

        public override void EndGuide(bool playNext = true)
        {
            base.EndGuide(playNext);
            BattleTimer.TryRemoveLateTimerHandler(OnUpdates);
        }

        protected override void DoGuide()
        {
            mViewData = SimpleSingleton<VMCache>.Instance.ViewData;
            ViewEntity viewEntity = (ViewEntity)GetEntityTarget(mConfig.hero_inst);
            if (viewEntity != null)
            {
                ViewEntityModel dataModel = viewEntity.Model;
                if (dataModel != null && dataModel.IsDead)
                {
                    ExecuteEnemyDead();
                }
                else
                {
                    //等待死亡
                    NewGuideTopView.Instance.ShowGuide(mConfig,null, null);
                    // Polling starts only after the overlay is shown; EndGuide removes this
                    // handler when the step ends.
                    SimpleSingleton<BattleTimer>.Instance.LateTimer.AddUpdateHandler(OnUpdates);
                }
            }
            else
            {
                EndGuide(true);
            }
        }
        /// <summary>
        /// 和VSelectList重复。
        /// </summary>
        private ViewEntity GetEntityTarget(int entityID)
        {
            return mViewData != null ? mViewData.GetViewEntity(entityID) : null;
        }

        private void ExecuteEnemyDead()
        {
            EndGuide(true);
        }

        private bool OnUpdates(float t)
        {
            ViewEntity viewEntity = (ViewEntity)GetEntityTarget(mConfig.hero_inst);
            // An entity that disappears counts as dead. An entity with no Model keeps the wait
            // going.
            if (null == viewEntity || (viewEntity.Model != null && viewEntity.Model.IsDead))
            {
                ExecuteEnemyDead();
                return true;
            }
            return false;
        }
    }
}
