/*
 * Controls the loading screen shown while a battle scene loads. OnOpen takes a panel type from the
 * event argument, and Active builds either PanelLoadBattleView, which takes per-player progress by
 * sid, for type 1 or PanelProgressView for any other value. Local load progress arrives as events
 * and is both shown and, in network mode, sent to the match server under command 0x3eb; the same
 * command id brings other players' progress back, routed by packet sid to their sliders. Closing
 * runs through timers: a fade-out for the battle view or a short delay for the progress view, each
 * ending in DestroyPanel.
 */
namespace DRALEBEX
{
    using ProtoBuf;
    using proto;
    using System;
    using UnityEngine;

    public class PanelLoadBattleLogic : BasePanelLogic
    {
        /// <summary>
        /// Panel kind chosen by OnOpen; 1 matches ELoadPanelType.LOAD_WITH_HERO_LIST, and any other
        /// value gives the plain progress view.
        /// </summary>
        private int mPanelType;
        private bool mDisposed;
        /// <summary>
        /// Timer handles kept so Dispose can release pending timeouts; mPlayerFadeOutAnimation
        /// holds whichever close timer OnClose started.
        /// </summary>
        private TimeoutInfo mPlayerFadeOutAnimation;
        private TimeoutInfo mDestroyPanel;
        /// <summary>
        /// Text and sprite option applied to PanelProgressView when Active builds it, so they must
        /// be set before the open event.
        /// </summary>
        public string ProgressText = string.Empty;
        public bool UseUnpackTextSprite;

        public PanelLoadBattleLogic()
        {
        }

        public override void Active()
        {
            if (this.mPanelType == 1)
            {
                PanelLoadBattleView view = new PanelLoadBattleView();
                view.ShowPanel(null, false, null);
                // In reconnect mode the view's SetOtherProcessToFinish is called as soon as it is
                // shown.
                if (GameLogic.Instance.mReconnector.ReconnectMode)
                {
                    view.SetOtherProcessToFinish();
                }
                this.mView = view;
            }
            else
            {
                PanelProgressView view2 = new PanelProgressView();
                view2.ShowPanel(null, false, null);
                view2.RefreshProgressText(this.ProgressText);
                view2.SetUnpackSprite(this.UseUnpackTextSprite);
                this.mView = view2;
            }
            this.mView.mLogic = this;
        }

        public override void InitEvent()
        {
            PanelEvents.notifier.Regist("PANEL_LOAD_BATTLE_OPEN", new Notifier.Eventhandler(this.OnOpen));
            PanelEvents.notifier.Regist("GAME_LOAD_BATTLE_SCENE_PROCESS", new Notifier.Eventhandler(this.LoadProcessChanged));
            // Match progress replies use the same command id 0x3eb that LoadProcessChanged sends
            // with.
            SimpleSingleton<BridgeMatch>.Instance.Regist(0x3eb, new Action<IExtensible>(this.OnReceiveLoadSceneProcess));
            PanelEvents.notifier.Regist("PANEL_CLOSE_PROGRESS", new Notifier.Eventhandler(this.OnClose));
            SimpleSingleton<BridgeZone>.Instance.Regist(0xa0001, new Action<IExtensible>(this.OnReceiveIconInfo));
        }

        private void DestroyPanel(TimeoutInfo t)
        {
            if ((this.mView != null) && this.mView.IsOpen())
            {
                // Hiding goes through UIPanelManager rather than the view itself, and only if the
                // view is still open.
                UIPanelManager.HideLoadProgressPanel();
            }
        }

        public override void Dispose()
        {
            if (!this.mDisposed)
            {
                this.mDisposed = true;
                if (this.mView != null)
                {
                    // The view's GameObject is destroyed before base cleanup, and unused assets
                    // are unloaded last, after the timers are released.
                    UnityEngine.Object.Destroy(this.mView.GetGameObject());
                }
                base.Dispose();
                this.RemoveEvents();
                this.mPlayerFadeOutAnimation = this.mPlayerFadeOutAnimation.TryDispose();
                this.mDestroyPanel = this.mDestroyPanel.TryDispose();
                UIGlobalFunction.Instance.UnloadUnusedAssets();
            }
        }

