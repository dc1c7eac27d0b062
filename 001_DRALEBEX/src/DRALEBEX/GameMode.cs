/*
 * Tracks which game mode each lobby slot shows, using rotation tables that the server sends.
 * InitEvent registers two handlers. A config response rebuilds the table and raises
 * SERVER_GAME_MODE_FINISH_FLOW. A change push asks for a fresh table, raises
 * SERVER_GAME_MODE_START_FLOW and backs out of the matching or group screens. GetSlotFlowModeState
 * reads the table to give a slot's current mode and the seconds until it changes, returning -1 for
 * both until a successful response has been handled.
 */
using System.Collections.Generic;
using proto;
using UnityEngine;
using ProtoBuf;

namespace DRALEBEX {

    /// <summary>
    /// A pair of -1 values means no mode could be worked out for the slot.
    /// </summary>
    public struct ModeFlowState {
        public int gameModeId;
        public int secondsToEnd;
        public ModeFlowState(int gameModeId, int secondsToEnd) {
            this.gameModeId = gameModeId;
            this.secondsToEnd = secondsToEnd;
        }
    }

    public class GameModeHelper {
        static XDictionary<int, dataconfig.x_flowmode2_conf> gameModeConfigDictionary;
        public static bool HaveGotGameModeConfigFromServer { get; private set; }

        public static void InitEvent()
        {
            SimpleSingleton<BridgeZone>.Instance.Regist (E_NetZoneCmd.MAIN_GET_FLOW_MODE2_CONF_LIST_RSP, OnRecieveGameModeConfigFromServer);
            SimpleSingleton<BridgeZone>.Instance.Regist(E_NetZoneCmd.CLIENT_PUSH_UPDATE_FLOW_MODE2_CONF, OnServerInformGameModeChange);
        }

        static void OnServerInformGameModeChange(IExtensible rsp)
        {
            QueryGameModeConfigOnServer();                     //有个流程、服务器和客户端会把轮换信息搞错，客户端认为是xx模式，而服务器认为是战场模式，为了修正这个错误

            E_GameEvent.sNotifier.DispatchCmd (E_GameEvent.SERVER_GAME_MODE_START_FLOW);      //不要enable或者disable当前场景中的game flow, 不要把game mode config写死
            DataGlobal global = SimpleSingleton<DataManager>.Instance.GlobalData;
            // Only an open matching panel outside rank mode is handled here; in the team branch, a
            // leader of more than one member sends a cancel request and a leader alone sends a
            // reset request.
            if(UIPanelManager.IsOpen("PanelMatchingView"))
            {
                if(!SimpleSingleton<GlobalFunction>.Instance.IsInRankMode(global.GameMode))
                {
                    UIPanelManager.ShowTipsWithText(ExtensionMethods.GetStringById(719));
                    global.DoNotBackToGroupViewWhenCancelMatching = true;

                    if(global.IsTeamMode() && SimpleSingleton<DataManager>.Instance.GlobalData.IsTeamLeader)
                    {
                        if(SimpleSingleton<DataManager>.Instance.GlobalData.MyTeamMembers.Count > 1)
                        {
                            TeamMatchCancelReq reqTeamMatch = new TeamMatchCancelReq();
                            SimpleSingleton<NetworkManager>.Instance.SendCmd(E_NetZoneCmd.TEAM_MATCH_CANCEL_REQ, reqTeamMatch);
                        }
                        else
                        {
                            TeamMatchResetReq reqTeamMatchReset = new TeamMatchResetReq();
                            SimpleSingleton<NetworkManager>.Instance.SendCmd(E_NetZoneCmd.TEAM_MATCH_RESET_REQ, reqTeamMatchReset);
                        }
                    }

                    // Team members who are not the leader return here, so for them the match
                    // request and the group panel check below are skipped.
                    if(global.IsTeamMode() && !global.IsTeamLeader)
                        return;

                    global.TeamLeaderDoNotCancelMatchNotifyAgain = true;
                    SimpleSingleton<GlobalFunction>.Instance.SendMatchReq(0u, false);
                }
            }

            BasePanel panel = UIPanelManager.GetPanel("PanelCreateMyGrounpView");
            if(panel != null && panel.IsOpen())
            {
                UIPanelManager.BackPanel();
                UIPanelManager.ShowTipsWithText(ExtensionMethods.GetStringById(719));
            }
        }

        public static void QueryGameModeConfigOnServer()
        {
            ClientGetFlowMode2ConfListReq req = new ClientGetFlowMode2ConfListReq();
            SimpleSingleton<NetworkManager>.Instance.SendCmd(E_NetZoneCmd.MAIN_GET_FLOW_MODE2_CONF_LIST_REQ, req);
        }

