namespace DRALEBEX {
    using ProtoBuf;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Net;
    using System.Net.Sockets;

    /// <summary>
    /// Zone (lobby) connection over TCP. Its framing mirrors the match head (MatchCmdHead, all
    /// fields big-endian) but zone command ids pass 65535 (131073 is the login reply), so the
    /// zone head carries cmd and length as ints: sid (int16), cmd (int32), check_sum (int16,
    /// 0x7c7a), length (int32), then uid (int64, the role the message is for; the client sends
    /// 0), 20 bytes, then the protobuf body of length bytes. Received
    /// messages are decoded and handed to BridgeZone on the main thread, and so are the
    /// connection events.
    /// </summary>
    public class NetworkManager : SimpleSingleton<NetworkManager>, INetworkManager {
        public static readonly client.serializer sSerializer = new client.serializer();
        public const int HEAD_SIZE = 20;
        public const ushort CHECK_SUM = 0x7c7a;

        private MemoryStream mStreamCached = new MemoryStream();
        private StreamTool mHeadStream = new StreamTool(HEAD_SIZE);
        private StreamTool mBodyStream = new StreamTool(8192);
        private byte[] mSendBuffer = new byte[64 * 1024];
        private byte[] mRecvBuffer = new byte[64 * 1024];
        private QueueBuffer mBuffer = new QueueBuffer();
        private TcpClient mTcpClient;
        private NetworkStream mNetStream;
        private AsyncCallback mOnReadEnd;
        private TimeoutInfo mConnectTimeout;
        private NetstreamDecoder mDecoder = new NetstreamDecoder();
        public HeartBeatLogicMatch mHeartBeatLogic;
        // Commands sent while the link is down, sent after the next successful login.
        private List<uint> mCmdCache = new List<uint>();
        private List<IExtensible> mMsgCache = new List<IExtensible>();
        // Set by the socket thread, acted on by Update on the main thread.
        private bool mConnectedPending;
        private bool mLostPending;
        private int mCurMsgSize = -1;
        private uint mCurCmd;

        public NetworkManager() {
            Status = E_NetStatus.DISCONNECT;
            GameLogic.Instance.AddNetHandler(Update);
        }

        public E_NetStatus Status { get; private set; }

        /// <summary>
        /// Connected once the TCP connect has completed and until the link is lost or closed.
        /// </summary>
        public bool NetworkOK {
            get {
                if (Status != E_NetStatus.CONNECTED || mTcpClient == null) {
                    return false;
                }
                lock (this) {
                    return mTcpClient != null && mTcpClient.Connected;
                }
            }
        }

        /// <summary>
        /// Connects to the current server (DataGlobal.CurServer). Its address may name the port as
        /// host:port, as the server list's login address does; otherwise ServerPort is used.
        /// Does nothing while connected or connecting.
        /// </summary>
        public void LoginServer() {
            if (Status != E_NetStatus.DISCONNECT) {
                return;
            }
            try {
                ServerInfo server = DataManager.Instance.GlobalData.CurServer;
                if (server == null) {
                    server = GameConfig.AutoLoginServer;
                    DataManager.Instance.GlobalData.CurServer = server;
                }
                string host = server.ServerIp;
                int port = server.ServerPort;
                int colon = host.LastIndexOf(':');
                if (colon > 0 && host.IndexOf(':') == colon) {
                    port = int.Parse(host.Substring(colon + 1));
                    host = host.Substring(0, colon);
                }
                Status = E_NetStatus.CONNECTING;
                mTcpClient = new TcpClient();
                mTcpClient.NoDelay = true;
                mTcpClient.BeginConnect(host, port, OnConnectedServer, mTcpClient);
                E_NetMsg.sPipe.DispatchCmd("CONNECTING_ZONE", null);
                mConnectTimeout = GlobalLogic.gGlobalTimer.SetTimeout(OnConnectTimeout, 10.0f);
            } catch (Exception) {
                Status = E_NetStatus.DISCONNECT;
                E_NetMsg.sPipe.DispatchCmd("CONNECT_FAILED_ZONE", null);
            }
        }

        private void OnConnectedServer(IAsyncResult ir) {
            try {
                TcpClient client = (TcpClient)ir.AsyncState;
                client.EndConnect(ir);
                lock (this) {
                    if (client != mTcpClient) {
                        return;
                    }
                    mNetStream = client.GetStream();
                    Status = E_NetStatus.CONNECTED;
                    mConnectedPending = true;
                }
                StartRecv();
            } catch (Exception) {
                // The connect timeout reports the failure.
            }
        }

