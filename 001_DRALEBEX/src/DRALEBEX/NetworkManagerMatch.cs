/*
 * Frames and sends match-server commands over TCP and passes the server's byte stream to a
 * decoder. Each outgoing message becomes a 10-byte big-endian MatchCmdHead followed by its
 * serialized body. SendCmd appends these frames to a pending stream, and SendCmdKernal queues
 * them. Flush runs on a late-update timer, drains the queue and writes all pending bytes to the
 * socket. LoginServer starts an asynchronous connect, and the link counts as connected only once
 * the first read returns data. Dispose tears down the socket, timer hook, connect timeout and
 * shared instance, and a failed write or read also goes through Dispose to report the disconnect.
 */
namespace DRALEBEX {
    using ProtoBuf;
    using ProtoBuf.Meta;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Net;
    using System.Net.Sockets;
    using System.Text;
    using UnityEngine;

    /// <summary>
    /// Wire header for match commands: five 16-bit fields in network (big-endian) byte order,
    /// always in the order sid, cmd, frame_id, check_sum, length.
    /// </summary>
    public class MatchCmdHead {
        /// <summary>
        /// Five fields of two bytes each give 10 bytes; NetworkManagerMatch.HEAD_SIZE must stay
        /// equal to this.
        /// </summary>
        public const int HEAD_SIZE = 10;
        public short sid;
        public short cmd;
        public ushort frame_id;
        public short length;
        /// <summary>
        /// The header carries a fixed value here, not one computed from the body; Encode resets it
        /// before every write.
        /// </summary>
        public ushort check_sum = 0x7c7a;

        public MatchCmdHead() {
        }

        /// <summary>
        /// Writes the 10 header bytes at the stream's current position, and the caller rewinds the
        /// stream around the call. length goes last even though it is declared before check_sum, so
        /// Decode must read the same order.
        /// </summary>
        public MatchCmdHead Encode(StreamTool st) {
            BinaryWriter bw = st.Out;
            bw.Write(IPAddress.HostToNetworkOrder(sid));
            bw.Write(IPAddress.HostToNetworkOrder(cmd));
            // The unsigned frame id is reinterpreted as short for the byte-order swap. For
            // example, 40000 becomes -25536 and is written as 0x9C 0x40, and Decode's cast back to
            // ushort restores 40000.
            short sTmp = (short)frame_id;
            bw.Write(IPAddress.HostToNetworkOrder(sTmp));
            check_sum = 0x7c7a;
            sTmp = (short)check_sum;
            bw.Write(IPAddress.HostToNetworkOrder(sTmp));
            bw.Write(IPAddress.HostToNetworkOrder(length));
            return this;
        }

        /// <summary>
        /// Reads the five fields from fixed offsets 0, 2, 4, 6 and 8, so data must hold at least 10
        /// bytes. BitConverter reads in machine order and NetworkToHostOrder then converts from
        /// big-endian.
        /// </summary>
        public MatchCmdHead Decode(byte[] data) {
            sid = BitConverter.ToInt16(data, 0);
            sid = IPAddress.NetworkToHostOrder(sid);
            cmd = BitConverter.ToInt16(data, 2);
            cmd = IPAddress.NetworkToHostOrder(cmd);
            short sTmp = BitConverter.ToInt16(data, 4);
            sTmp = IPAddress.NetworkToHostOrder(sTmp);
            frame_id = (ushort)sTmp;
            sTmp = BitConverter.ToInt16(data, 6);
            sTmp = IPAddress.NetworkToHostOrder(sTmp);
            check_sum = (ushort)sTmp;
            length = BitConverter.ToInt16(data, 8);
            length = IPAddress.NetworkToHostOrder(length);
            return this;
        }

        /// <summary>
        /// Logs the first size bytes as hex without zero padding, so a byte 0x0a prints as "a".
        /// </summary>
        private void PrintBinary(byte[] data, int size) {
            StringBuilder sb = new StringBuilder(256);
            for (int i = 0; i < size; i += 1) {
                sb.Append(' ').Append(data[i].ToString("x"));
            }
            UnityEngine.Debug.Log(sb.ToString());
        }

