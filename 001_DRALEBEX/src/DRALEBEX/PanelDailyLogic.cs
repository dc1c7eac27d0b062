/*
 * Drives the daily mission panel. It opens the view when PANEL_DAILY_OPEN fires, and it passes
 * refresh responses, reward-redeem responses and UPDATE_PLAYER_INFO to the view when the view is
 * open. A failed response shows an error tip whether or not the panel is open. OnDestroy hides and
 * destroys the view itself and drops mView. Dispose removes the four listeners once.
 */
using UnityEngine;
using proto;
using ProtoBuf;

namespace DRALEBEX
{
    public class PanelDailyLogic : BasePanelLogic
    {
        bool mDisposed = false;
        public PanelDailyLogic()
        {
        }

        public override void Active()
        {

            mView = UIPanelManager.ShowPanel("PanelDailyView", null);
            mView.mLogic = this;
        }

        public override void InitEvent()
        {
            PanelEvents.notifier.Regist("PANEL_DAILY_OPEN", Open);

            //每日事件回包
            SimpleSingleton<BridgeZone>.Instance.Regist(E_NetZoneCmd.MAIN_DAILY_MISSION_REDEEM_REWARD_RSP, OnRedeemEventRewardRsp);
            SimpleSingleton<BridgeZone>.Instance.Regist(E_NetZoneCmd.MAIN_DAILY_MISSION_REFRESH_RSP, OnRefreshDailyRsp);

            PanelEvents.notifier.Regist("UPDATE_PLAYER_INFO", UpdateView);

        }

        /// <summary>
        /// Success refreshes the whole open view; any other result shows the error note text for
        /// ret.
        /// </summary>
        void OnRefreshDailyRsp(IExtensible rsp)
        {
            DailyMissionRefreshRsp dRsp = rsp as DailyMissionRefreshRsp;

            if (dRsp != null && dRsp.ret.ret == 0)
            {
                PanelDailyView dailyView = mView as PanelDailyView;
                if (dailyView != null && dailyView.IsOpen())
                {
                    dailyView.UpdateView();
                }
            }
            else
            {
                UIPanelManager.ShowTipsWithText(ExtensionMethods.GetErrorNoteStringById(dRsp.ret));
            }
        }

        /// <summary>
        /// On success, the slot_id and conf_id of the redeemed mission go to the open view. Failure
        /// shows the error note.
        /// </summary>
        void OnRedeemEventRewardRsp(IExtensible rsp)
        {
            DailyMissionRedeemRewardRsp dRsp = rsp as DailyMissionRedeemRewardRsp;

            if (dRsp != null && dRsp.ret.ret == 0)
            {
                //先本地修改状态
                PanelDailyView dailyView = mView as PanelDailyView;
                if (dailyView != null && dailyView.IsOpen())
                {
                    dailyView.RedeemEventRewardSuc(dRsp.slot_id, dRsp.conf_id);
                }
            }
            else
            {
                UIPanelManager.ShowTipsWithText(ExtensionMethods.GetErrorNoteStringById(dRsp.ret));
            }
        }

        /// <summary>
        /// Called when player info changes, so the open view can re-read it. It does nothing while
        /// the panel is closed.
        /// </summary>
        void UpdateView(ref EventArguments e)
        {
            PanelDailyView dailyView = mView as PanelDailyView;
            if (dailyView != null && dailyView.IsOpen())
            {
                dailyView.UpdateView();
            }
        }

        void Open(ref EventArguments e)
        {
            Active();
        }

        public override void Update()
        {

        }

        /// <summary>
        /// Does not call base.OnDestroy. It hides and destroys the view, then clears mView, so
        /// later handlers find no view and skip the UI.
        /// </summary>
        public override void OnDestroy()
        {
            if (mView != null)
            {
                mView.HidePanel(true);
                mView.OnDestroy();

            }

            mView = null;
        }

        /// <summary>
        /// Runs once. Listener removal is guarded by a null check and a HasInstance check, so
        /// teardown can proceed after those singletons are gone.
        /// </summary>
        public override void Dispose()
        {
            if (mDisposed)
                return;

            mDisposed = true;
            base.Dispose();

            if (PanelEvents.notifier != null)
            {
                PanelEvents.notifier.Remove("PANEL_DAILY_OPEN", Open);
                PanelEvents.notifier.Remove("UPDATE_PLAYER_INFO", UpdateView);

            }

            if (SimpleSingleton<BridgeZone>.HasInstance())
            {
                SimpleSingleton<BridgeZone>.Instance.Remove(E_NetZoneCmd.MAIN_DAILY_MISSION_REDEEM_REWARD_RSP, OnRedeemEventRewardRsp);
                SimpleSingleton<BridgeZone>.Instance.Remove(E_NetZoneCmd.MAIN_DAILY_MISSION_REFRESH_RSP, OnRefreshDailyRsp);
            }

        }
    }
}