        static void OnRecieveGameModeConfigFromServer(IExtensible rsp)
        {
            ClientGetFlowMode2ConfListRsp  rsponse = rsp as ClientGetFlowMode2ConfListRsp;
            // On failure the flag goes false but the old table entries are kept;
            // GetSlotFlowModeState checks the flag first, so those entries are not used.
            if (rsponse == null || rsponse.ret.ret != 0) {
                Debug.LogError("从服务器获取游戏模式轮换消息出错");
                HaveGotGameModeConfigFromServer = false;
            } else {
                if (gameModeConfigDictionary == null) {
                    gameModeConfigDictionary = new XDictionary<int, dataconfig.x_flowmode2_conf>();
                }
                gameModeConfigDictionary.Clear();
                List<dataconfig.x_flowmode2_conf> items = rsponse.items;
                for(int i = 0; i < items.Count; ++i) {
                    dataconfig.x_flowmode2_conf item = items[i];
                    // A repeated id overwrites the earlier item, so the last one in the response
                    // wins.
                    if (!gameModeConfigDictionary.ContainsKey(item.id)) {
                        gameModeConfigDictionary.Add(item.id, item);
                    } else {
                        gameModeConfigDictionary[item.id] = item;
                    }
                }
                HaveGotGameModeConfigFromServer = true;
                E_GameEvent.sNotifier.DispatchCmd(E_GameEvent.SERVER_GAME_MODE_FINISH_FLOW);        //不要enable或者disable当前场景中的game flow, 不要把game mode config写死
            }
        }

        /// <summary>
        /// 返回这个槽，在服务器给出的时间里面所对应的游戏模式
        /// 没有获取的时候，返回-1
        /// </summary>
        public static ModeFlowState GetSlotFlowModeState(int slotIndex)
        {
            // This -1 pair is returned unchanged on every failure path below, each of which logs
            // first.
            ModeFlowState gameModeId = new ModeFlowState(-1, -1);
            if(!HaveGotGameModeConfigFromServer){
                Debug.LogError("还没有从服务器获取game mode配置!");
                return gameModeId;
            }else
            {
                if (gameModeConfigDictionary == null) {
                    Debug.LogError("还没有从服务器获取game mode配置!");
                    return gameModeId;
                }
                if (!gameModeConfigDictionary.ContainsKey(slotIndex)) {
                    Debug.LogErrorFormat("服务器没有配置slot {0}所对应的游戏模式!", slotIndex);
                    return gameModeId;
                }
                dataconfig.x_flowmode2_conf conf = gameModeConfigDictionary[slotIndex];
                // A single mode means no rotation, so it is returned with the fixed long countdown
                // below; two or more modes rotate by interval.
                if (conf.mode_list.Count == 0) {
                    Debug.LogErrorFormat("服务器没有配置slot {0}所对应的游戏模式!", slotIndex);
                    return gameModeId;
                } else if (conf.mode_list.Count == 1) {
                    gameModeId.gameModeId = conf.mode_list[0];
                    gameModeId.secondsToEnd = 34560000;           //1年的时间，用来表示固定不变
                    return gameModeId;
                } else {
                    if (conf.interval < 60) {                      //每个gamemode模式至少维持一分钟，否则有些gamemode没法玩就换了，玩家体验太差
                        Debug.LogErrorFormat("服务器配置slot {0} 所对应的间隔时间太短!", slotIndex);
                        return gameModeId;
                    }
                    double timeNow = SimpleSingleton<DataManager>.Instance.GlobalData.CurServerTime;           //目前有两种传服务器时间的方法
                    // A start time in the future would make delta negative, so it is rejected
                    // before the division.
                    if (timeNow < conf.start_time) {
                        Debug.LogErrorFormat("服务器配置slot {0} 所开始时间比现在时间还晚，开始时间必须大于现在的时间", slotIndex);
                        return gameModeId;
                    }
                    // Here delta counts elapsed seconds, postNum counts completed intervals, and
                    // the mode cycles through mode_list. For example, with start_time 1000,
                    // interval 300, three modes and now 1950: delta is 950, postNum is 3 and index
                    // is 0.
                    double delta = timeNow - conf.start_time;
                    int postNum = (int)(delta / conf.interval);
                    int index = postNum % conf.mode_list.Count;
                    gameModeId.gameModeId = conf.mode_list[index];
                    // The end of the current interval minus the elapsed time, with delta cut to
                    // whole seconds, so the result lies between 1 and interval; in the example
                    // above it is 4*300-950 = 250.
                    gameModeId.secondsToEnd = (postNum + 1) * conf.interval - (int)delta;
                    return gameModeId;
                }
            }
        }
        
    }
}