        /// <summary>
        /// Logs the caller's label followed by every header field on its own line.
        /// </summary>
        public void PrintLog(string str) {
            StringBuilder sb = new StringBuilder(256);
            sb.AppendLine(str);
            sb.Append("sid:").Append(sid).AppendLine();
            sb.Append("cmd:").Append(cmd).AppendLine();
            sb.Append("frame_id:").Append(frame_id).AppendLine();
            sb.Append("check_sum:").Append(check_sum).AppendLine();
            sb.Append("length:").Append(length).AppendLine();
            UnityEngine.Debug.Log(sb.ToString());
        }
    }

    /// <summary>
    /// One connection to the match server; sends are buffered per frame and written by Flush, while
    /// receives run on asynchronous socket callbacks.
    /// </summary>
    public class NetworkManagerMatch : SimpleSingleton<NetworkManagerMatch>, INetworkManager {
        public static readonly client.serializer sSerializer = new client.serializer();
        public const int HEAD_SIZE = 10;

        private MemoryStream mStreamCached = new MemoryStream();
        /// <summary>
        /// Scratch stream sized for one header; WriteHead encodes into it and copies the 10 bytes
        /// to the front of mSendBuffer.
        /// </summary>
        private StreamTool mByteArray = new StreamTool(HEAD_SIZE);
        /// <summary>
        /// Holds one outgoing frame at a time: header at offset 0, body from offset HEAD_SIZE. It
        /// grows when a frame would not fit.
        /// </summary>
        private byte[] mSendBuffer = new byte[512 * 1024];
        private byte[] mSwapBuffer = new byte[512 * 1024];
        private byte[] mRecvBuffer = new byte[512 * 1024];
        private NetstreamDecoderMatch mDecoder = null;
        private TcpClient mTcpClient;
        public HeartBeatLogicMatch mHeartBeatLogic;
        /// <summary>
        /// mCmdCache and mMsgCache are parallel lists: entry i of each forms one queued command.
        /// Both are changed only under lock(this).
        /// </summary>
        private List<ushort> mCmdCache = new List<ushort>();
        private List<IExtensible> mMsgCache = new List<IExtensible>();
        private MatchCmdHead mSendHead = new MatchCmdHead();
        /// <summary>
        /// Staging copy of the pending bytes for the socket write; a larger backlog is written in
        /// pieces of at most this size.
        /// </summary>
        private byte[] mFrameBuffer = new byte[512 * 1024];
        /// <summary>
        /// Accumulates every frame produced since the last Flush, so several commands leave in one
        /// socket write.
        /// </summary>
        private StreamTool mFrameStream = new StreamTool(512 * 1024);
        private AsyncCallback mOnFirstReadEnd;
        private AsyncCallback mOnReadEnd;
        private NetworkStream mNetStream;
        private bool mFirstTimeToRecv = true;
        private TimeoutInfo mConnectTimeout;

        //针对匹配服断线，对外部多发起尝试的情况，即只有最近的才生效
        private bool IsRegistConnectSuccessEvent = false;

        /// <summary>
        /// Starts disconnected and hooks Flush into the late timer; Close is the matching step that
        /// unhooks it.
        /// </summary>
        public NetworkManagerMatch() {
            Status = E_NetStatus.DISCONNECT;
            mStreamCached.SetLength(0);
            mStreamCached.Capacity = 512 * 1024;
            mDecoder = new NetstreamDecoderMatch().SetUp();
            GlobalLogic.gLateTimer.AddUpdateHandler(Flush);
        }

        /// <summary>
        /// sendEvent false also clears the confrontation flag, while sendEvent true leaves it set
        /// and may broadcast DISCONNECTED_MATCH. The global HaveSendDisconnetedMatchMsg flag limits
        /// that broadcast to once until something else resets the flag.
        /// </summary>
        public void Dispose(bool sendEvent = false, bool setStatus = true) {
            if (false == sendEvent) {
                NetworkMatchStatus.SetInTheStateOfConfromtation(false);
            }
            CleanUp(setStatus);
            if ((false == GameConfig.HaveSendDisconnetedMatchMsg) && sendEvent) {
                SendDisconnectEvent();
            }
        }

