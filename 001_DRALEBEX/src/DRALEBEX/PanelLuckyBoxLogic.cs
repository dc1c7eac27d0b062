/*
 * Bridges server replies for the lucky box screen to its view. Active opens PanelLuckyBoxView and
 * links it back to this logic, and InitEvent subscribes the PANEL_LUCKY_BOX_OPEN event plus six
 * BridgeZone keys. The raffle, wheel and free-hero handlers cast the reply, treat ret.ret == 0 as
 * success, and call a success or failure method on the view, skipping the call when no view is
 * shown. mAddEvents pairs InitEvent with RemoveEvents so repeated calls register nothing twice,
 * and Dispose, guarded by mDisposed, runs its cleanup once.
 */
using System.Collections.Generic;
using UnityEngine;
using proto;

namespace DRALEBEX
{
    public class PanelLuckyBoxLogic : BasePanelLogic
    {
        public PanelLuckyBoxLogic()
        {
        }

        public override void Active()
        {
            mView = UIPanelManager.ShowPanel("PanelLuckyBoxView");
            // mView is replaced by whatever ShowPanel returns, so the handlers below always reach
            // the view from the latest Active call.
            mView.mLogic = this;
        }

        bool mAddEvents = false;
        public override void InitEvent()
        {
            // A second InitEvent call returns here, so each handler is attached at most once until
            // RemoveEvents clears the flag.
            if (mAddEvents)
                return;
            else
                mAddEvents = true;
            // PANEL_LUCKY_BOX_OPEN is the entry point that shows the panel, through OnOpen calling
            // Active.
            PanelEvents.notifier.Regist("PANEL_LUCKY_BOX_OPEN", OnOpen);
            SimpleSingleton<BridgeZone>.Instance.Regist(131205u, OnBoxLuckyBuyRsp);
            SimpleSingleton<BridgeZone>.Instance.Regist(131203u, OnBoxDrawRsp);
            SimpleSingleton<BridgeZone>.Instance.Regist(131201u, OnRemoveItemRsp);
            SimpleSingleton<BridgeZone>.Instance.Regist(131209u, OnFreeHeroRsp);
            SimpleSingleton<BridgeZone>.Instance.Regist(131393u, OnLuckyWheelRsp);
            SimpleSingleton<BridgeZone>.Instance.Regist(131213u, OnFreeRaffleRsp);
        }

        /// <summary>
        /// On success the view gets the selected index, the selected item and the list of items
        /// actually granted. Any nonzero ret calls OnFreeFail instead, which clears the raffle
        /// page's IsInDraw so the tabs and close button work again.
        /// </summary>
        private void OnFreeRaffleRsp(ProtoBuf.IExtensible rsp)
        {
            DrawRaffleItemRsp DrawRaffleItemRsp = rsp as DrawRaffleItemRsp;

            PanelLuckyBoxView view = mView as PanelLuckyBoxView;
            if(DrawRaffleItemRsp.ret.ret == 0)
            {
                if(view != null)
                view.OnFreeRaffleRso(DrawRaffleItemRsp.selected_index, DrawRaffleItemRsp.selected_item, DrawRaffleItemRsp.real_get_item_list);
            }
            else
            {
                if (view != null)
                    view.OnFreeFail();
            }
        }

        /// <summary>
        /// Same pattern as the raffle reply: drawn_position and real_productions go to the wheel
        /// page on success, and a nonzero ret calls OnLuckyWeelFail to end the wheel page's drawing
        /// state.
        /// </summary>
        private void OnLuckyWheelRsp(ProtoBuf.IExtensible rsp)
        {
            DrawLuckyWheelRsp DrawLuckyWheelRsp = rsp as DrawLuckyWheelRsp;

            PanelLuckyBoxView view = mView as PanelLuckyBoxView;
            if (DrawLuckyWheelRsp.ret.ret == 0)
            {
                if(view != null)
                view.OnLuckyWheelRso(DrawLuckyWheelRsp.drawn_position, DrawLuckyWheelRsp.real_productions);
            }

            else
            {
                if (view != null)
                    view.OnLuckyWeelFail();
            }
        }

        private void OnBoxDrawRsp(ProtoBuf.IExtensible rsp)
        {
        }

        private void OnFreeHeroRsp(ProtoBuf.IExtensible rsp)
        {
            // The ReqCDTool entry for 131208u is cleared before the result is read, so it is
            // released on failure as well as on success.
            ReqCDTool.Instance.DeleteCD(131208u);
            DrawFreeHeroRsp DrawFreeHeroRsp = rsp as DrawFreeHeroRsp;

            PanelLuckyBoxView view = mView as PanelLuckyBoxView;
            if (DrawFreeHeroRsp.ret.ret == 0)
            {
				DataPlayerInfo playerInfo = SimpleSingleton<DataManager>.Instance.PlayerInfo;
				// Player data takes the activity-over flag from this reply before the view reacts,
				// so later reads of PlayerInfo see the new state.
				playerInfo.IsFreeHeroOver = DrawFreeHeroRsp.is_free_hero_activity_over;
                if(view != null)
                view.OnFreeHeroRsp(DrawFreeHeroRsp.selected_index,DrawFreeHeroRsp.selected_hero,DrawFreeHeroRsp.real_get_item_list);
            }
            else
            {
                // Failure only ends the hero page's drawing state; player data is left unchanged.
                if (view != null)
                    view.OnFreeHeroFail();
            }
        }

        private void OnRemoveItemRsp(ProtoBuf.IExtensible rsp)
        {
        }

        private void OnBoxLuckyBuyRsp(ProtoBuf.IExtensible rsp)
        {
        }


        void OnOpen(ref EventArguments e)
        {
            Active();
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
        }

        private void RemoveEvents()
        {
            // Mirrors InitEvent: nothing is removed unless registration happened, and the flag is
            // cleared so InitEvent can register again.
            if (!mAddEvents)
                return;
            else
                mAddEvents = false;
            PanelEvents.notifier.Remove("PANEL_LUCKY_BOX_OPEN", OnOpen);
            SimpleSingleton<BridgeZone>.Instance.Remove(131205u, OnBoxLuckyBuyRsp);
            SimpleSingleton<BridgeZone>.Instance.Remove(131203u, OnBoxDrawRsp);
            SimpleSingleton<BridgeZone>.Instance.Remove(131201u, OnRemoveItemRsp);
            SimpleSingleton<BridgeZone>.Instance.Remove(131209u, OnFreeHeroRsp);
            SimpleSingleton<BridgeZone>.Instance.Remove(131393u, OnLuckyWheelRsp);
            SimpleSingleton<BridgeZone>.Instance.Remove(131213u, OnFreeRaffleRsp);
        }

        bool mDisposed = false;
        public override void Dispose()
        {
            // mDisposed makes a second Dispose a no-op; on the first call the base class is
            // disposed before the subscriptions are removed.
            if (mDisposed)
                return;
            else
                mDisposed = true;
            base.Dispose();
            RemoveEvents();
        }

    }
}
