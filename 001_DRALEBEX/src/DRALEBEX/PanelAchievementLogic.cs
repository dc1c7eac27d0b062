/*
 * Drives the achievement panel: it listens for an open request, a mission reward redemption reply
 * and player info updates, and passes each to the view while that view is open. Open takes an
 * optional page index from its argument, and Active shows the panel on that page, then resets the
 * index to 1 so a later open without a page starts at the first one. InitEvent and RemoveEvents
 * pair up through mAddedEvents, and Dispose unregisters the handlers.
 */
namespace DRALEBEX
{
    using ProtoBuf;
    using proto;
    using static DRALEBEX.StateEnum;
    using System;

    public class PanelAchievementLogic : BasePanelLogic
    {
        private bool mAddedEvents;
        private bool mDisposed;
        /// <summary>
        /// Page passed to the view on the next Active; it starts at 1 and returns to 1 after each
        /// show.
        /// </summary>
        private int mCurPageIndex = 1;

        public PanelAchievementLogic()
        {
        }

        public override void Active()
        {
            this.mView = UIPanelManager.ShowPanel("PanelAchievementView", new object[] { this.mCurPageIndex });
            this.mView.mLogic = this;
            // The reset comes after ShowPanel has already received the index, so a page chosen by
            // Open applies only to the current show.
            this.mCurPageIndex = 1;
        }

        public override void InitEvent()
        {
            // The flag stops a second InitEvent call from registering each handler twice.
            if (!this.mAddedEvents)
            {
                this.mAddedEvents = true;
                PanelEvents.notifier.Regist("PANEL_ACHIEVEMENT_OPEN", new Notifier.Eventhandler(this.Open));
                SimpleSingleton<BridgeZone>.Instance.Regist(0x2007f, new Action<IExtensible>(this.RedeemActivityRewardRsp));
                PanelEvents.notifier.Regist("UPDATE_PLAYER_INFO", new Notifier.Eventhandler(this.UpdateView));
            }
        }

        private void Open(ref EventArguments e)
        {
            if (e.param != null)
            {
                OperationViewOpenPanelParam param = e.param as OperationViewOpenPanelParam;
                if (param != null)
                {
                    this.mCurPageIndex = param.PageId;
                }
            }
            this.Active();
        }

        public override void OnDestroy()
        {
            if (this.mView != null)
            {
                this.mView.HidePanel(true);
                this.mView.OnDestroy();
            }
            // Clearing the reference makes the reward and update handlers skip the view until
            // Active runs again.
            this.mView = null;
        }

        public override void Dispose()
        {
            if (!this.mDisposed)
            {
                this.mDisposed = true;
                this.RemoveEvents();
            }
        }

        private void RedeemActivityRewardRsp(IExtensible rsp)
        {
            MissionRedeemRewardRsp rsp2 = rsp as MissionRedeemRewardRsp;
            // A zero result code means success; the view gets the mission id and the rewards only
            // when it is open, and otherwise the reply is dropped.
            if ((rsp2 != null) && (rsp2.ret.ret == 0))
            {
                PanelAchievementView mView = this.mView as PanelAchievementView;
                if ((mView != null) && mView.IsOpen())
                {
                    mView.RedeemRewardSuc((int) rsp2.mission_conf_id, rsp2.real_productions);
                }
            }
            else
            {
                UIPanelManager.ShowTipsWithText(ExtensionMethods.GetErrorNoteStringById(rsp2.ret));
            }
        }

        private void RemoveEvents()
        {
            if (this.mAddedEvents)
            {
                this.mAddedEvents = false;
                PanelEvents.notifier.Remove("PANEL_ACHIEVEMENT_OPEN", new Notifier.Eventhandler(this.Open));
                SimpleSingleton<BridgeZone>.Instance.Remove(0x2007f, new Action<IExtensible>(this.RedeemActivityRewardRsp));
                PanelEvents.notifier.Remove("UPDATE_PLAYER_INFO", new Notifier.Eventhandler(this.UpdateView));
            }
        }

        public override void Update()
        {
        }

        private void UpdateView(ref EventArguments e)
        {
            PanelAchievementView mView = this.mView as PanelAchievementView;
            if ((mView != null) && mView.IsOpen())
            {
                mView.UpdateView();
            }
        }
    }
}
