using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using proto;

namespace DRALEBEX
{
    /// <summary>
    /// UIGlobalFunction's tools together with the game's flow between scenes (login, main screen,
    /// battle), the match and friend requests and the checks the panels ask of the flow.
    /// GlobalFunction.Instance is UIGlobalFunction.Instance; SimpleSingleton&lt;GlobalFunction&gt;
    /// (used for the flow members only, whose state lives in DataManager) stays out of
    /// SimpleSingletonList's clean-up.
    /// </summary>
    public class GlobalFunction : UIGlobalFunction, ISingleton
    {
        /// <summary>
        /// The scene of the main screen (the hall); the login screen has its own.
        /// </summary>
        // The main screen lives in the login scene: LoginPanelEngine opens the login panel only on its first load,
        // a player who left from the main screen comes back as LOGINT_SCENE, and IsInBattleScene does not count it.
        public const string MAIN_SCENE_NAME = "Login";
        public const string LOGIN_SCENE_NAME = "Login";
        public const string ACCOUNT_SCENE_NAME = "Account";

        public static new GlobalFunction Instance
        {
            get { return (GlobalFunction)UIGlobalFunction.Instance; }
        }

        public void CleanInstance()
        {
        }

        public bool Suspended
        {
            get { return true; }
        }

        public void SuspendThis(bool b)
        {
        }

        public static void DebugLog(string msg)
        {
            Debug.Log(msg);
        }

        /// <summary>
        /// Where a floating battle number is after time seconds: LEFT and RIGHT fly sideways on a
        /// parabola (up, then falling back), UP rises straight; speedScale scales the whole path.
        /// </summary>
        public static Vector3 GetParabolaPos(Vector3 start, float time, BattleNumberText.ENumberTextType type, float speedScale)
        {
            const float sideSpeed = 1.5f;
            const float upSpeed = 4f;
            const float gravity = 9.8f;
            float x = 0f;
            float y = upSpeed * time;
            if (type == BattleNumberText.ENumberTextType.LEFT || type == BattleNumberText.ENumberTextType.RIGHT)
            {
                x = type == BattleNumberText.ENumberTextType.LEFT ? -sideSpeed * time : sideSpeed * time;
                y -= 0.5f * gravity * time * time;
            }
            return start + new Vector3(x, y, 0f) * speedScale;
        }

        public bool IsInLoginOrAccountScene()
        {
            string name = SceneManager.GetActiveScene().name;
            return name == LOGIN_SCENE_NAME || name == ACCOUNT_SCENE_NAME;
        }

        public bool IsInBattleScene()
        {
            return SimpleSingleton<DataManager>.Instance.GlobalData.IsInBattleScene();
        }

        public void SetGameCurState(EUserAction state)
        {
            SimpleSingleton<DataManager>.Instance.GlobalData.CurGameState = (uint)state;
        }

        /// <summary>
        /// False when a FunctionBlock row of this type and id locks it; an id with no row is open.
        /// </summary>
        public bool IsUnBlocked(int blockType, int id)
        {
            List<TBL.X_FunctionBlock.Data.Values> datas = TBL.X_FunctionBlock.Data.list;
            for (int i = 0, length = datas.Count; i < length; i++)
            {
                TBL.X_FunctionBlock.Data.Values item = datas[i];
                if (item.block_type == blockType && item.block_id == id)
                {
                    return item.is_block == 0;
                }
            }
            return true;
        }

        /// <summary>
        /// The rank mode is the one that constant 56 names.
        /// </summary>
        public bool IsInRankMode(long modeId)
        {
            return modeId == E_ConstantValue.GetIntValue(56);
        }

        /// <summary>
        /// 1 when the player's team won the last battle, -1 when it lost, 0 for a draw (no winner).
        /// </summary>
        public int GetBattleResult()
        {
            DataGlobal data = SimpleSingleton<DataManager>.Instance.GlobalData;
            if (data.WinTeam == 0)
            {
                return 0;
            }
            return data.WinTeam == (uint)data.MyTeamId ? 1 : -1;
        }

        /// <summary>
        /// The game result of a team (a client team id) in the battle just ended: Win when the
        /// winning team, turned into its client id, is that team, else Lose.
        /// </summary>
        public int GetCurTeamResultByTeamId(int teamId)
        {
            DataGlobal data = SimpleSingleton<DataManager>.Instance.GlobalData;
            if (TeamUtils.GetClientTeamID((int)data.WinTeam) == teamId)
            {
                return (int)Com.Proto.BattleGameResultType.Win;
            }
            return (int)Com.Proto.BattleGameResultType.Lose;
        }

        public void SetBattleSceneName(int mode)
        {
            SimpleSingleton<DataManager>.Instance.GlobalData.SetMapName(GameConfig.GetMapName(mode));
        }

        public void ClearMatchData()
        {
            DataGlobal data = SimpleSingleton<DataManager>.Instance.GlobalData;
            data.IsInMatching = false;
        }

        /// <summary>
        /// Sends the player's account to the game server; the answer opens the next screen.
        /// </summary>
        public void LoginGame(string account)
        {
            SimpleSingleton<DataManager>.Instance.GlobalData.IsLoggingIn = true;
            GameLogic.Instance.mGameLogin.SendLoginReq(account, (uint)EAccountType.AT_TOURIST);
        }

