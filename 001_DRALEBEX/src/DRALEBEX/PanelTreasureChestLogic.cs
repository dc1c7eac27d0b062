/*
 * Logic side of the treasure chest panel. It opens PanelTreasureChestView on the
 * PANEL_TREASURE_CHEST_OPEN event, and reacts to player-info updates and to the 131125u network
 * response while that view is open. A successful purchase of a chest item is followed at once by a
 * use-item request for the same id and count. A failed purchase shows the error and stops any
 * running guide when the item is a chest. InitEvent adds the registrations once, and Dispose
 * removes them.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using proto;

namespace DRALEBEX
{
    public class PanelTreasureChestLogic : BasePanelLogic
    {
        private PanelTreasureChestView treasureChestView;
        private bool mAddEvents;

        public PanelTreasureChestLogic()
        {

        }

        public override void Active()
        {
            // Links the shown view back to this logic. treasureChestView is null if the shown
            // panel is not a PanelTreasureChestView.
            mView = UIPanelManager.ShowPanel("PanelTreasureChestView");
            mView.mLogic = this;
            treasureChestView = mView as PanelTreasureChestView;
        }
        public override void InitEvent()
        {
            // mAddEvents stops InitEvent and RemoveEvents from registering or removing the
            // handlers twice.
            if (mAddEvents)
            {
                return;
            }
            mAddEvents = true;

            PanelEvents.notifier.Regist("PANEL_TREASURE_CHEST_OPEN", OnOpen);
            PanelEvents.notifier.Regist("UPDATE_PLAYER_INFO", UpdatePlayerInfo);
            SimpleSingleton<BridgeZone>.Instance.Regist(131125u, OnBuyChestRsp);
        }

        private void OnOpen(ref EventArguments e)
        {
            Active();
        }

        private void OnBuyChestRsp(ProtoBuf.IExtensible rspt)
        {
            if (treasureChestView != null && treasureChestView.IsOpen())
            {
                // The response is read only while the view is open, so a purchase that finishes
                // after the view closes is ignored.
                MallBuyRsp rsp = rspt as MallBuyRsp;
                if (rsp.ret.ret == 0)
                {
                    int itemID = (int)rsp.item_id;
                    int itemCount = (int)rsp.item_count;
                    if (SimpleSingleton<TreasureChestModel>.Instance.IsTreasureChest(itemID))
                    {
                        // Example: buying 2 of a chest item sends a request to use those 2
                        // straight away.
                        UIGlobalFunction.Instance.SendUseItemReq(itemID, itemCount);
                    }
                }
                else
                {
                    UIPanelManager.ShowTipsWithoutBtnForCanvas2(rsp.ret.GetErrorNoteStringById());
                    int itemID = (int)rsp.item_id;
                    if (SimpleSingleton<GuideManager>.Instance.IsDoingGuide() &&
                      SimpleSingleton<TreasureChestModel>.Instance.IsTreasureChest(itemID))
                    {
                        SimpleSingleton<GuideManager>.Instance.StopGuide();
                    }
                }
               
            }
        }

        private void UpdatePlayerInfo(ref EventArguments e)
        {
            if (treasureChestView != null && treasureChestView.IsOpen())
            {
                treasureChestView.RefreshRedState();
                treasureChestView.RefreshReelChest();
            }
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
        }
        private void RemoveEvents()
        {
            if (mAddEvents==false)
            {
                return;
            }
            mAddEvents = false;

            PanelEvents.notifier.Remove("PANEL_TREASURE_CHEST_OPEN", OnOpen);
            PanelEvents.notifier.Remove("UPDATE_PLAYER_INFO", UpdatePlayerInfo);
            SimpleSingleton<BridgeZone>.Instance.Remove(131125u, OnBuyChestRsp);
        }

        private bool mDisposed;
        public override void Dispose()
        {
            if (mDisposed)
            {
                return;
            }
            mDisposed = true;
            base.Dispose();
            RemoveEvents();
            treasureChestView = treasureChestView.TryDispose();
        }
    }
}