        private void OnConnectTimeout(TimeoutInfo ti) {
            mConnectTimeout = null;
            if (Status == E_NetStatus.CONNECTED) {
                return;
            }
            CloseSocket();
            E_NetMsg.sPipe.DispatchCmd("CONNECT_FAILED_ZONE", null);
        }

        private void StartRecv() {
            lock (this) {
                if (mNetStream == null) {
                    return;
                }
                if (mOnReadEnd == null) {
                    mOnReadEnd = new AsyncCallback(OnReadEnd);
                }
                mNetStream.BeginRead(mRecvBuffer, 0, mRecvBuffer.Length, mOnReadEnd, mNetStream);
            }
        }

        private void OnReadEnd(IAsyncResult ir) {
            try {
                NetworkStream ns = (NetworkStream)ir.AsyncState;
                int recvSize = ns.EndRead(ir);
                if (recvSize <= 0) {
                    mLostPending = true;
                    return;
                }
                mBuffer.Push(mRecvBuffer, 0, recvSize);
            } catch (Exception) {
                mLostPending = true;
                return;
            }
            StartRecv();
        }

        /// <summary>
        /// Net handler, run every frame on the main thread: raises the connection events and hands
        /// each whole message received to BridgeZone.
        /// </summary>
        private bool Update(float t) {
            if (mConnectedPending) {
                mConnectedPending = false;
                if (mConnectTimeout != null) {
                    mConnectTimeout.Cancel();
                    mConnectTimeout = null;
                }
                E_NetMsg.sPipe.DispatchCmd("CONNECTED_ZONE", null);
                E_GameEvent.sNotifier.DispatchCmd("CONNECT_SERVER", null);
            }
            while (mBuffer != null) {
                if (mCurMsgSize < 0) {
                    if (!mBuffer.IsLonger(HEAD_SIZE)) {
                        break;
                    }
                    mHeadStream.Clear();
                    mBuffer.WriteToStreamTool(mHeadStream, HEAD_SIZE);
                    mHeadStream.Position = 0;
                    BinaryReader br = mHeadStream.In;
                    ZoneCmdHead head = mDecoder.RecvHead;
                    head.sid = IPAddress.NetworkToHostOrder(br.ReadInt16());
                    mCurCmd = (uint)IPAddress.NetworkToHostOrder(br.ReadInt32());
                    IPAddress.NetworkToHostOrder(br.ReadInt16());
                    mCurMsgSize = IPAddress.NetworkToHostOrder(br.ReadInt32());
                    head.uid = (ulong)IPAddress.NetworkToHostOrder(br.ReadInt64());
                    head.cmd = mCurCmd;
                    head.length = mCurMsgSize;
                }
                if (!mBuffer.IsLonger(mCurMsgSize)) {
                    break;
                }
                mBodyStream.Clear();
                mBuffer.WriteToStreamTool(mBodyStream, mCurMsgSize);
                mBodyStream.Position = 0;
                uint cmd = mCurCmd;
                mCurMsgSize = -1;
                try {
                    BridgeZone.Instance.Invoke(cmd, mBodyStream);
                } catch (Exception e) {
                    UnityEngine.Debug.LogError("zone message " + cmd + ": " + e);
                }
            }
            if (mLostPending) {
                mLostPending = false;
                Dispose(true);
            }
            return false;
        }

        /// <summary>
        /// The head of the message being handed out holds the uid it is for.
        /// </summary>
        public NetstreamDecoder GetDecoder() {
            return mDecoder;
        }

        /// <summary>
        /// Sends at once while connected; otherwise keeps the command for FlushCacheInstructions.
        /// </summary>
        public bool SendCmd(uint cmd, IExtensible msg) {
            if (!NetworkOK) {
                lock (this) {
                    mCmdCache.Add(cmd);
                    mMsgCache.Add(msg);
                }
                return false;
            }
            try {
                lock (this) {
                    mStreamCached.SetLength(0);
                    sSerializer.Serialize(mStreamCached, msg);
                    int msgSize = (int)mStreamCached.Length;
                    mStreamCached.Position = 0;
                    WriteHead(cmd, msgSize);
                    mStreamCached.Read(mSendBuffer, HEAD_SIZE, msgSize);
                    mNetStream.Write(mSendBuffer, 0, HEAD_SIZE + msgSize);
                }
                return true;
            } catch (Exception) {
                mLostPending = true;
                return false;
            }
        }

