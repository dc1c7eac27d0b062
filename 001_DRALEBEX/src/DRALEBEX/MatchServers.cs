/*
 * Keeps the global match-server list current. After InitEvent registers a handler for message
 * 0x60005, each successful response rebuilds the server list, queues a ping target per zone,
 * reselects the player's current zone and tells panels with a GET_MATCH_SERVERS command. Responses
 * that are not this message type, or that carry a non-zero return code, are dropped with no
 * change.
 */
using System.Collections.Generic;
using UnityEngine;
using static DRALEBEX.StateEnum;

namespace DRALEBEX {
    public class MatchServers : SimpleSingleton<MatchServers>
    {
        private List<MatchServerData> mServers;
        DataGlobal dg = DataManager.Instance.GlobalData;
        XDictionary<string, Ping> mDicPings = new XDictionary<string, Ping>();
        WaitForSeconds pingMatchDelta = new WaitForSeconds(0.1f);

        public void InitEvent()
        {
            BridgeZone.Instance.Regist(0x60005, OnGetMatchServersRsp);
        }

        private void OnGetMatchServersRsp(ProtoBuf.IExtensible Rsp)
        {
            proto.MatchGameGetPingSvrRsp msg = Rsp as proto.MatchGameGetPingSvrRsp;
            if (msg == null || msg.ret.ret != 0)
            {
                return;
            }

            List<MatchServerData> list = new List<MatchServerData>();
            List<proto.MatchGameGetPingSvrRsp.GameZoneInfo> gameZoneInfos = msg.zone_list;
            for (int i = 0; i < gameZoneInfos.Count; i++)
            {
                proto.MatchGameGetPingSvrRsp.GameZoneInfo info = gameZoneInfos[i];
                MatchServerData sd = new MatchServerData();
                sd.ZoneInfo = info;
                // Every server begins with NetDelay 1000.
                sd.NetDelay = 1000;
                list.Add(sd);
                // The ping port is one above the zone's port, so a zone listening on 7000 is
                // pinged on 7001.
                PingInfoCache.Instance.mDataProvider.AddServer(info.ip, (int)(info.port + 1), GameConfig.UPDATE_NET_PING_DELTA_TIME_IN_MAIN_SCENE);
            }
            // The list is replaced as a whole, so zones missing from a response disappear from the
            // global data.
            dg.MatchServers = list;

            // The selected server comes from the zone id held in player info, and that same id is
            // saved to PlayerPrefs under SelectZoneIDKey before panels are notified.
            uint zoneId = DataManager.Instance.PlayerInfo.GetCurMatchServerZoneid();
            dg.CurSelectedMatchServer = dg.GetServerByZoneId(zoneId);
            PlayerPrefs.SetInt(GameConfig.SelectZoneIDKey, (int)zoneId);
            PanelEvents.notifier.DispatchCmd("GET_MATCH_SERVERS", null);
        }

    }
}
