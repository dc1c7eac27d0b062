/*
 * Drives the rune panel from events and server replies. An open event sets the page index and
 * shows PanelRuneMainView. Replies for rune level-up, super rune refresh, use-or-discard of a
 * refreshed attribute and page purchase are routed here. On success a reply goes to the view while
 * it is open; otherwise its error note is shown as a tip. InitEvent and RemoveEvents are each
 * guarded by mAddedEvent, so handlers are added once and removed once, and Dispose removes them
 * after the base cleanup.
 */
using UnityEngine;
using ProtoBuf;

namespace DRALEBEX
{
    public class PanelRuneLogic : BasePanelLogic
    {
        /// <summary>
        /// Page index handed to the view when it opens; it keeps its last value when an open event
        /// has no payload.
        /// </summary>
        private int mPageIndex; 
        private bool mDisposed = false;
        private bool mAddedEvent = false;

        public override void Active()
        {
            mView = UIPanelManager.ShowPanel("PanelRuneMainView", new object[] { mPageIndex });
            mView.mLogic = this;
        }

        public override void InitEvent()
        {
            // The flag makes repeated InitEvent calls no-ops, so no handler is registered twice
            // with the notifier or the network bridge.
            if (!mAddedEvent)
            {
                mAddedEvent = true;
            }
            else
            {
                return;
            }

            PanelEvents.notifier.Regist(PanelEvents.PANEL_RUNE_OPEN, Open);
            SimpleSingleton<BridgeZone>.Instance.Regist(E_NetZoneCmd.RUNE_V3_LEVEL_UP_RSP, LevelUpRsp);              //升级符文
            PanelEvents.notifier.Regist(PanelEvents.UPDATE_PLAYER_INFO, OnUpdatePlayerInfo);
            SimpleSingleton<BridgeZone>.Instance.Regist(E_NetZoneCmd.RUNE_V3_REFRESH_SUPRER_RUNE_RSP, OnRefreshRsp);  //刷新洗练出来的终极符文属性
            SimpleSingleton<BridgeZone>.Instance.Regist(E_NetZoneCmd.RUNE_V3_USE_OR_DISCARD_NEW_SUPER_RUNE_RSP, OnDisposeNewRuneAttribute);  //遗弃或使用洗练好的属性
            SimpleSingleton<BridgeZone>.Instance.Regist(E_NetZoneCmd.RUNE_V3_BUY_PAGE_RSP, OnBuyRunePageRsp);                        //购买符文页
        }

        private void Open(ref EventArguments e)
        {
            // With a null payload the previously stored page index is passed to the view again.
            if (e.param != null)
            {
                mPageIndex = (int)(e.param as IntValue);
            }
            Active();
        }

        private void resetData(ref EventArguments e)
        {

        }

        /// <summary>
        /// A zero ret code means success: the open view gets the reply, and the separate
        /// PanelRuneLevelUp panel is taken off the panel stack if it is showing.
        /// </summary>
        void LevelUpRsp(IExtensible rsp)
        {
            proto.RuneV3LevelUpRsp rspObj = rsp as proto.RuneV3LevelUpRsp;
            if (rspObj != null && rspObj.ret.ret == 0)
            {
                // The view is only touched while open; the cast assumes the shown view is a
                // PanelRuneMainView.
                if (mView != null && mView.IsOpen())
                {
                    (mView as PanelRuneMainView).OnLevelUpSuccess(rspObj);
                }
                BasePanel panel = UIPanelManager.GetPanel("PanelRuneLevelUp");
                if (panel != null && panel.IsOpen())
                {
                    UIPanelManager.HidePanelByTypeFromStack(panel, true);
                }
            }
            else
            {
                UIPanelManager.ShowTipsWithText(rspObj.ret.GetErrorNoteStringById());
            }
        }

        /// <summary>
        /// 刷新信息
        /// </summary>
        /// <param name="e"></param>
        void OnUpdatePlayerInfo(ref EventArguments e)
        {
            // A player info update makes the open view run its own Update again.
            if (mView != null && mView.IsOpen())
            {
                (mView as PanelRuneMainView).Update();
            }
        }

