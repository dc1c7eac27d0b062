/*
 * Ends the step once a battle goal from the config is reached, checked on every late-timer tick.
 * DoGuide shows the top view, copies battle_mode and percent_value, and takes the current scene
 * data as car or tower data. OnUpdates then compares these on each tick. EndGuide clears all of it
 * and removes the tick handler.
 */
using UnityEngine;

namespace DRALEBEX
{ //战车达到一定比例位置，或者塔防boss死亡
    public class WaitOccupySuccGuideObserve : InstantGuideObserve
    {
        VMCarSceneData carSceneData;
        VMThreeEscortTowerSceneData towerSceneData;
        int mode;
        int value;
        public WaitOccupySuccGuideObserve()
            : base()
        {
        }
        public override void EndGuide(bool playNext = true)
        {
            base.EndGuide(playNext);
            mode = 0;
            value = 0;
            carSceneData = carSceneData.TryDispose();
            towerSceneData = towerSceneData.TryDispose();
            BattleTimer.TryRemoveLateTimerHandler(OnUpdates);
        }
        protected override void DoGuide()
        {
            NewGuideTopView.Instance.ShowGuide(mConfig);
            GameViewData viewData = VMCache.Instance.ViewData;
            mode = mConfig.battle_mode;
            value = mConfig.percent_value;
            if (viewData != null)
            {
                carSceneData = viewData.CurFrameBuffer.mSceneData as VMCarSceneData;
                // Each as cast yields null when the scene is of another type, so a scene of
                // neither type, or missing view data, leaves both fields null.
                towerSceneData = viewData.CurFrameBuffer.mSceneData as VMThreeEscortTowerSceneData;
            }
            BattleTimer.Instance.LateTimer.AddUpdateHandler(OnUpdates);
        }
        private bool OnUpdates(float t)
        {
            switch (mode)
            {
                case 4:
                case 9:
                case 11:
                case 12:
                    if (carSceneData != null)
                    {
                        // The path ratio is scaled to a whole percent: 0.456 becomes 45, which
                        // meets a percent_value of 45.
                        int now = (int)(carSceneData.CurPathRatio * 100);
                        if (now >= value)
                        {
                            EndGuide();
                            return true;
                        }
                    }
                    break;

                case 6:
                    // In mode 6 the percent value is ignored, and only the tower scene's
                    // battle-end flag counts.
                    if (towerSceneData != null && towerSceneData.IsBattleEnd)
                    {
                        EndGuide();
                        return true;
                    }
                    break;
                // No other mode ever ends the step from here.
                default:
                    break;
            }
            return false;
        }

    }
}