        private void LoadProcessChanged(ref EventArguments e)
        {
            FloatValue value2 = e.param as FloatValue;
            // Progress is reported to the match server only in network mode and not during a
            // reconnect; the float is truncated, so 57.8 is sent as 57.
            if ((VMConfig.NetworkMode && !GameLogic.Instance.mReconnector.ReconnectMode) && SimpleSingleton<NetworkManagerMatch>.HasInstance())
            {
                GameLoadProcess process = new GameLoadProcess();
                process.process = (uint) value2.value;
                SimpleSingleton<NetworkManagerMatch>.Instance.SendCmd(0x3eb, process);
            }
            // Reaching 100 while in battle signals that local resources are done, both as a global
            // event and to an open battle view.
            if ((100f <= value2.value) && SimpleSingleton<DataManager>.Instance.GlobalData.IsInBattle)
            {
                PanelEvents.notifier.DispatchCmd("LOAD_GAME_RESOURCE_OVER", null);
                if (((this.mView != null) && (this.mView is PanelLoadBattleView)) && this.mView.IsOpen())
                {
                    (this.mView as PanelLoadBattleView).LocalResLoadOver();
                }
            }
            if ((this.mView != null) && this.mView.IsOpen())
            {
                if (this.mView is PanelProgressView)
                {
                    (this.mView as PanelProgressView).UpdateProcess((float) value2);
                }
                else if (this.mView is PanelLoadBattleView)
                {
                    PanelLoadBattleView mView = this.mView as PanelLoadBattleView;
                    // In reconnect mode nothing is sent to the server, so the local slider is
                    // moved directly using the sid of the current game.
                    if (((mView != null) && mView.IsOpen()) && (VMConfig.NetworkMode && GameLogic.Instance.mReconnector.ReconnectMode))
                    {
                        uint sid = SimpleSingleton<DataManager>.Instance.PlayerInfo.RoleInfo.game_info.cur_game.sid;
                        mView.UpdateLoadSlider(sid, (uint) value2.value);
                    }
                }
            }
        }

        private void OnClose(ref EventArguments e)
        {
            if ((this.mView != null) && this.mView.IsOpen())
            {
                SimpleSingleton<MAudioManager>.Instance.StopVoidceByType(6);
                SimpleSingleton<MAudioManager>.Instance.isLoading = false;
                if (this.mView is PanelLoadBattleView)
                {
                    // The battle view waits 1 second before its fade-out, while the progress view
                    // is hidden after 0.5 seconds; both timers are stored in the same field.
                    this.mPlayerFadeOutAnimation = GlobalLogic.gGlobalTimer.SetTimeout(new Action<TimeoutInfo>(this.PlayerFadeOutAnimation), 1f);
                }
                else
                {
                    this.mPlayerFadeOutAnimation = GlobalLogic.gGlobalTimer.SetTimeout(new Action<TimeoutInfo>(this.DestroyPanel), 0.5f);
                }
            }
            // The cursor is turned back on even when no panel was open.
            InputHelper.SetCursor(true);
        }

        private void OnReceiveIconInfo(IExtensible Rps)
        {
            InfoRoleIconInfoMGetRsp rsp = Rps as InfoRoleIconInfoMGetRsp;
            if (rsp != null)
            {
                if (rsp.ret.ret == 0)
                {
                    DataPlayerInfo playerInfo = SimpleSingleton<DataManager>.Instance.PlayerInfo;
                    if (playerInfo != null)
                    {
                        // The reply flag selects which player detail list is updated; the battle
                        // view then redraws its grand master tags.
                        if (rsp.is_account_friend)
                        {
                            playerInfo.UpdatePlayersDetails(rsp.role_list);
                        }
                        else
                        {
                            playerInfo.UpdatePlatPlayersDetails(rsp.role_list);
                        }
                        if (((this.mView != null) && this.mView.IsOpen()) && (this.mView is PanelLoadBattleView))
                        {
                            (this.mView as PanelLoadBattleView).UpdateGrandMasterTag();
                        }
                    }
                }
            }
        }

