/*
 * Controls the battle top panel. InitEvent subscribes to an open event that shows the panel and to
 * player death, which rebroadcasts GAME_SCORE_CHANGED. Dispose runs once and unsubscribes both
 * events.
 */
using System;
using UnityEngine;

namespace DRALEBEX
{
    public class PanelGameSceneLogic : BasePanelLogic
    {
        private bool mDispose;

        public PanelGameSceneLogic()
        {
        }

        public override void Active()
        {
            mView = UIPanelManager.ShowPanelByCanvas2(UI_PANEL_NAME.PANEL_BATTLE_SCENE_TOP_VIEW);
            mView.mLogic = this;
        }

        public override void InitEvent()
        {
            PanelEvents.notifier.Regist(PanelEvents.PANEL_OPEN_BATTLE_SCENE_TOP, OnOpen);
            PanelEvents.notifier.Regist(PanelEvents.ENTITY_PLAYER_DEAD, OnPlayerDead);
        }

        private void RemoveEvent()
        {
            PanelEvents.notifier.Remove(PanelEvents.PANEL_OPEN_BATTLE_SCENE_TOP, OnOpen);
            PanelEvents.notifier.Remove(PanelEvents.ENTITY_PLAYER_DEAD, OnPlayerDead);
        }

        /// <summary>
        /// Skips the score notice when view data is missing, or when the dead entity is found and
        /// killed itself. If the entity is not found, the notice is still sent. Any exception is
        /// swallowed and no notice is sent; this includes the throw caused by a parameter that is
        /// not a DeadMsg and so casts to null.
        /// </summary>
        private void OnPlayerDead(ref EventArguments e)
        {
            try
            {
                var dead = e.param as DeadMsg;
                var viewData = SimpleSingleton<VMCache>.Instance.ViewData;
                if (null == viewData)
                {
                    return;
                }
                var viewEntity = viewData.GetViewEntity(dead.DeaderID);
                if (viewEntity != null)
                {
                    if (dead.AttackerID == dead.DeaderID)
                    {
                        return;
                    }
                }
                PanelEvents.notifier.DispatchCmd(PanelEvents.GAME_SCORE_CHANGED);
            }
            catch (Exception)
            {
            }
        }

        public void OnOpen(ref EventArguments e)
        {
            Active();
        }

        public override void Update()
        {
        }



        /// <summary>
        /// The flag makes repeat calls return early, so base cleanup and unsubscription run at most
        /// once.
        /// </summary>
        public override void Dispose()
        {
            if (mDispose == false)
            {
                mDispose = true;
            }
            else
            {
                return;
            }
            base.Dispose();
            RemoveEvent();
        }
    }
}