        /// <summary>
        /// Sends the bytes of stream from its start as the body of cmd.
        /// </summary>
        public bool SendCmd(ushort cmd, StreamTool stream) {
            if (!NetworkOK) {
                return false;
            }
            try {
                lock (this) {
                    stream.Position = 0;
                    int msgSize = stream.BytesAvaliable;
                    WriteHead(cmd, msgSize);
                    stream.Buffer.Read(mSendBuffer, HEAD_SIZE, msgSize);
                    mNetStream.Write(mSendBuffer, 0, HEAD_SIZE + msgSize);
                }
                return true;
            } catch (Exception) {
                mLostPending = true;
                return false;
            }
        }

        private void WriteHead(uint cmd, int msgSize) {
            if (mSendBuffer.Length < msgSize + HEAD_SIZE) {
                Array.Resize<byte>(ref mSendBuffer, msgSize + HEAD_SIZE);
            }
            mHeadStream.Clear();
            BinaryWriter bw = mHeadStream.Out;
            bw.Write(IPAddress.HostToNetworkOrder((short)GameConfig.gameSID));
            bw.Write(IPAddress.HostToNetworkOrder((int)cmd));
            bw.Write(IPAddress.HostToNetworkOrder(unchecked((short)CHECK_SUM)));
            bw.Write(IPAddress.HostToNetworkOrder(msgSize));
            bw.Write(IPAddress.HostToNetworkOrder(0L));
            mHeadStream.Position = 0;
            mHeadStream.In.Read(mSendBuffer, 0, HEAD_SIZE);
        }

        /// <summary>
        /// Run once a frame by the battle scene. SendCmd writes under the lock from any thread, the
        /// kernel's included, so no kernel command waits here and there is nothing to flush.
        /// </summary>
        public void FlushKernalCache() {
        }

        /// <summary>
        /// Sends, in order, the commands kept while the link was down.
        /// </summary>
        public void FlushCacheInstructions() {
            List<uint> cmds;
            List<IExtensible> msgs;
            lock (this) {
                cmds = new List<uint>(mCmdCache);
                msgs = new List<IExtensible>(mMsgCache);
                mCmdCache.Clear();
                mMsgCache.Clear();
            }
            for (int i = 0; i < cmds.Count; i++) {
                SendCmd(cmds[i], msgs[i]);
            }
        }

        /// <summary>
        /// Starts the zone heartbeat (131076); a second call replaces the first.
        /// </summary>
        public void StartHeartBeatLogic() {
            if (mHeartBeatLogic != null) {
                mHeartBeatLogic.Dispose();
            }
            mHeartBeatLogic = new HeartBeatLogicMatch(this, BridgeZone.Instance, 131076u, 131077u);
        }

        /// <summary>
        /// Checks the link at once, as on coming back to the front: a heartbeat goes out now, and a
        /// link already lost is reported as DISCONNECTED_ZONE.
        /// </summary>
        public void ReconnectoneHeartBeat() {
            if (NetworkOK && mHeartBeatLogic != null) {
                mHeartBeatLogic.SendReq();
            } else if (!NetworkOK) {
                Dispose(true);
            }
        }

        private void CloseSocket() {
            lock (this) {
                Status = E_NetStatus.DISCONNECT;
                if (mNetStream != null) {
                    mNetStream.Dispose();
                    mNetStream = null;
                }
                if (mTcpClient != null) {
                    mTcpClient.Close();
                    mTcpClient = null;
                }
            }
        }

        /// <summary>
        /// Closes the link and drops this instance, so the next use makes a fresh manager. With
        /// sendEvent, DISCONNECTED_ZONE is raised, at most once while
        /// GameConfig.HaveSendDisconnetedZoneMsg stays set.
        /// </summary>
        public void Dispose(bool sendEvent) {
            if (mHeartBeatLogic != null) {
                mHeartBeatLogic.Dispose();
                mHeartBeatLogic = null;
            }
            if (mConnectTimeout != null) {
                mConnectTimeout.Cancel();
                mConnectTimeout = null;
            }
            CloseSocket();
            GameLogic.Instance.RemoveNetHandler(Update);
            if (mBuffer != null) {
                mBuffer.Dispose();
                mBuffer = null;
            }
            CleanInstance();
            if (sendEvent && !GameConfig.HaveSendDisconnetedZoneMsg) {
                GameConfig.HaveSendDisconnetedZoneMsg = true;
                E_NetMsg.sPipe.DispatchCmd("DISCONNECTED_ZONE", null);
            }
        }
    }
}