        /// <summary>
        /// Closing the socket, clearing the shared instance, removing the internal connect handler
        /// and cancelling the pending timeout together leave no callback from this connection able
        /// to mark a later attempt successful or failed.
        /// </summary>
        private void CleanUp(bool setStatus) {
            Close(true);
            sInstance = null;
            E_NetMsg.sPipe.Remove("CONNECTED_MATCH_INTERNAL", OnConnectSuccess);
            if (mConnectTimeout != null) {
                mConnectTimeout.Cancel();
                mConnectTimeout = null;
            }
        }

        private void SendDisconnectEvent() {
            GameConfig.HaveSendDisconnetedMatchMsg = true;
            E_NetMsg.sPipe.DispatchCmd("DISCONNECTED_MATCH", null);
        }

        public E_NetStatus Status { get; private set; }

        public NetstreamDecoderMatch GetDecoder() {
            return mDecoder;
        }

        /// <summary>
        /// Serializes msg, places header and body in mSendBuffer, and appends the frame to
        /// mFrameStream; nothing reaches the socket until Flush. It returns false when the link is
        /// not ready or any step throws.
        /// </summary>
        public bool SendCmd(ushort cmd, IExtensible msg) {
            bool ret = false;
            if (NetworkOK) {
                try {
                    mStreamCached.SetLength(0);
                    mStreamCached.Position = 0;
                    sSerializer.Serialize(mStreamCached, msg);
                    mStreamCached.Position = 0;
                    // Body size is stored as ushort here and as short in the header. A 300-byte
                    // body yields a 310-byte frame.
                    ushort msgSize = (ushort)mStreamCached.Length;
                    if (mSendBuffer.Length < msgSize + HEAD_SIZE) {
                        Array.Resize<byte>(ref mSendBuffer, msgSize + HEAD_SIZE);
                    }
                    WriteHead(cmd, msgSize);
                    // The body is copied after WriteHead has filled bytes 0 to 9, so the two never
                    // overlap.
                    mStreamCached.Read(mSendBuffer, HEAD_SIZE, msgSize);
                    DoSend(msgSize);
                    ret = true;
                } catch (Exception) {
                }
            }
            return ret;
        }

        /// <summary>
        /// Only queues the command under the lock; Flush later sends queued entries in insertion
        /// order once the link is connected.
        /// </summary>
        public void SendCmdKernal(ushort cmd, IExtensible msg) {
            lock (this) {
                mCmdCache.Add(cmd);
                mMsgCache.Add(msg);
            }
        }

        /// <summary>
        /// Returns the shared send header, which every WriteHead call overwrites.
        /// </summary>
        public MatchCmdHead GetHead() {
            return mSendHead;
        }

        /// <summary>
        /// Fills the shared header with the command, body size, game SID and the current frame
        /// number truncated to 16 bits, then copies its 10 encoded bytes to the start of
        /// mSendBuffer.
        /// </summary>
        private void WriteHead(ushort cmd, ushort msgSize) {
            MatchCmdHead head = mSendHead;
            head.cmd = (short)cmd;
            head.length = (short)msgSize;
            head.sid = (short)GameConfig.gameSID;
            head.frame_id = (ushort)FrameInfo.CurFrame;
            mByteArray.Position = 0;
            head.Encode(mByteArray);
            mByteArray.Position = 0;
            mByteArray.In.Read(mSendBuffer, 0, HEAD_SIZE);
        }

        /// <summary>
        /// Ready for sending only when Status is CONNECTED and the TcpClient exists and reports
        /// Connected; the Connected check is made under the lock.
        /// </summary>
        public bool NetworkOK {
            get {
                if (Status != E_NetStatus.CONNECTED) {
                    return false;
                }
                if (mTcpClient == null) {
                    return false;
                }
                lock (this) {
                    if (!mTcpClient.Connected) {
                        return false;
                    }
                }
                return true;
            }
        }

