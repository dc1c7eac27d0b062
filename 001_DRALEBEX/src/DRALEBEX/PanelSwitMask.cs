/*
 * Mask panel shown during a mode switch. It registers for ENTITY_PLAYER_DEAD and hides itself when
 * the dead entity is the local player in a battle scene. Each show places it at sibling index 1.
 * Dispose runs once and removes the event registration.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
namespace DRALEBEX
{
    public class PanelSwitMask : BasePanelAdapter
    {
        public PanelSwitMask()
        {
            SetPanelPrefabPath(UIPanelPrefabPathConfig.PANEL_SWIT_MASK_PATH);
        }
        public override void InitEvent()
        {
            PanelEvents.notifier.Regist("ENTITY_PLAYER_DEAD", OnPlayerDead);
        }
        void OnPlayerDead(ref EventArguments e)
        {
            // The payload is cast with "as", and its DeaderID is compared with the local player's
            // Uid.
            DeadMsg msg = e.param as DeadMsg;
            GameViewData dataMgr = VMCache.Instance.ViewData;
            //切换模式期间玩家死亡
            if (dataMgr != null && dataMgr.Player != null &&
                DataManager.Instance.GlobalData.IsInBattleScene() &&
                dataMgr.Player.Model.Uid == msg.DeaderID)
            {
                // Hides the mask only when view data and a player exist, the game is in a battle
                // scene, and the dead entity is that player.
                HidePanel(true);
            }
        }
        public override void OnShow()
        {
            // Index 1 places the mask second under its parent. It is drawn above the first child
            // and below any later ones.
            m_tran.SetSiblingIndex(1);
        }

        bool mDispose;
        public override void Dispose()
        {
            // Guards against running base.Dispose and the event removal a second time.
            if (mDispose) return;
            mDispose = true;
            base.Dispose();
            PanelEvents.notifier.Remove("ENTITY_PLAYER_DEAD", OnPlayerDead);
        }
    }
}
