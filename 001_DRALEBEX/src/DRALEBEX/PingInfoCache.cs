/*
 * A persistent Unity component that owns the list of servers to ping and a copy of their measured
 * delays. Awake starts PingManager with the nested Provider as its source of servers. Once a
 * second it then copies PingManager's results into ServerList by index. Provider edits work on a
 * clone of ServerList and then call ResetServerList, so that ServerList and PingManager's own list
 * are rebuilt from the same provider list. Destroying the component disposes it, which clears
 * Instance and disposes PingManager.
 */
using System;
using UnityEngine;

namespace DRALEBEX
{
    public class PingInfoCache : MonoBehaviour, IDisposable
    {
        public Provider mDataProvider = new Provider();
        public ServerStatusInfo.List ServerList;
        public static PingInfoCache Instance;

        private bool mDisposed = false;

        void Awake()
        {
            PingManager.SetUp();
            PingManager.Instance.Init(mDataProvider);

            ServerList = mDataProvider.GetList();

            // OnTimer runs at once and then every second. Each run copies delay data from
            // PingManager into ServerList while holding PingManager's lock.
            InvokeRepeating("OnTimer", 0 , 1);
        }

        public void ResetServerList()
        {
            // ServerList and PingManager each take their own clone of the provider list. Results
            // are copied by index, so both must be rebuilt after every provider edit to stay
            // aligned.
            ServerList = mDataProvider.GetList();
            PingManager.Instance.ResetServerList();
        }

        // 获取某个服务器的延迟列表
        void GetData(Func<System.Collections.Generic.List<int>, int> handler = null)
        {
            var pingManager = PingManager.Instance;
            if (pingManager != null)
            {
                pingManager.GetDelayInfo(ServerList, handler);
            }
        }

        void OnTimer()
        {
            GetData();
        }

        /// <summary>
        /// 获取匹配服务器延迟
        /// 1000为未测试到延迟
        /// </summary>
        /// <returns></returns>
        public int GetCurMatchServerPing()
        {
            int ping = 1000;
            ServerInfo serverInfo = VMConfig.BattleServer;
            if(serverInfo != null && !string.IsNullOrEmpty(serverInfo.ServerIp))
            {
                string ip = serverInfo.ServerIp;
                int port = serverInfo.ServerPort;
                for (int j = 0; j < ServerList.Count; j++)
                {
                    ServerStatusInfo info = ServerList[j];
                    // A match needs the battle server's IP and a port one above the battle
                    // server's port. If several entries match, the last one wins.
                    if (info.IP == ip && info.Port == port + 1)
                    {
                        ping = info.DelayMS;
                    }
                }
            }
            return ping;
        }

        public int GetServerPing(string ip, uint port)
        {
            // int.MaxValue comes back when the port is zero, the IP is null or empty, or no entry
            // matches. This differs from the 1000 used above.
            int ping = int.MaxValue;
            if (port > 0 && !string.IsNullOrEmpty(ip))
            {
                for (int j = 0; j < ServerList.Count; j++)
                {
                    ServerStatusInfo info = ServerList[j];
                    if (info.IP == ip && info.Port == port+1)
                    {
                        ping = info.DelayMS;
                    }
                }
            }
            return ping;
        }

        void OnDestroy()
        {
            Dispose();
        }

        public static void SetUp()
        {
            if (null == Instance)
            {
                GameObject go = new GameObject("PingInfoCache");
                GameObject.DontDestroyOnLoad(go);

                Instance = go.AddComponent<PingInfoCache>();
            }
        }

        public void Dispose()
        {
            if (mDisposed)
            {
                return;
            }
            mDisposed = true;

            // Clearing Instance lets SetUp create a new component later. The flag above stops
            // repeated calls from disposing PingManager again.
            Instance = null;

            if (PingManager.Instance != null)
            {
                PingManager.Instance.Dispose();
            }
        }

        public class Provider : IPingListDataProvider
        {
            /// <summary>
            /// The provider's master list. GetList returns clones of it rather than the list
            /// itself.
            /// </summary>
            private ServerStatusInfo.List mList;

            public Provider()
            {
                mList = new ServerStatusInfo.List();
            }

            public ServerStatusInfo.List GetList()
            {
                return mList.Clone();
            }

            public void ResetServerList()
            {
                PingInfoCache.Instance.ResetServerList();
            }

            // 是否已经存在了
            private bool IsExit(string ip, int port)
            {
                var cache = PingInfoCache.Instance;
                // The master list is rebuilt from the cache's current ServerList. This keeps
                // delays and counters measured so far in every edit that follows.
                mList = cache.ServerList.Clone();

                for (int i = 0, imax = mList.Count; i < imax; ++i)
                {
                    var x = mList[i];
                    if (x != null)
                    {
                        if (x.IP.Equals(ip) && x.Port == port)
                        {
                            return true;
                        }
                    }
                }
                return false;
            }

            public void AddServer(string ip, int port, int delay)
            {
                if (IsExit(ip, port))
                {
                    // An existing IP and port pair only gets a new duration and reset counters, so
                    // no duplicate entry is added.
                    SetDuration(ip, port, delay);
                    return;
                }

                var cache = PingInfoCache.Instance;
                mList = cache.ServerList.Clone();

                mList.Add(new ServerStatusInfo(ip, port, delay));
                cache.ResetServerList();
            }

            public void RemoveServer(string ip, int port)
            {
                var cache = PingInfoCache.Instance;
                mList = cache.ServerList.Clone();
                // Walking backwards keeps the remaining indices valid while removing. Every entry
                // with this IP and port is removed.
                for (int i = mList.Count - 1; i >= 0; --i)
                {
                    ServerStatusInfo info = mList[i];
                    if (info.IP.Equals(ip) && info.Port == port)
                    {
                        mList.RemoveAt(i);
                    }
                }

                cache.ResetServerList();
            }

            public void SetDuration(string ip, int port, int delay)
            {
                var cache = PingInfoCache.Instance;
                mList = cache.ServerList.Clone();

                for (int i = 0, imax = mList.Count; i < imax; ++i)
                {
                    var x = mList[i];
                    if (x.IP.Equals(ip) && x.Port == port)
                    {
                        // Reset clears the send sequence and counters, so statistics start over
                        // under the new duration. ElapsedSeconds and the delay queue are kept.
                        x.Duration = delay;
                        x.Reset();
                    }
                }
                cache.ResetServerList();
            }
        }
    }
}
