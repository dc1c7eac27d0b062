/*
 * Drives the game login request and the server data that follows it. The constructor registers
 * handlers for the zone connection event and for numeric server message ids. SendLoginReq builds a
 * LoginReq from the stored AccountId and AccountType plus device, version and current-login data.
 * OnLoginRsp then handles the reply. On success it stores server values, initialises SDKs and the
 * block list, requests mall, mystery box and game mode configuration, fills DataManager, and
 * dispatches TABLE_CONFIG_READY. On failure it clears IsLoggingIn and shows an error tip. Mall and
 * mystery box replies that fail trigger another request, and the remaining registered messages
 * only trigger reloads.
 */
using System.Collections.Generic;
using proto;
using ProtoBuf;
using UnityEngine;

namespace DRALEBEX
{
    public class GameLogin
    {
        /// <summary>
        /// AccountType and AccountId are copied into every LoginReq. AccountChanged is recomputed
        /// only by SendLoginReq(string, uint).
        /// </summary>
        public uint AccountType;
        public bool AccountChanged;
        public string AccountId = string.Empty;

        public GameLogin()
        {
            // Handlers are registered in the constructor, so they are active as soon as an
            // instance exists.
            InitEvent();
        }

        private void InitEvent()
        {
            E_NetMsg.sPipe.Regist("CONNECTED_ZONE", OnConnectedServer);

            // Each response id pairs with a request sent below: login is sent with 131072/131073
            // and answered on 131073. Mall config is requested on 131388 and answered on 131389.
            // Mystery box config is requested on 131206 and answered on 131207.
            SimpleSingleton<BridgeZone>.Instance.Regist(131073u, OnLoginRsp);
            
            SimpleSingleton<BridgeZone>.Instance.Regist(131389u, OnGetMallRsp);

            SimpleSingleton<BridgeZone>.Instance.Regist(131207u, OnGetMysterBoxRsp);

            // The handlers for these ids ignore the message payload; each one only triggers a
            // reload of the matching configuration.
            SimpleSingleton<BridgeZone>.Instance.Regist(12306u, OnUpdateMysteryBox);

            SimpleSingleton<BridgeZone>.Instance.Regist(12307u, OnUpdateMallData);

            SimpleSingleton<BridgeZone>.Instance.Regist(12314u, OnUpdateActivityData);
            SimpleSingleton<BridgeZone>.Instance.Regist(12319u, OnUpdateActivityExData);
        }


        private void OnConnectedServer(ref PipeMsg msg)
        {
            // With AutoLogin off, the login request goes out as soon as the zone connection is
            // reported, using whatever AccountId and AccountType are already stored. With
            // AutoLogin on, this handler sends nothing.
            if (!GameConfig.AutoLogin)
            {
                SendLoginReq();
            }
        }

        public void SendLoginReq(string id, uint type)
        {
            // The flag is true only when an earlier id was filled and differs from the new one.
            // For example, "" to "a" gives false, "a" to "b" gives true, and "a" to "a" gives
            // false.
            AccountChanged = StringExt.Filled(AccountId) && AccountId != id;
            AccountId = id;
            AccountType = type;
            SendLoginReq();
        }

        public void SendLoginReq()
        {
            if(GameMarker.Instance != null)
            {
                GameMarker.Instance.AddLogInfo("SendLoginReq");
            }
            LoginReq req = new LoginReq();
            req.device = SystemInfo.deviceModel;
            req.ip = Network.player.ipAddress;
            // The relogin flag mirrors the global silent-login state rather than anything in this
            // class.
            req.relogin = SimpleSingleton<DataManager>.Instance.GlobalData.IsSilentLogin;
            req.app_version = VersionInfo.AppVersion;
            req.res_version = VersionInfo.FullResVersion;
            req.account_id = AccountId;
            req.account_type = AccountType;
            req.country = SdkMgr.Ins.GetCountry();
            req.os = (uint) GameConfig.GetOS();
            req.channel = (int) VersionInfo.LoginChannel;
            // auth_account is set only when a current login exists; otherwise it keeps its
            // default.
            if (SimpleSingleton<LoginMgr>.Instance.CurrentLogin != null)
            {
                req.auth_account = SimpleSingleton<LoginMgr>.Instance.CurrentLogin.GetAuthAccount();
            }

            var glob = SimpleSingleton<DataManager>.Instance;
            // IsLoggedIn is cleared before sending, so it stays false until something outside this
            // method sets it again.
            glob.GlobalData.IsLoggedIn = false;
            NetworkManagerSend.Instance.SendCmd(131072u, 131073u, req);
        }