        /// <summary>
        /// Same socket check as NetworkOK but ignoring Status. It is used between the TCP connect
        /// and the first received data, while Status is still DISCONNECT.
        /// </summary>
        private bool TcpClientOK {
            get {
                if (mTcpClient == null) {
                    return false;
                }
                lock (this) {
                    if (!mTcpClient.Connected) {
                        return false;
                    }
                }
                return true;
            }
        }

        /// <summary>
        /// Appends the assembled frame, header plus body, to the per-frame outgoing stream.
        /// </summary>
        private void DoSend(ushort msgSize) {
            mFrameStream.Out.Write(mSendBuffer, 0, HEAD_SIZE + msgSize);
        }
        
        /// <summary>
        /// Late-timer handler; it always returns false. It does nothing until the link is
        /// connected, so queued commands wait in the cache until then.
        /// </summary>
        private bool Flush(float t) {
            int size = 0; 
            if (!NetworkOK) {
                return false;
            }
            // The queue is drained under the same lock SendCmdKernal uses, so no entry is added
            // halfway through the loop; both lists are cleared afterwards.
            lock (this) {
                if (mCmdCache.Count > 0) {
                    for (int i = 0, iEnd = mCmdCache.Count; i < iEnd; i += 1) {
                        SendCmd(mCmdCache[i], mMsgCache[i]);
                    }
                    mCmdCache.Clear();
                    mMsgCache.Clear();
                }
            }
            try {
                // Nothing was written this frame, so no socket write is made.
                if (mFrameStream.Buffer.Length <= 0) {
                    return false;
                }
                mFrameStream.Position = 0;
                size = mFrameStream.BytesAvaliable;
                // Common case: the whole backlog fits in mFrameBuffer and leaves in one Write, and
                // the stream is cleared first.
                if (mFrameBuffer.Length >= size) { 
                    mFrameStream.In.Read(mFrameBuffer, 0, size);
                    mFrameStream.Clear();
                    mTcpClient.GetStream().Write(mFrameBuffer, 0, size);
                } else {
                    // Larger backlog: it is written in pieces no bigger than mFrameBuffer until
                    // StreamTool reports no bytes left.
                    while (size > 0) {
                        size = size > mFrameBuffer.Length ? mFrameBuffer.Length : size;
                        mFrameStream.In.Read(mFrameBuffer, 0, size);
                        mTcpClient.GetStream().Write(mFrameBuffer, 0, size);
                        size = mFrameStream.BytesAvaliable;
                    }
                    mFrameStream.Clear();
                }
            } catch (Exception) {
                // 异常原因断开
                Dispose(true, true);
                // Any write failure disposes the connection with the disconnect event and marks
                // the helper as failed.
                NetworkMatchHelper.Current.SetToFailedStatus();
            }
            return false;
        }

        public void ManualFlush() {
            Flush(0);
        }

        /// <summary>
        /// Writes raw bytes straight to the socket, bypassing framing and the per-frame stream.
        /// </summary>
        public void SendStream(int streamSize, byte[] data) {
            mTcpClient.GetStream().Write(data, 0, streamSize);
        }

        /// <summary>
        /// Same framing as the message overload, but the body is the bytes of an already filled
        /// stream, read from position 0. It is staged in mSwapBuffer before being copied behind the
        /// header.
        /// </summary>
        public bool SendCmd(ushort cmd, StreamTool stream) {
            bool ret = false;
            if (NetworkOK) {
                try {
                    stream.Position = 0;
                    ushort msgSize = (ushort)stream.BytesAvaliable;
                    if (mSwapBuffer.Length < msgSize) {
                        Array.Resize<byte>(ref mSwapBuffer, msgSize);
                    }
                    stream.In.Read(mSwapBuffer, 0, msgSize);
                    if (mSendBuffer.Length < msgSize + HEAD_SIZE) {
                        Array.Resize<byte>(ref mSendBuffer, msgSize + HEAD_SIZE);
                    }
                    WriteHead(cmd, msgSize);
                    Buffer.BlockCopy(mSwapBuffer, 0, mSendBuffer, HEAD_SIZE, msgSize);
                    DoSend(msgSize);
                    ret = true;
                } catch (Exception) {
                }
            }
            return ret;
        }

