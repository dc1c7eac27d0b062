/*
 * Drives the scene changes around a battle. When a scene finishes loading, it opens that scene's
 * UI, builds or tears down the battle's VGameScene, and switches the global shadow shader values
 * between battle and hall. The constructor subscribes four handlers, so making an instance wires
 * it to the event, match, panel and zone notifiers. A battle runs in this order: CreateFightScene
 * builds mGameScene when the battle scene loads, SceneBattleBegin runs when game resources finish
 * loading, and OnGameBegin then opens the battle panels once, guarded by AlreadyBegin. A kick-off
 * message for this user tears down the scene, network and data and goes back to the account scene.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using ProtoBuf;
using proto;
using DRALEBEX;

namespace DRALEBEX
{
    public class BattleToMainSceneLogic
    {
        /// <summary>
        /// Backing field for mModel; null until the property is first read.
        /// </summary>
        private BattleCardModel m_Model;

		/// <summary>
		/// Set by OnGameBegin after it opens the battle panels and cleared by ShowMainScene; while
		/// true, any further game-begin calls return at once.
		/// </summary>
		public bool AlreadyBegin;

		/// <summary>
		/// Battle scene built by NewImpl and released by DestroyFightScene; null outside a battle
		/// or when VGameScene.Create returned null.
		/// </summary>
		private VGameScene mGameScene;

        /// <summary>
        /// True from SceneBattleBegin until ShowMainScene runs.
        /// </summary>
        public bool bInBattleScene;

        /// <summary>
        /// Makes InitShadowData read its file only on the first call.
        /// </summary>
        private bool bInitShadowData;

        /// <summary>
        /// Defaults for the battle and hall shadow values; InitShadowData can overwrite all four
        /// from the config file, and UpdateShadowShaderParameter pushes one direction and colour
        /// pair to the shaders.
        /// </summary>
        private Vector3 GameShadowLightDir = new Vector3(-1, 1, 1);

        private Color GameShadowColor = new Color(0f, 0f, 0f, 1f);

        private Color HallShadowColor = new Color(0, 0, 0, 1f);

        private Vector3 HallShadowLightDir = new Vector3(-1, 1, 1);

        private BattleCardModel mModel
        {
            get
            {
                // Fetches the BattleCardModel singleton on first use and reuses it afterwards.
                if (m_Model == null)
                {
                    m_Model = SimpleSingleton<BattleCardModel>.Instance;
                }
                return m_Model;
            }
        }
        public BattleToMainSceneLogic()
        {
            InitEvent();
        }

        void InitEvent()
        {
            // OnGameBegin is reached two ways: from the match bridge, and directly from
            // SceneBattleBegin when not in network mode.
            E_GameEvent.sNotifier.Regist("SCENE_LOAD_OVER", OnSceneLoadOver);
			SimpleSingleton<BridgeMatch>.Instance.Regist(11004,OnGameBegin);
			PanelEvents.notifier.Regist("LOAD_GAME_RESOURCE_OVER",SceneBattleBegin);
            SimpleSingleton<BridgeZone>.Instance.Regist(12291, OnKickOff);
        }

        void OnSceneLoadOver(ref EventArguments e)
        {
            // Unused assets are released on every scene load, before the scene-specific setup
            // below.
            UIGlobalFunction.Instance.UnloadUnusedAssets();
            // Branches on the name of the scene that just loaded. The account, main, hall and
            // battle cases clear IsBattleOver, the end-team case sets it, and the non-team scene
            // and unknown names change nothing.
            switch(SimpleSingleton<DataManager>.Instance.GlobalData.CurSceneName)
            {
                case UIDefine.SCENE_NAME_ACCOUNT:
                    ShowAccountScene();
                    SimpleSingleton<DataManager>.Instance.IsBattleOver = false;
                    //检查是否为断线重练，如果是则重新发起断线重练逻辑
                    if (GameLogic.Instance.mReconnector.ReconnectToGateServer)
                    {
                        // The flag is cleared and the auto-login server dropped before the server
                        // list is requested again, so one reconnect request is made per reconnect
                        // flag.
                        GameLogic.Instance.mReconnector.ReconnectToGateServer = false;
                        GameConfig.AutoLoginServer = null;
                        GameLogic.Instance.RequestServerInfo();
                    }
                    break;
                case UIDefine.SCENE_NAME_MAIN:
                    // The main scene opens the same account view as the account scene, but makes
                    // no relogin attempt.
                    ShowLoginScene();
                    SimpleSingleton<DataManager>.Instance.IsBattleOver = false;
                    break;
                case UIDefine.SCENE_NAME_HALL:
                    ShowMainScene();
                    SimpleSingleton<DataManager>.Instance.IsBattleOver = false;
                    break;
                case UIDefine.SCENE_NAME_BATTLE:
                    CreateFightScene();
                    SimpleSingleton<DataManager>.Instance.IsBattleOver = false;
                    break;
                case UIDefine.SCENE_NAME_ENDTEAM:
                    SimpleSingleton<DataManager>.Instance.IsBattleOver = true;
                    InitTeamResultBtns();
                    break;
				case UIDefine.SCENE_NAME_NONTEAM:
					break;
                default:
                    break;

            }
        }

        private void ShowAccountScene()
        {
            // The relogin attempt is made first, then the account view opens and the loading
            // progress view is removed.
            SimpleSingleton<LoginMgr>.Instance.TryRelogin();
			PanelEvents.notifier.DispatchCmd(PanelEvents.PANEL_OPEN_ACCOUNT_VIEW,null);
			PanelEvents.notifier.DispatchCmd(PanelEvents.PANEL_DETORY_PROGRESS_VIEW,null);
        }

        private void ShowLoginScene()
        {
			PanelEvents.notifier.DispatchCmd(PanelEvents.PANEL_OPEN_ACCOUNT_VIEW,null);
			PanelEvents.notifier.DispatchCmd(PanelEvents.PANEL_DETORY_PROGRESS_VIEW,null);
      	}

        private void ShowMainScene()
        {
            // Leaving battle switches the shadow parameters back to the hall values, and ends the battle's scene (its
            // kernel shuts down), so the next match starts from a new one.
            bInBattleScene = false;
            DestroyFightScene();
			UpdateShadowShaderParameter (false);
			// The audio manager is destroyed on every return to the hall.
			SimpleSingleton<MAudioManager>.Instance.DoDestroy();
            SimpleSingleton<GlobalFunction>.Instance.SetGameCurState(EUserAction.E_USER_ACTION_MAIN_PANEL);
            PanelEvents.notifier.DispatchCmd("NOTIFY_RELOAD_MAIL", null);
            // In reconnect mode, reaching the hall also asks the network layer to reconnect to the
            // battle server.
            if(GameLogic.Instance.mReconnector.ReconnectMode)
            E_NetMsg.sPipe.DispatchCmd(E_NetMsg.RECONNECT_BATTLE_SERVER, null);

            //主场景的UI根据游戏开始前的状态来打开对应的界面
            DataGlobal data = SimpleSingleton<DataManager>.Instance.GlobalData;
            // The saved pre-game state picks the hall panel. Main panel opens the main view and
            // runs the next tips step, matching and game-end both go through OpenMainSceneView,
            // prepare reopens hero selection, cross-matching opens fight-mode selection, and any
            // other state opens nothing extra.
            switch ((EUserAction)data.PreGameStateBeforeGototMainScene)
            {
                case EUserAction.E_USER_ACTION_MAIN_PANEL:
                    PanelEvents.notifier.DispatchCmd(PanelEvents.PANEL_MAIN_OPEN);
                    SimpleSingleton<MainViewTipsLogic>.Instance.ExcuteNextStep();
                    break;
                case EUserAction.E_USER_ACTION_MATCHING:
                    OpenMainSceneView();
                    break;
                case EUserAction.E_USER_ACTION_PREPARE:
                    PanelEvents.notifier.DispatchCmd(PanelEvents.PANLE_OPEN_SELECT_HERO, true);
                    break;
                case EUserAction.GameEndEnter:
                    OpenMainSceneView();
                    break;
                case EUserAction.CrossMatchingWaitting:
					PanelEvents.notifier.DispatchCmdInt(PanelEvents.PANEL_OPEN_MODEL_MATCH, PanelModeSelectView.ModeViewType.FIGHT_MODE);
                    break;
                default:
                    break;
            }

            PanelEvents.notifier.DispatchCmd(PanelEvents.PANEL_DETORY_PROGRESS_VIEW);
            // Clearing this lets the next battle's game-begin call get past the guard in
            // OnGameBegin.
            AlreadyBegin = false;
            RequestDetector.View.MakeView();
        }

        public void CreateFightScene()
        {
            NewImpl();
        }

        void NewImpl()
        {
            DataManager dataManager = SimpleSingleton<DataManager>.Instance;
            DataGlobal data = dataManager.GlobalData;
            // The battle scene held by GameLogic's SceneChangeLogic is disposed before a new one
            // is created.
            GameLogic.Instance.SceneChangeLogic.DestroyFightScene();
            // Create can return null; then InitScene is skipped, but the canvas manager still
            // switches to its battle state.
            mGameScene = VGameScene.Create(data.CurSceneModeType, data.MapName);
            if (mGameScene != null)
                mGameScene.InitScene();

            UICanvasManager.Instance.OnEnterBattleScene();
        }

        /// <summary>
        /// Writes either the battle or the hall light direction and shadow colour to global shader
        /// properties. The fourth component of the direction vector differs: -0.7 in battle and
        /// 1.91 in the hall.
        /// </summary>
        public void UpdateShadowShaderParameter(bool bInGame)
        {
            if (bInGame)
            {
                Shader.SetGlobalVector("_shadowLightDir", new Vector4(GameShadowLightDir.x, GameShadowLightDir.y, GameShadowLightDir.z, -0.7f));
                Shader.SetGlobalColor("_GameShadowColor", GameShadowColor);
            }
            else
            {
                Shader.SetGlobalVector("_shadowLightDir", new Vector4(HallShadowLightDir.x, HallShadowLightDir.y, HallShadowLightDir.z, 1.91f));
                Shader.SetGlobalColor("_GameShadowColor", HallShadowColor);
            }
        }

        void InitTeamResultBtns()
        {
			// On the end-team scene, this only tells the panels that the battle-over load has
			// finished.
			PanelEvents.notifier.DispatchCmd(PanelEvents.ON_BATTLEOVERLOAD_END);
        }

        private void OpenMainSceneView()
        {
			DataGlobal data = SimpleSingleton<DataManager>.Instance.GlobalData;
            // 从战斗回来先进匹配或选英雄界面

            if (SimpleSingleton<GlobalFunction>.Instance.IsInRankMode(data.GameMode) && !data.IsTeamMode())
            {

                SimpleSingleton<DataManager>.Instance.GlobalData.MyTeamMembers.Clear();
                PanelEvents.notifier.DispatchCmd(PanelEvents.PANEL_COMPETITIVE_OPEN);
            }
            else if (data.IsTeamMode())
            {
                PanelEvents.notifier.DispatchCmd(PanelEvents.PANEL_CREATE_GROUNP_OPEN);
            }
            else
            {
				PanelEvents.notifier.DispatchCmd(PanelEvents.PANEL_MAIN_OPEN);
            }

            // The card experience tip is scheduled with a delay of 2 only when experience data
            // exists, the player did not come from GameEndEnter, a season id is set and the card
            // level is below its maximum.
            if (SimpleSingleton<BattleCardModel>.Instance.ExpData != null)
            {
                if ((EUserAction)data.PreGameStateBeforeGototMainScene != EUserAction.GameEndEnter 
                    && mModel.Seasonid!=0 
					&& mModel.Level < mModel.LevelMax)
                    GlobalLogic.gTimer.SetTimeout (BattleCardExperience, 2);
            }

        }

        void BattleCardExperience(TimeoutInfo t)
        {
            // Timer callback that opens the combat card experience tip with argument 1.
            PanelEvents.notifier.DispatchCmdInt (PanelEvents.OPEN_COMBATCARDEXPTIP_VIEW, 1);
        }

        void OnKickOff(IExtensible rspt)
        {
            ClientKickOffNotify Rsp = rspt as ClientKickOffNotify;

            // Acts only on a ClientKickOffNotify for this client's uid; other messages, and kicks
            // aimed at other users, are ignored.
            if (Rsp != null && Rsp.uid == GameConfig.uid)
            {
                // The kicked-off flag is set before the network manager is disposed.
                SimpleSingleton<DataManager>.Instance.GlobalData.IsKickedOff = true;

                if (SimpleSingleton<NetworkManager>.HasInstance())
                    SimpleSingleton<NetworkManager>.Instance.Dispose(false);

                int sTextId = 93505;
                // kick_off_type picks the tip text: types 1 and 2 have their own ids, and type 3
                // or any other value keeps the default id.
                switch (Rsp.kick_off_type)
                {
                    case 1:
                        sTextId = 200;
                        break;
                    case 2:
                        sTextId = 93504;
                        break;
                    case 3:
                        sTextId = 93505;
                        break;
                }
				DestroyFightScene();
                string cont = ExtensionMethods.GetStringById(sTextId);
                // The tip is shown before timers, the match network, the guide and all data are
                // cleared, so it stays up while the client resets.
                PanelTipsMultiText tips = UIPanelManager.ShowTipsWithoutBtnInTopCanvas(cont, false);
				E_GameEvent.sNotifier.DispatchCmd(E_GameEvent.DELET_ALL_TIMER_HANDLER);
                if (SimpleSingleton<NetworkManagerMatch>.HasInstance())
                    SimpleSingleton<NetworkManagerMatch>.Instance.Dispose(false, true);

                SimpleSingleton<GuideManager>.Instance.StopGuide();
                SimpleSingleton<DataManager>.Instance.Clear();
                GlobalLogic.gTimer.RemoveAllHander();
                
                // The game id is zeroed after DataManager.Clear, so it is 0 whatever Clear leaves
                // behind.
                SimpleSingleton<DataManager>.Instance.GlobalData.CurGameID = 0;
                // Loading the account scene waits until the player closes the tip; only kick-off
                // type 3 passes true.
                tips.CloseCallBack = () =>
                {
                    if(Rsp.kick_off_type == 3)
                        SimpleSingleton<GlobalFunction>.Instance.LoadAccountScene(true);
                    else
                        SimpleSingleton<GlobalFunction>.Instance.LoadAccountScene(false);
                };
            }
        }
        #region 响应消息
        /// <summary>
        /// 收到游戏开始的通知
        /// </summary>
        /// <param name="rspt">Rspt.</param>

		public void OnGameBegin(IExtensible rspt)
        {
			if (GameMarker.Instance != null)
			{
				GameMarker.Instance.AddLogInfo("OnGameBegin NetworkMode = " + VMConfig.NetworkMode + (rspt == null ? "Null" : "NoNull"));
				GameMarker.Instance.AddLogInfo("OnGameBegin ReconnectMode = " + GameLogic.Instance.mReconnector.ReconnectMode + "AlreadyBegin" + AlreadyBegin);
			}
			//只有服务器开始的通知只有会响应一次
			if(AlreadyBegin){
				return;
			}
			if(GameLogic.Instance.mReconnector.ReconnectMode){
				return;
			}

           
            DataGlobal gdata = SimpleSingleton<DataManager>.Instance.GlobalData;
			E_GameEvent.sNotifier.DispatchCmd(E_GameEvent.SERVER_NOTIFY_BEGIN);

			//服务器通知战斗真正开始，加载结束转圈可以取消，设置战斗逻辑标识为战斗开始
			E_GameEvent.sNotifier.DispatchCmd(E_GameEvent.BATTLE_REALLY_BEGIN);
			//注意：这两个界面的消息有的地方也在发，请勿重复开启界面，只需要EventOpen打开界面即可
			PanelEvents.notifier.DispatchCmd(PanelEvents.PANEL_OPEN_SKILL_BTNS);
            PanelEvents.notifier.DispatchCmd (PanelEvents.PANEL_OPEN_BATTLE_SCENE_TOP);
            PanelEvents.notifier.DispatchCmd(PanelEvents.PANEL_OPEN_MINIMAP);
            //技能的cd点已经外放 现只做战斗框类型的开启
            PanelEvents.notifier.DispatchCmd(PanelEvents.PANEL_GAME_BATTLE_OPEN);
            PanelEvents.notifier.DispatchCmd(PanelEvents.PANEL_DETORY_PROGRESS_VIEW);
			// Set only after the panels are opened, so a repeated call stops at the guard above.
			AlreadyBegin = true;
			GameLogic.Instance.StartStatistics();
			// Starts statistics and sets the target frame rate to 45 for the battle.
			GameLogic.Instance.ChangeTargetFPS(45);
			// Offline battles that DataGlobal marks as in battle also enter PvE and trigger the
			// guide.
			if (!VMConfig.NetworkMode && SimpleSingleton<DataManager>.Instance.GlobalData.IsInBattle)
			{
				E_GameEvent.sNotifier.DispatchCmd(E_GameEvent.ENTER_BATTLE_PVE);
				//2.3+ 显示相机构图帮助
				PanelEvents.notifier.DispatchCmd(PanelEvents.GUIDE_TRIGGER);
			}
        }

        private void SceneBattleBegin(ref EventArguments e)
        {
            bInBattleScene = true;
            // A replay starts its recorded frames once the battle scene is ready.
            E_GameEvent.sNotifier.DispatchCmd("BATTLE_SCENE_READY", null);
            //刷新一次阴影Shader参数
            UpdateShadowShaderParameter(true);

            // Offline, the game begins at once and the frame driver starts. Online, the client
            // sends a load-finish message and waits for the game-begin message on the match
            // bridge.
            if (!VMConfig.NetworkMode)
            {
                OnGameBegin(null);
				GameLogic.Instance.RunFrameDriverUpdateHandle();
            }
            else
            {
                GameNotifyLoadFinish load = new GameNotifyLoadFinish();
                SimpleSingleton<NetworkManagerMatch>.Instance.SendCmd(1004, load);
            }

        }
        #endregion

        /// <summary>
        /// Reads the four shadow values from ShadowConfig.bytes in the persistent path, in this
        /// fixed order: battle direction, battle colour, hall direction, hall colour. The file must
        /// store them in that order.
        /// </summary>
        public void InitShadowData()
        {
            if (bInitShadowData)
            {
            }
            else
            {
                // The flag is set before the read, so a read that fails is not retried on a later
                // call.
                bInitShadowData = true;
                string TmpPathStr = DirTool.PersistantPath + "/ShadowConfig.bytes";
                using (StreamTool mReader = new StreamTool(TmpPathStr, false))
                {
                    mReader.ReadVector3(ref GameShadowLightDir);
                    mReader.ReadColor(ref GameShadowColor);
                    mReader.ReadVector3(ref HallShadowLightDir);
                    mReader.ReadColor(ref HallShadowColor);
                }

            }
        }

		public void DestroyFightScene()
		{
			// Disposes and clears mGameScene; a call with no scene does nothing.
			if (mGameScene != null)
			{
				mGameScene.Dispose();
				mGameScene = null;

			}
		}
    }
}