        private void OnGetMallRsp(IExtensible rsp)
        {
            ClientGetMallConfListRsp getMallConfListRsp = rsp as ClientGetMallConfListRsp;
            // A missing reply or a nonzero ret re-sends the request, so each failed reply leads to
            // another request.
            if (getMallConfListRsp != null && getMallConfListRsp.ret.ret == 0)
            {
                MallConfigExt.InitMallConfigList(getMallConfListRsp.mall_conf_list);
            }
            else
            {
                GetMallConfig();
            }
            
        }

        private void OnGetMysterBoxRsp(IExtensible rsp)
        {
            MysteryBoxGetConfRsp mysteryBoxGetConfRsp = rsp as MysteryBoxGetConfRsp;
            if (mysteryBoxGetConfRsp != null && mysteryBoxGetConfRsp.ret.ret == 0)
            {
                MysteryBoxConfigExt.InitMysterBoxData(mysteryBoxGetConfRsp.confs);
            }
            else
            {
                LoadMysteryBoxData();
            }

        }
        
        private void OnUpdateMysteryBox(IExtensible rsp)
        {
            LoadMysteryBoxData();
        }

        private void OnUpdateMallData(IExtensible rsp)
        {
            GetMallConfig();
        }

        private void OnUpdateActivityData(IExtensible rsp)
        {
            LuaMsgPipe.SendToLua("LOAD_ACTIVITY_CFG", null);
        }
        private void OnUpdateActivityExData(IExtensible rsp)
        {
            LuaMsgPipe.SendToLua("LOAD_ACTIVITY_EX_CFG", null);
        }

        private void GetMallConfig()
        {
            ClientGetMallConfListReq mallConfListReq = new ClientGetMallConfListReq();
            // The language index is sent with the request, so the mall configuration requested
            // depends on the current language.
            mallConfListReq.language_type = MultiLansMgr.Ins.GetLanguageIndex();
            SimpleSingleton<NetworkManager>.Instance.SendCmd(131388u, mallConfListReq);
        }

        private void LoadMysteryBoxData()
        {
            MysteryBoxGetConfReq getConfReq = new MysteryBoxGetConfReq();
            SimpleSingleton<NetworkManager>.Instance.SendCmd(131206u, getConfReq);
        }

        private void GetServerGameModeConfig()
        {
            GameModeHelper.InitEvent();
            GameModeHelper.QueryGameModeConfigOnServer();
        }

