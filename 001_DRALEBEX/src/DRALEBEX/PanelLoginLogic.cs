/*
 * Runs the client's post-login sequence and shows the login panel. Listeners are held through a
 * private PanelEventSystem: one reopens the login view, and one reacts to the game-ready event.
 * The ready handler flips the login state flags, sets up or stops the novice guide, announces
 * success, and fires requests for ranking, ping servers, mail and activity config. It also
 * initialises local notifications and retries pending receipt checks. Finally it picks a
 * destination: zone selection, role creation, the forced guide, or a branch on the last scene
 * name.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using proto;
using DG.Tweening;
using LuaInterface;
using ProtoBuf;

namespace DRALEBEX
{
    public class PanelLoginLogic : BasePanelLogic
    {
        private bool mDisposed = false;
        /// <summary>
        /// Owns the listener registrations made in InitEvent. Dispose releases them through
        /// RemoveEvent and then disposes the system itself.
        /// </summary>
        private PanelEventSystem mES = new PanelEventSystem();
        List<string> mProctionId = new List<string>();

        public PanelLoginLogic()
        {

        }

        /// <summary>
        /// Each call shows the login panel again, rebinds this logic to it, and resets the stored
        /// TeamerCount preference to 0.
        /// </summary>
        public override void Active()
        {
            mView = UIPanelManager.ShowPanel("PanelLoginView");
            mView.mLogic = this;
            PlayerPrefs.SetInt("TeamerCount", 0);
        }

        public override void InitEvent()
        {
            mES.GetNotifier(PanelEvents.notifier).Add("PANEL_OPEN_LOGIN_VIEW", Open);
            mES.GetNotifier(E_GameEvent.sNotifier).Add("ALL_READY", OnLogin);
        }

        public void RemoveEvent()
        {
            mES.GetNotifier(PanelEvents.notifier).Remove("PANEL_OPEN_LOGIN_VIEW", Open);
            mES.GetNotifier(E_GameEvent.sNotifier).Remove("ALL_READY", OnLogin);
        }

        /// <summary>
        /// The IsLoggedIn guard makes repeated ready events do nothing until something clears the
        /// flag. The other three flags are reset at the same time.
        /// </summary>
        public void OnLogin(ref EventArguments e)
        {
            DataManager data = SimpleSingleton<DataManager>.Instance;
            if (data.GlobalData.IsLoggedIn)
                return;
            data.GlobalData.IsLoggedIn = true;
            data.GlobalData.IsKickedOff = false;
            data.GlobalData.IsLoginOut = false;
            data.GlobalData.IsLoggingIn = false;

            //新手引导设置
            if (data.PlayerInfo != null && data.PlayerInfo.RoleInfo != null
                && FuncOpenUtils.IsOpen(E_BlockFuncion.GUIDE_AFTER_CREATE_ROLE))
            {
                int curGuideId = data.PlayerInfo.RoleInfo.extended_info.novice_guide;
                if (curGuideId == 0)
                {
                    //角色登录没有引导步骤信息 默认为第3步
                    curGuideId = 3;
                }
                // Passes the saved main guide step and the role's weak guide list from
                // extended_info to the guide manager.
                SimpleSingleton<GuideManager>.Instance.InitGuide(curGuideId, data.PlayerInfo.RoleInfo.extended_info.novice_weak_guides);
            }
            else
            {
                // The guide is stopped when role info is missing or the guide function is not
                // open.
                SimpleSingleton<GuideManager>.Instance.StopGuide();
            }
            // The success event and every background request go out before any of the early
            // returns below, so they run even when zone selection or role creation follows.
            PanelEvents.notifier.DispatchCmd("LOGIN_GAME_SUCCESS");

            //登录后进行排行榜数据请求
            GetRankingData();

            //登录后进行赛区延迟数据请求
            GetMatchServers();

            //新邮件标识提示获取
            LoadMailInfo();

            //更新菜单按钮活动红点
            LoadActivityCfg();

            //登录成功后进行本地推送初始化
            LocalNotification.Init();

            //检查是否没有进行收据验证
            CreateValidateReceipt();

            //检查是否选择赛区
            PbRoleDescInfo roleInfo = SimpleSingleton<DataManager>.Instance.PlayerInfo.GetPlayerRoleDescInfo();
            // Destinations are checked in a fixed order: zone unset, then no account, then the
            // first guide, then the battle guide. Only when none applies does the scene switch
            // run.
            if (roleInfo.zone == 0)
            {
                UIPanelManager.HideAllPanel();
                PanelEvents.notifier.DispatchCmd("OPEN_SELECT_MATCH_SERVER_VIEW");
                return;
            }

            if (!SimpleSingleton<DataManager>.Instance.PlayerInfo.HavaAccount())
            {
                UIPanelManager.HideAllPanel();
                PanelEvents.notifier.DispatchCmd("PANEL_CREATE_ROLE_OPEN");
                return;
            }

            if (SimpleSingleton<GuideManager>.Instance.IsInFirstGuide)
            {
                UIPanelManager.HideAllPanel();
                SimpleSingleton<GuideManager>.Instance.ForceDoNowGuide();
                return;
            }

            if (SimpleSingleton<GuideManager>.Instance.IsInBattleGuide)
            {
                return;
            }

            // Scene value 2 always dispatches a battle reconnect, while 1 does so only in
            // reconnect mode. Value 3 goes through BattleOver, 0 and -1 both return to the main
            // scene, and any other value does nothing.
            switch (data.GlobalData.CurSceneName)
            {
                case 2:
                    E_NetMsg.sPipe.DispatchCmd("RECONNECT_BATTLE_SERVER");
                    break;
                case 1:
                    if (GameLogic.Instance.mReconnector.ReconnectMode)
                    {
                        E_NetMsg.sPipe.DispatchCmd("RECONNECT_BATTLE_SERVER"); //首次进主界面时尝试重连
                    }
                    break;
                case 3://结算时被踢掉
                    BattleOver();
                    break;
                case 0://在主界面退出游戏 重新登录时
                    UIPanelManager.HideAllPanel();
                    SimpleSingleton<GlobalFunction>.Instance.GotoMainScene(0, true, true);
                    break;
                case -1://在大厅界面退出游戏 重新登录时
                    UIPanelManager.HideAllPanel();
                    SimpleSingleton<GlobalFunction>.Instance.GotoMainScene(0, true, true);
                    break;
                default:
                    break;

            }
        }

        /// <summary>
        /// 打开邮件信息
        /// </summary>
        private void LoadMailInfo()
        {
            GetMailListReq req = new GetMailListReq();
            SimpleSingleton<NetworkManager>.Instance.SendCmd(E_NetZoneCmd.MAIL_GET_MAIL_LIST_REQ, req);
        }

        //更新菜单按钮活动红点
        private void LoadActivityCfg()
        {
            LuaMsgPipe.SendToLua("LOAD_ACTIVITY_CFG", null);
            LuaMsgPipe.SendToLua("LOAD_ACTIVITY_EX_CFG", null);
        }

        private void GetRankingData()
        {
            GetRankInfoReq req = new GetRankInfoReq();
            req.begin_rank = 1;
            // The request covers rank 1 up to the bound read from constant entry 78 and also asks
            // for the player's own rank. The expected response id is passed along with the
            // request.
            req.end_rank = E_ConstantValue.GetIntValue(78);
            req.need_self_rank = true;
            NetworkManagerSend.Instance.SendCmd(E_NetZoneCmd.GET_RANK_INFO_REQ, E_NetZoneCmd.GET_RANK_INFO_RSP, req);
        }

        /// <summary>
        /// 请求赛区延迟数据
        /// </summary>
        private void GetMatchServers()
        {
            // Skipped when no NetworkManager exists. The current language is sent as an unsigned
            // value.
            if (SimpleSingleton<NetworkManager>.HasInstance())
            {
                MatchGameGetPingSvrReq msg = new MatchGameGetPingSvrReq();
                msg.language = (uint)ExtensionMethods.sLan;
                SimpleSingleton<NetworkManager>.Instance.SendCmd(E_NetZoneCmd.MATCH_GAME_GET_PING_SVR_REQ, msg);
            }
        }

        private void BattleOver()
        {
            // Returns to the main scene with argument 3, then shows a tip on the second canvas.
            SimpleSingleton<GlobalFunction>.Instance.GotoMainScene(3, true, true);
            UIPanelManager.ShowTipsWithoutBtnForCanvas2(267.GetStringById(), true);
        }

        private void GotoMainScene()
        {
        }

        /// <summary>
        /// 处理没有验证的收据
        /// </summary>
        public void CreateValidateReceipt()
        {
            // A cached receipt takes precedence and is re-verified. Otherwise a stored product id
            // triggers consume and verify. Nothing runs when Create returns null or neither key
            // exists.
            PurchaseLogic logic = PurchaseLogic.Create();
            if (PlayerPrefs.HasKey("receipt_data"))
            {
                if (logic != null)
                {
                    logic.TryToVerifyWithCache();
                }
            }
            else if (PlayerPrefs.HasKey("production_id"))
            {
                string id = PlayerPrefs.GetString("production_id");
                if (logic != null)
                {
                    logic.DoConsumeAndVerify();
                }
            }
        }

        void Open(ref EventArguments e)
        {
            Active();
        }

        public override void Update()
        {
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
        }

        /// <summary>
        /// Guarded against repeat calls. Listeners are removed before base disposal, and mES is
        /// replaced with whatever TryDispose returns.
        /// </summary>
        public override void Dispose()
        {
            if (mDisposed)
            {
                return;
            }
            mDisposed = true;
            RemoveEvent();
            base.Dispose();
            mES = mES.TryDispose();
        }
    }
}
