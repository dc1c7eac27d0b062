/*
 * Two effect panels that close themselves. Each registers for the player-death event and hides,
 * turning the black camera off, when the dead entity is the local player in a battle scene. The
 * first is timed: OnShow starts a late-timer timeout whose length comes from the skill resource
 * config entry for its effect name. The second is tied to a buff: OnShow adds a late-timer update
 * handler that hides the panel once the local player's buff list no longer holds its buff id.
 * Dispose in each unregisters the death event and its pending timer.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace DRALEBEX
{
    public class PanelWuYeJiangLin1 : DRALEBEX.BasePanelAdapter
    {
        public const string EFFECT_NAME = "WuyeTeXiaoJieMian_1";
        /// <summary>
        /// Pending hide timeout; disposed before a new one starts and on death or Dispose, so at
        /// most one is alive.
        /// </summary>
        private TimeoutInfo mTi;
        private bool mDispose;

        public PanelWuYeJiangLin1()
        {
            SetPanelPrefabPath(UIPanelPrefabPathConfig.PANEL_WUYE_EFFECT1_PATH);
        }

        public override void InitEvent()
        {
            PanelEvents.notifier.Regist("ENTITY_PLAYER_DEAD", OnPlayerDead);
        }
        private void OnPlayerDead(ref EventArguments e)
        {
            DeadMsg msg = e.param as DeadMsg;
            GameViewData viewData = SimpleSingleton<VMCache>.Instance.ViewData;
            // Every condition must hold: view data, a player, a battle scene, and the dead uid
            // matching the local player's.
            if (null != viewData && null != viewData.Player && SimpleSingleton<DataManager>.Instance.GlobalData.IsInBattleScene() && (viewData.Player.Model.Uid == msg.DeaderID))
            {
                mTi = mTi.TryDispose();
                HidePanel(true);
                UICanvasManager.Instance.EnableBlackCamera(false);
            }
        }
        public override void OnShow()
        {
            // Moved to the last sibling so it draws above its siblings.
            m_tran.SetAsLastSibling();
            mTi = mTi.TryDispose();
            string effectName = EFFECT_NAME;
            // With high/low resolution on, a trailing "_h" is cut from the effect name before the
            // config lookup.
            if (GameConfig.OpenHighLowRes && effectName.EndsWith("_h"))
            {
                effectName = effectName.BeforeAt("_h");
            }
            // If the effect name is missing from the config, no timeout is set and the panel stays
            // until the player dies.
            if (TBL.X_SkillResConfig.Data.map.ContainsKey(effectName))
            {
                var duration = TBL.X_SkillResConfig.Data.map[effectName].during;
                mTi = SimpleSingleton<BattleTimer>.Instance.LateTimer.SetTimeout(OnTimeout, duration);
            }
        }

        /// <summary>
        /// Clears mTi first, because the timer has already fired and has nothing left to dispose.
        /// </summary>
        private void OnTimeout(TimeoutInfo ti)
        {
            mTi = null;
            HidePanel(true);
            UICanvasManager.Instance.EnableBlackCamera(false);
        }

        public override void Dispose()
        {
            if (!mDispose) { mDispose = true; }
            else { return; }

            base.Dispose();
            PanelEvents.notifier.Remove("ENTITY_PLAYER_DEAD", OnPlayerDead);
            mTi = mTi.TryDispose();
        }
    }

    public class PanelWuYeJiangLin2 : DRALEBEX.BasePanelAdapter
    {
        public const string EFFECT_NAME = "WuyeTeXiaoJieMian_2";
        private bool isActive = false;
        /// <summary>
        /// The panel stays up only while the local player's buff list contains this id.
        /// </summary>
        private const int BUFF_ID = 160009;
        private GameViewData mViewData;
        private bool mDispose;


        public PanelWuYeJiangLin2()
        {
            SetPanelPrefabPath(UIPanelPrefabPathConfig.PANEL_WUYE_EFFECT2_PATH);
        }

        public override void InitEvent()
        {
            PanelEvents.notifier.Regist("ENTITY_PLAYER_DEAD", OnPlayerDead);
        }
        private void OnPlayerDead(ref EventArguments e)
        {
            DeadMsg msg = e.param as DeadMsg;
            GameViewData viewData = SimpleSingleton<VMCache>.Instance.ViewData;
            if (null != viewData && null != viewData.Player && SimpleSingleton<DataManager>.Instance.GlobalData.IsInBattleScene() && (viewData.Player.Model.Uid == msg.DeaderID))
            {
                // The update handler is removed whether or not the panel is still active.
                BattleTimer.TryRemoveLateTimerHandler(OnUpdates);
                if (isActive)
                {
                    isActive = false;
                    HidePanel(true);
                    UICanvasManager.Instance.EnableBlackCamera(false);
                }
            }
        }
        /// <summary>
        /// Caches the view data once; OnUpdates reads this cached reference rather than fetching it
        /// again.
        /// </summary>
        public override void OnShow()
        {
            m_tran.SetAsLastSibling();

            mViewData = SimpleSingleton<VMCache>.Instance.ViewData;
            SimpleSingleton<BattleTimer>.Instance.LateTimer.AddUpdateHandler(OnUpdates);
            isActive = true;
        }
        /// <summary>
        /// Runs on each late-timer tick. Missing view data, player, model or UI info counts the
        /// same as the buff being gone and hides the panel.
        /// </summary>
        private bool OnUpdates(float t)
        {
            if (null != mViewData && null != mViewData.Player)
            {
                var model = mViewData.Player.Model;
                if (null != model && null != model.UiInfo)
                {
                    var list = model.UiInfo.BuffList;
                    if (list.Contains(BUFF_ID))
                    {
                        // False is returned while the buff is still present.
                        return false;
                    }
                }
            }
            // isActive makes the hide run only once, shared with OnPlayerDead.
            if (isActive)
            {
                isActive = false;
                HidePanel(true);
                UICanvasManager.Instance.EnableBlackCamera(false);
            }
            return true;
        }

        public override void Dispose()
        {
            if (!mDispose) { mDispose = true; }
            else { return; }

            base.Dispose();
            PanelEvents.notifier.Remove("ENTITY_PLAYER_DEAD", OnPlayerDead);
            BattleTimer.TryRemoveLateTimerHandler(OnUpdates);
            mViewData = null;
        }
    }
}