        /// <summary>
        /// Same success check as the level-up reply; only the open view is told about a refreshed
        /// super rune.
        /// </summary>
        void OnRefreshRsp(IExtensible rsp)
        {
            proto.RuneV3RefreshSuperRuneRsp rspObj = rsp as proto.RuneV3RefreshSuperRuneRsp;
            if (rspObj != null && rspObj.ret.ret == 0)
            {
                if (mView != null && mView.IsOpen())
                {
                    (mView as PanelRuneMainView).RefreshSuccess(rspObj);
                }
             
            }
            else
            {
                UIPanelManager.ShowTipsWithText(rspObj.ret.GetErrorNoteStringById());
            }
           
        }

        /// <summary>
        /// On success the open view receives the reply to apply or drop the refreshed attribute.
        /// </summary>
        void OnDisposeNewRuneAttribute(IExtensible rsp)
        {
            proto.RuneV3UseOrDiscardNewSuperRuneRsp rspObj = rsp as proto.RuneV3UseOrDiscardNewSuperRuneRsp;
            if (rspObj != null && rspObj.ret.ret == 0)
            {
                if (mView != null && mView.IsOpen())
                {
                    (mView as PanelRuneMainView).DisposeNewRuneAttributeRsp(rspObj);
                }
            }
            else
            {
                UIPanelManager.ShowTipsWithText(rspObj.ret.GetErrorNoteStringById());
            }
           
        }

        /// <summary>
        /// The check is inverted here: a nonzero ret shows that error's note, and every other case
        /// shows the note with id 114.
        /// </summary>
        void OnBuyRunePageRsp(IExtensible rsp)
        {
            proto.RuneV3BuyPageRsp rspObj = rsp as proto.RuneV3BuyPageRsp;
            if (rspObj != null && rspObj.ret.ret != 0)
            {
                UIPanelManager.ShowTipsWithText(rspObj.ret.GetErrorNoteStringById());
            }
            else
            {
                UIPanelManager.ShowTipsWithText(ExtensionMethods.GetErrorNoteStringById(114));
            }
        
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
        }

        public override void Update()
        {
            base.Update();
        }

        private void RemoveEvents()
        {
            // Mirrors the InitEvent guard, so only the first call after a registration removes the
            // handlers.
            if (mAddedEvent)
            {
                mAddedEvent = false;
            }
            else
            {
                return;
            }

            PanelEvents.notifier.Remove(PanelEvents.PANEL_RUNE_OPEN, Open);
            PanelEvents.notifier.Remove(PanelEvents.UPDATE_PLAYER_INFO, OnUpdatePlayerInfo);
            SimpleSingleton<BridgeZone>.Instance.Remove(E_NetZoneCmd.RUNE_V3_LEVEL_UP_RSP, LevelUpRsp);              //升级符文
            SimpleSingleton<BridgeZone>.Instance.Remove(E_NetZoneCmd.RUNE_V3_REFRESH_SUPRER_RUNE_RSP, OnRefreshRsp); //刷新洗练出来的终极符文属性
            SimpleSingleton<BridgeZone>.Instance.Remove(E_NetZoneCmd.RUNE_V3_USE_OR_DISCARD_NEW_SUPER_RUNE_RSP, OnDisposeNewRuneAttribute);  //遗弃或使用洗练好的属性
            SimpleSingleton<BridgeZone>.Instance.Remove(E_NetZoneCmd.RUNE_V3_BUY_PAGE_RSP, OnBuyRunePageRsp);                        //购买符文页
        }

        /// <summary>
        /// The mDisposed flag makes Dispose run once; events are removed after base.Dispose.
        /// </summary>
        public override void Dispose()
        {
            if (!mDisposed)
            {
                mDisposed = true;
            }
            else
            {
                return;
            }

            base.Dispose();
            RemoveEvents();
        }
    }
}