        /// <summary>
        /// Teardown runs only while Status is not DISCONNECT and sets that status first, so a
        /// repeated call does nothing.
        /// </summary>
        private void CloseSocket() {
            lock (this) {
                if (E_NetStatus.DISCONNECT != Status) {
                    Status = E_NetStatus.DISCONNECT;
                    if (mStreamCached != null) {
                        mStreamCached.Dispose();
                        mStreamCached = null;
                    }
                    if (mByteArray != null) {
                        mByteArray.Dispose();
                        mByteArray = null;
                    }
                    if (mTcpClient != null) {
                        mTcpClient.Close();
                        mTcpClient = null;
                    }
                    if (mNetStream != null) {
                        mNetStream.Dispose();
                        mNetStream = null;
                    }
                    if (mDecoder != null) {
                        mDecoder.Dispose();
                        mDecoder = null;
                    }
                    if (mFrameStream != null) {
                        mFrameStream.Dispose();
                        mNetStream = null;
                    }
                }
            }
        }

        /// <summary>
        /// The heartbeat is disposed before the socket so it stops using this connection. Unhooking
        /// Flush stops the per-frame send attempts.
        /// </summary>
        public void Close(bool auto = true) {
            if (mHeartBeatLogic != null) {
                mHeartBeatLogic.Dispose();
                mHeartBeatLogic = null;
            }
            CloseSocket();
            Status = E_NetStatus.DISCONNECT;
            GlobalLogic.gLateTimer.RemoveUpdateHandler(Flush);
        }

        /// <summary>
        /// Completes the asynchronous connect and arms the first read. A connect error is swallowed
        /// here, leaving the 10-second timeout to report the failure.
        /// </summary>
        private void OnConnectedServer(IAsyncResult ir) {
            try {
                mTcpClient.EndConnect(ir);
                StartFirstRecv();
            } catch (Exception) {
            }
        }

        //开始接收数据
        private void StartFirstRecv() {
            // Status is still DISCONNECT at this point, so TcpClientOK is checked rather than
            // NetworkOK.
            if (!TcpClientOK) return;
            lock (this) {
                mNetStream = mTcpClient.GetStream();
                if (mOnFirstReadEnd == null) {
                    mOnFirstReadEnd = new AsyncCallback(OnFirstReadEnd);
                }
                mNetStream.BeginRead(mRecvBuffer, 0, mRecvBuffer.Length, mOnFirstReadEnd, null);
            }
        }

        //开始接收数据的回调
        private void OnFirstReadEnd(IAsyncResult ir) {
            // The link is accepted only when the server sends data: the first bytes go to the
            // decoder, and a zero-byte read disposes with the disconnect event.
            try {
                if (mNetStream == null) {
                    return;
                }
                int recvSize = mNetStream.EndRead(ir);
                if (recvSize <= 0) {
                    // Should be disconnected.
                    Dispose(true, true);
                    return;
                } else {
                    mDecoder.Buffer.Push(mRecvBuffer, 0, recvSize);
                }

            } catch (Exception) {
                return;
            }
            // Dispatched before the status changes; OnConnectSuccess handles it by cancelling the
            // connect timeout and marking the helper successful.
            E_NetMsg.sPipe.DispatchCmd("CONNECTED_MATCH_INTERNAL", null);
            // Must precede StartRecv, which returns without reading unless NetworkOK, and
            // NetworkOK requires CONNECTED.
            Status = E_NetStatus.CONNECTED;
            VMConfig.NetworkMode = true;
            VMConfig.MatchNetwork = this;
            // The heartbeat starts only after the connection is confirmed; the two 1000u arguments
            // are passed as given.
            mHeartBeatLogic = new HeartBeatLogicMatch(this, BridgeMatch.Instance, 1000u, 1000u);
            StartRecv();
            E_NetMsg.sPipe.DispatchCmd("CONNECTED_MATCH", null);
        }