        /// <summary>
        /// Loads the main screen's scene; the state it was left in opens its view once loaded.
        /// </summary>
        public void GotoMainScene(int preGameState, bool needLoadRes, bool hidePanels)
        {
            DataGlobal data = SimpleSingleton<DataManager>.Instance.GlobalData;
            data.PreGameStateBeforeGototMainScene = preGameState;
            data.CurSceneName = ECurSceneType.MAIN_SCENE;
            if (hidePanels)
            {
                UIPanelManager.HideAllPanel();
            }
            SceneLoader.Instance.StartLoad(MAIN_SCENE_NAME, needLoadRes);
        }

        public void LoadBattleScene(string mapName)
        {
            SimpleSingleton<DataManager>.Instance.GlobalData.CurSceneName = ECurSceneType.BATTLE;
            SceneLoader.Instance.StartLoad(mapName, true);
        }

        public void LoadBattleSceneByProgressView(string mapName)
        {
            UIPanelManager.ShowLoadProgressPanel(PanelLoadBattleLogic.ELoadPanelType.LOAD_PROGRESS, string.Empty, false);
            LoadBattleScene(mapName);
        }

        public void LoadBattleOverScene()
        {
            SimpleSingleton<DataManager>.Instance.GlobalData.CurSceneName = ECurSceneType.BATTLE_OVER;
            SceneLoader.Instance.StartLoad(MAIN_SCENE_NAME, false);
        }

        /// <summary>
        /// Back to the account screen (in the login scene when the server's settings say so);
        /// reconnectToGate asks for the server list again once it is loaded.
        /// </summary>
        public void LoadAccountScene(bool reconnectToGate)
        {
            GameLogic.Instance.mReconnector.ReconnectToGateServer = reconnectToGate;
            SimpleSingleton<DataManager>.Instance.GlobalData.CurSceneName = ECurSceneType.ACCOUNT_SCENE;
            UIPanelManager.HideAllPanel();
            SceneLoader.Instance.StartLoad(GameConfig.bAccountSceneIsInLogin ? LOGIN_SCENE_NAME : ACCOUNT_SCENE_NAME, false);
        }

        /// <summary>
        /// After too long in the background the session is given up and the player logs in again.
        /// </summary>
        public void ReLoginBackgroundToFront(bool reconnectToGate)
        {
            LoadAccountScene(reconnectToGate);
        }

        /// <summary>
        /// Puts the main camera where a screen shows its hero model.
        /// </summary>
        public void SetMainSceneState(Vector3 pos, Vector3 euler)
        {
            Camera camera = SimpleSingleton<DataManager>.Instance.GlobalData.CurMainCamera;
            if (camera == null)
            {
                camera = Camera.main;
            }
            if (camera != null)
            {
                camera.transform.position = pos;
                camera.transform.eulerAngles = euler;
            }
        }

        /// <summary>
        /// Shows or hides the stage the hero models stand on (the main screen hides it).
        /// </summary>
        public void SetMainSceneState(bool showHeroStage)
        {
            DataGlobal data = SimpleSingleton<DataManager>.Instance.GlobalData;
            if (data.HeroShowModeParent == null)
            {
                data.HeroShowModeParent = GameObject.Find("character_position");
            }
            if (data.HeroShowModeParent != null)
            {
                data.HeroShowModeParent.SetActive(showHeroStage);
            }
        }

        public bool IsHeroById(int id)
        {
            return TBL.X_Hero.Data.map.ContainsKey(id);
        }

        public bool IsKinById(int id)
        {
            return TBL.X_Skin.Data.map.ContainsKey(id);
        }

        /// <summary>
        /// Writes the players of the battle being loaded to the log the crash reports carry.
        /// </summary>
        public void LogPlayerInfoToServer(List<PbBattleGameRole> roleList)
        {
            if (GameMarker.Instance == null)
            {
                return;
            }
            for (int i = 0; i < roleList.Count; i++)
            {
                PbBattleGameRole role = roleList[i];
                GameMarker.Instance.AddLogInfo("role uid = " + role.uid + " name = " + role.name + " team = " + role.team_id + " hero = " + role.hero_id);
            }
        }

        public void LoadScene(string sceneName, bool needLoadRes)
        {
            SceneLoader.Instance.StartLoad(sceneName, needLoadRes);
        }

        /// <summary>
        /// Asks the zone server to start (or, with a cancel command, stop) matching in the current
        /// mode.
        /// </summary>
        public void SendMatchReq(uint cmd = 0, bool ready = true)
        {
            GameMatchReq req = new GameMatchReq();
            SimpleSingleton<NetworkManager>.Instance.SendCmd(131328u, req);
        }

        public void SendAddFriendCmd(PbRoleIconInfo info, bool fromList = false)
        {
            if (info == null)
            {
                return;
            }
            AddFriendReq req = new AddFriendReq();
            req.friend_uid = info.uid;
            SimpleSingleton<NetworkManager>.Instance.SendCmd(786434u, req);
        }

        public void SendGetOtherInfo(ulong uid)
        {
            InfoRoleIconInfoMGetReq req = new InfoRoleIconInfoMGetReq();
            req.uid_list.Add(uid);
            SimpleSingleton<NetworkManager>.Instance.SendCmd(655360u, req);
        }
    }
}