        private void OnLoginRsp(IExtensible rsp)
        {
            
            if (GameMarker.Instance != null)
            {
                GameMarker.Instance.AddLogInfo("OnLoginRsp ");
            }
            
            // The login-state flag and waiting panel are reset before the result is checked, so
            // this happens on both success and failure.
            UIPanelManager.bInLoginState = false;
            UIPanelManager.HideWaitingPanel();

            LoginRsp rspCmd = rsp as LoginRsp;

            if (rspCmd.ret.ret == 0)
            {
                // The current login is told of success before any response data is stored.
                SimpleSingleton<LoginMgr>.Instance.CurrentLoginSuccess();

                GameConfig.ServerAppVersion = rspCmd.app_version;
                GameConfig.LoginServerName = rspCmd.world_name;
                GameConfig.isOpenGameOnPlat = rspCmd.open_gameon_plat;
                SimpleSingleton<DataManager>.Instance.GlobalData.CurServerTime = rspCmd.time_now;

                LoginRsp.ClientSdkConfig clientSdkConfig = rspCmd.client_sdk_config;
                // client_sdk_config is optional. The Bugly user id is set whenever it is present,
                // but each analytics SDK starts only when its own report flag is true.
                if (clientSdkConfig != null)
                {
                    BuglyAgent.SetUserId(GameConfig.uid.ToString());
                    //设置Sdk的配置
                    if (clientSdkConfig.deltadna_report_event)
                    {
                        DeltaDNAWrapper.InitDeltaDNA(GameConfig.uid, clientSdkConfig.deltadna_env_key,
                            clientSdkConfig.deltadna_collect_url, clientSdkConfig.deltadna_engage_url);
                    }

                    if (clientSdkConfig.appflyer_report_event)
                    {
                        AppsFlyerSdk.InitAppsFlyer(GameConfig.uid, clientSdkConfig.appflyer_android_pkg_name,
                            clientSdkConfig.appflyer_ios_pkg_name, clientSdkConfig.appflyer_appkey);
                    }
                }

                // bInitHelpShift makes the Helpshift login happen once per GameLogic instance,
                // even across repeated successful logins.
                if (!GameLogic.Instance.bInitHelpShift)
                {                 
                    GameLogic.Instance.bInitHelpShift = true;
                    SdkMgr.Ins.LoginHelpshift(GameConfig.uid.ToString(), rspCmd.role_info.desc_info.name, string.Empty);
                }

                //先初始化一下屏蔽列表
                FuncOpenUtils.InitBlockList(rspCmd.block_list);
                // These switches are read after InitBlockList above, because IsOpen consults that
                // list. The mystery box request also follows the block list setup, as the existing
                // comment requires.
                VMConfig.PreliminaryDisplay = FuncOpenUtils.IsOpen(E_BlockFuncion.PRE_DISPLAY);
                VMConfig.UseAnimEnable = FuncOpenUtils.IsOpen(E_BlockFuncion.USE_ANIM_ENABLE);
                //请求商城配置
                GetMallConfig();

                //神秘服配置，必须先判断下某些功能的开关
                LoadMysteryBoxData();

                //获取游戏模式配置
                GetServerGameModeConfig();

                UIPanelManager.HideWaitingPanel();

                //各数据初始化
                DataManager glob = SimpleSingleton<DataManager>.Instance;
                glob.PlayerInfo.RoleInfo = rspCmd.role_info;
                glob.CompetitiveData.NextClearingDeltaTime = rspCmd.next_update_rank_season_time;
                
                // The cast to ushort keeps only the low 16 bits; for example, a sid of 65537
                // becomes 1.
                GameConfig.SetGameSid((ushort) glob.PlayerInfo.RoleInfo.game_info.cur_game.sid);
                glob.GlobalData.CurGameSeasonId = rspCmd.current_rank_season;

                // A positive begin_time on the current game switches the reconnector into
                // reconnect mode and logs the value.
                if (glob.PlayerInfo.RoleInfo.game_info.cur_game.begin_time > 0)
                {
                    GameLogic.Instance.mReconnector.ReconnectMode = true;

                    if(GameMarker.Instance != null)
                    {
                        GameMarker.Instance.AddLogInfo("begin_time > 0 =  " + glob.PlayerInfo.RoleInfo.game_info.cur_game.begin_time);
                    }
                    
                }

                // An af_login event with af_success "true" is tracked only for roles whose name is
                // already set.
                if (glob.PlayerInfo != null && glob.PlayerInfo.RoleInfo != null &&
                    glob.PlayerInfo.RoleInfo.desc_info.name_already_set)
                {
                    Dictionary<string, string> psotback = new Dictionary<string, string>();
                    psotback.Add("af_success", "true");
                    AppsFlyerSdk.trackRichEvent("af_login", psotback);
                }

                glob.PlayerInfo.IsFreeHeroOver = rspCmd.is_free_hero_activity_over;

                // The event is dispatched after RoleInfo and the other DataManager fields are
                // filled, so listeners see the new data.
                E_GameEvent.sNotifier.DispatchCmd("TABLE_CONFIG_READY", null);   //控制主场景的显示

                //********** 战令数据
                SimpleSingleton<BattleCardModel>.Instance.ActivityEndTime = rspCmd.battle_card_activity_end_time;
            }
            else
            {
                // On failure, IsLoggingIn is cleared if GlobalData exists. A server message takes
                // priority as the tip text; otherwise the error note for the ret code is used.
                DataGlobal glob = SimpleSingleton<DataManager>.Instance.GlobalData;
                if (glob != null)
                {
                    glob.IsLoggingIn = false;
                }

                string errorInfo = string.Empty;
                if (!rspCmd.ret.msg.IsNullOrEmpty())
                {
                    errorInfo = rspCmd.ret.msg;
                }
                else
                {
                    errorInfo = rspCmd.ret.GetErrorNoteStringById();

                    // For ret -70 the note is treated as a format string, and its placeholder is
                    // filled with the time computed from ret.argv.
                    if (rspCmd.ret.ret == -70)
                    {
                        errorInfo = string.Format(errorInfo, TimeUtil.GetActiveTime2((uint) rspCmd.ret.argv, false));
                    }
                }

                PanelTipsMultiText panelTips =
                    UIPanelManager.ShowTipsWithoutBtnForCanvas2(errorInfo, true, false, 0u);
                // For ret -80, closing the tip runs GameLogic.NeedUpDataCallBack; other codes only
                // show the tip.
                if (rspCmd.ret.ret == -80)
                {
                    panelTips.CloseCallBack = GameLogic.Instance.NeedUpDataCallBack;
                }
            }
        }
    }
}