        private void StartRecv() {
            if (!NetworkOK) {
                return;
            }
            lock (this) {
                mNetStream = mTcpClient.GetStream();
                if (mOnReadEnd == null) {
                    mOnReadEnd = new AsyncCallback(OnReadEnd);
                }
                mNetStream.BeginRead(mRecvBuffer, 0, mRecvBuffer.Length, mOnReadEnd, null);
            }
        }
        
        /// <summary>
        /// Each completed read pushes its bytes to the decoder and re-arms through StartRecv. The
        /// chain stops when Status is not CONNECTED, the stream is gone or a read returns zero
        /// bytes, and an exception disposes with the disconnect event.
        /// </summary>
        private void OnReadEnd(IAsyncResult ir) {
            try {
                if (E_NetStatus.CONNECTED != Status) {
                    return;
                }
                if (mNetStream == null) {
                    return;
                }
                int recvSize = mNetStream.EndRead(ir);
                if (recvSize <= 0) {
                    // Should be disconnected.
                    return ;
                } else {
                    mDecoder.Buffer.Push(mRecvBuffer, 0, recvSize);
                    if (mFirstTimeToRecv) {
                        mFirstTimeToRecv = false;
                    }
                }
            } catch (Exception) {
                // 异常原因断开
                Dispose(true, true);
                return;
            }
            StartRecv();
        }

        /// <summary>
        /// The confrontation flag and helper setup run even when already connected; only the
        /// connect itself is skipped in that case. A new TcpClient is created on each attempt.
        /// </summary>
        public void LoginServer() {
            NetworkMatchStatus.SetInTheStateOfConfromtation(true);
            NetworkMatchHelper.SetUp();
            if (Status == E_NetStatus.CONNECTED) {
                return;
            }
            try {
                ServerInfo server = VMConfig.BattleServer;
                VMConfig.NetworkMode = true;
                string address = server.ServerIp;
                mTcpClient = new TcpClient();
                // Disables Nagle buffering so each flushed batch is sent without delay.
                mTcpClient.NoDelay = true;
                mTcpClient.BeginConnect(address, server.ServerPort, OnConnectedServer, null);
                E_NetMsg.sPipe.DispatchCmd("CONNECTING_MATCH", null);
                NetworkMatchHelper.Current.SetToConnectingStatus();
                // The internal success handler is registered at most once per instance, however
                // many attempts are made.
                RegistConnectSuccessEvent();
                if (mConnectTimeout != null) {
                    mConnectTimeout.Cancel();
                }
                // Any earlier timer is cancelled, so only the latest attempt's 10-second timeout
                // can fire.
                mConnectTimeout = GlobalLogic.gGlobalTimer.SetTimeout(OnConnectTimeout, 10.0f);
            } catch (Exception) {
                E_NetMsg.sPipe.DispatchCmd("CONNECT_FAILED_MATCH", null);
            }
        }

        /// <summary>
        /// Narrows the command to 16 bits, so 65537 would be sent as 1.
        /// </summary>
        public bool SendCmd(uint cmd, IExtensible msg) {
            return SendCmd((ushort)cmd, msg);
        }

        private void RegistConnectSuccessEvent() {
            if (false == IsRegistConnectSuccessEvent) {
                IsRegistConnectSuccessEvent = true;
                E_NetMsg.sPipe.Regist("CONNECTED_MATCH_INTERNAL", OnConnectSuccess);
            }
        }

        /// <summary>
        /// Runs when the first data arrives: it clears the pending timeout so a connected link is
        /// not then reported as failed.
        /// </summary>
        private void OnConnectSuccess(ref PipeMsg e) {
            if (mConnectTimeout != null) {
                mConnectTimeout.Cancel();
                mConnectTimeout = null;
            }
            NetworkMatchHelper.Current.SetToSuccessStatus();
        }

        /// <summary>
        /// No data arrived within 10 seconds. It disposes without the disconnect event, which also
        /// clears the confrontation flag, and reports CONNECT_FAILED_MATCH instead.
        /// </summary>
        private void OnConnectTimeout(TimeoutInfo ti) {
            Dispose(false, false);
            E_NetMsg.sPipe.DispatchCmd("CONNECT_FAILED_MATCH", null);
            NetworkMatchHelper.Current.SetToFailedStatus();
        }
    }
}
