/*
 * Drives playback of a recorded game. Start parses the game and player ids and starts a
 * KReplayLogic, and each update drains VMCache's EventPipeToKernal. CreateScene applies a recorded
 * game's settings and roles to the global data and then loads the battle scene; the
 * BATTLE_SCENE_READY handler it registers opens the battle panels and notifies the replay logic.
 */
using System.Collections.Generic;

namespace DRALEBEX
{
    public class VReplayScene : System.IDisposable, IUpdateItem
    {
        private ulong mGameID;
        private uint mPlayerID;
        public VReplayScene()
        {
        }

        public void Dispose()
        {
        }

        /// <summary>
        /// Calls Receive on the pipe once per update when it exists; always returns false.
        /// </summary>
        public bool OnUpdate(float t)
        {
            AsyncEventPipe pipe = VMCache.Instance.EventPipeToKernal;
            if(pipe != null)
            {
                pipe.Receive();
            }
            return false;
        }

        public void RegisterAsyncEvent()
        {
            AsyncEventPipe pipe = VMCache.Instance.EventPipeToKernal;
        }

        public void Start(string gameID, string playerID)
        {
            // A parse failure is ignored: the fields keep their previous values and the replay
            // still starts with the raw strings.
            try
            {
                this.mGameID = ulong.Parse(gameID);
                this.mPlayerID = uint.Parse(playerID);
            }
            catch(System.Exception e)
            {

            }
            
            KReplayLogic.Create();
            KReplayLogic.Current.Start(gameID, playerID);
        }

        private void CreateScene(proto.GameRecordGameInfo gameInfo)
        {
            // The ready handler is registered even when gameInfo is null and nothing else happens.
            E_GameEvent.sNotifier.Regist("BATTLE_SCENE_READY", BattleSceneReady);
            if(gameInfo == null)
            {
                return;
            }
            DataManager.Instance.GlobalData.IsRePlayGame = true;
            VMConfig.RandomSeed = (int)gameInfo.secret_num;
            DataManager.Instance.GlobalData.CurGameID = (uint)gameInfo.game_universal_id;
            DataManager.Instance.GlobalData.GameMode = gameInfo.game_mode;
            List<proto.PbFullGameRole> list = new List<proto.PbFullGameRole>();
            List<proto.GameRecordRole> roleList = gameInfo.role_list;
            for (int i = 0, size = roleList.Count; i < size; ++i )
            {
                proto.GameRecordRole roleInfo = roleList[i];
                list.Add(roleInfo.full_role);
                DataManager.Instance.mFightListInfo.SetCardData(roleInfo.battle_game_role.sid, roleInfo.battle_game_role.card_id);
            }

            // Uses mPlayerID, so Start must have set it; PVE_PLAYER_SID below is read from
            // mMyRoleInfo after this call.
            DataManager.Instance.mFightListInfo.SetData(list , this.mPlayerID);
            GameConfig.ForceBeginInTestMode = false;

            List<proto.PbBattleGameRole> accountList = new List<proto.PbBattleGameRole>();
            List<proto.GameRecordRole> roleList2 = gameInfo.role_list;
            for(int i = 0, size = roleList2.Count; i < size; ++i)
            {
                proto.GameRecordRole role = roleList2[i];
                accountList.Add(role.battle_game_role);
            }
            DataManager.Instance.mFightListInfo.RecvLoadNotification(accountList);
            TBL.X_GameMode.Data.Values value;
            // If the game mode has no row in X_GameMode, the battle scene name is left unchanged.
            if (TBL.X_GameMode.Data.map.TryGetValue((int)gameInfo.game_mode, out value))
            {
                GlobalFunction.Instance.SetBattleSceneName(value.mode);
            }

            GameConfig.PVE_PLAYER_SID = DataManager.Instance.mFightListInfo.mMyRoleInfo.match_role.sid;
            GlobalFunction.Instance.SetGameCurState(proto.EUserAction.E_USER_ACTION_PREPARE);

            DataManager.Instance.GlobalData.CurSceneName = ECurSceneType.BATTLE;
            // Loading is the last step, after the global data and role lists are filled.
            GlobalFunction.Instance.LoadScene(DataManager.Instance.GlobalData.MapName, true);
        }

        /// <summary>
        /// Fires the battle-start notification and opens the battle, minimap and top panels before
        /// handing control to KReplayLogic.BattleSceneReady.
        /// </summary>
        private void BattleSceneReady(ref EventArguments e)
        {
            E_GameEvent.sNotifier.DispatchCmd("SERVER_NOTIFY_BEGIN", null);
            PanelEvents.notifier.DispatchCmd("PANEL_GAME_BATTLE_OPEN", null);
            PanelEvents.notifier.DispatchCmd("PANEL_OPEN_MINIMAP", null);
            PanelEvents.notifier.DispatchCmd("PANEL_OPEN_BATTLE_SCENE_TOP", null);
            KReplayLogic.Current.BattleSceneReady();
        }

        public void ReplayFinisher()
        {
            E_GameEvent.sNotifier.DispatchCmd("REPLAY_FINISHED", null);
        }

        

    }
}