        public void OnOpen(ref EventArguments e)
        {
            // Audio is reset and flagged as loading before the panel appears; OnClose clears the
            // flag.
            SimpleSingleton<MAudioManager>.Instance.DoDestroy();
            SimpleSingleton<MAudioManager>.Instance.isLoading = true;
            SimpleSingleton<MAudioManager>.Instance.Play(300051, GameLogic.Instance.transform, null);
            // Without a parameter the previous panel type is reused.
            if (e.param != null)
            {
                this.mPanelType = (int) (e.param as IntValue);
            }
            this.Active();
        }

        public void OnReceivLoadProcess(GameLoadProcess rsp)
        {
            if (SimpleSingleton<NetworkManagerMatch>.HasInstance())
            {
                // The sender's sid is read from the header of the packet being handled and selects
                // the slider to move.
                short sid = SimpleSingleton<NetworkManagerMatch>.Instance.GetDecoder().GetHead().sid;
                if (VMConfig.NetworkMode)
                {
                    PanelLoadBattleView mView = this.mView as PanelLoadBattleView;
                    if ((mView != null) && mView.IsOpen())
                    {
                        mView.UpdateLoadSlider((uint) sid, rsp.process);
                    }
                }
            }
        }

        private void OnReceiveLoadSceneProcess(IExtensible rspt)
        {
            GameLoadProcess process = rspt as GameLoadProcess;
            this.OnReceivLoadProcess(process);
        }

        public override void OnDestroy()
        {
        }

        private void PlayerFadeOutAnimation(TimeoutInfo t)
        {
            if ((this.mView != null) && (GlobalLogic.gGlobalTimer != null))
            {
                float waitTime = 0f;
                if (this.mView is PanelLoadBattleView)
                {
                    waitTime = (this.mView as PanelLoadBattleView).PlayFadeOutAnimation();
                    // DestroyPanel is scheduled only when the fade-out reports a positive
                    // duration; a return of 0.8 gives a 0.8 second timer.
                    if (0f < waitTime)
                    {
                        this.mDestroyPanel = GlobalLogic.gGlobalTimer.SetTimeout(new Action<TimeoutInfo>(this.DestroyPanel), waitTime);
                    }
                }
            }
        }

        /// <summary>
        /// These three refresh methods act only on an open PanelProgressView and do nothing while
        /// the battle view is shown.
        /// </summary>
        public void RefreshConnectState(float curPorcess)
        {
            if (((this.mView != null) && this.mView.IsOpen()) && (this.mView is PanelProgressView))
            {
                (this.mView as PanelProgressView).UpdateConnectServerState(curPorcess);
            }
        }

        public void RefreshProgressText(string text)
        {
            if (((this.mView != null) && this.mView.IsOpen()) && (this.mView is PanelProgressView))
            {
                (this.mView as PanelProgressView).RefreshProgressText(text);
            }
        }

        public void RefreshProgressValue(float curPorcess)
        {
            if (((this.mView != null) && this.mView.IsOpen()) && (this.mView is PanelProgressView))
            {
                (this.mView as PanelProgressView).UpdateProcess(curPorcess);
            }
        }

        private void RemoveEvents()
        {
            PanelEvents.notifier.Remove("PANEL_LOAD_BATTLE_OPEN", new Notifier.Eventhandler(this.OnOpen));
            PanelEvents.notifier.Remove("GAME_LOAD_BATTLE_SCENE_PROCESS", new Notifier.Eventhandler(this.LoadProcessChanged));
            SimpleSingleton<BridgeMatch>.Instance.Remove(0x3eb, new Action<IExtensible>(this.OnReceiveLoadSceneProcess));
            PanelEvents.notifier.Remove("PANEL_CLOSE_PROGRESS", new Notifier.Eventhandler(this.OnClose));
            SimpleSingleton<BridgeZone>.Instance.Remove(0xa0001, new Action<IExtensible>(this.OnReceiveIconInfo));
        }

        public override void Update()
        {
        }

        /// <summary>
        /// LOAD_PROGRESS is 0 and LOAD_WITH_HERO_LIST is 1; mPanelType is compared against the raw
        /// value 1.
        /// </summary>
        public enum ELoadPanelType
        {
            LOAD_PROGRESS,
            LOAD_WITH_HERO_LIST
        }
    }
}
