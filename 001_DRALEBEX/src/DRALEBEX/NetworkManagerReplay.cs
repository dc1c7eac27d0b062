/*
 * Sends framed commands to a replay server over TCP and feeds what it receives into a replay
 * stream decoder. SendCmd serializes a protobuf message, or copies raw bytes from a StreamTool,
 * behind an 8-byte big-endian ReplayCmdHead in mSendBuffer. It then appends the whole frame to
 * mFrameStream instead of writing to the socket. Flush, registered on the late timer by the
 * constructor, drains that queue to the TCP stream while the connection is up. LoginServer
 * resolves the host and connects asynchronously; after that the receive loop keeps reissuing
 * BeginRead and pushes each chunk into the decoder, while pipe commands report connecting,
 * connected, failed and disconnected states.
 */
using System;
using ProtoBuf;
using ProtoBuf.Meta;
using System.IO;
using System.IO.Compression;
using System.Net.Sockets;
using System.Text;
using System.Net;
using System.Runtime.InteropServices;
using UnityEngine;

namespace DRALEBEX
{
    public class ReplayCmdHead
    {
        /// <summary>
        /// Shared instance that WriteHead fills and encodes for every outgoing frame instead of
        /// allocating a header per command, so its fields hold the last header sent.
        /// </summary>
        public static readonly ReplayCmdHead Current = new ReplayCmdHead();

        public short sid;
        public short cmd;
        public ushort frame_id;
        public short length;

        public ReplayCmdHead()
        {
        }

        /// <summary>
        /// Writes four big-endian 16-bit values in the order sid, cmd, frame_id, length: 8 bytes,
        /// matching HEAD_SIZE. frame_id is reinterpreted as a short so its bits pass through
        /// HostToNetworkOrder unchanged; e.g. frame 65535 becomes -1 and is written as 0xFF 0xFF.
        /// </summary>
        public ReplayCmdHead Encode(StreamTool st)
        {
            BinaryWriter bw = st.Out;
            bw.Write(IPAddress.HostToNetworkOrder(sid));
            bw.Write(IPAddress.HostToNetworkOrder(cmd));
            short ushortToShort = (short) frame_id;
            bw.Write(IPAddress.HostToNetworkOrder(ushortToShort));//true frame id
            bw.Write(IPAddress.HostToNetworkOrder(length));

            return this;
        }

        /// <summary>
        /// Reads the same layout back from the first 8 bytes of data, converting each field to host
        /// order; data shorter than 8 bytes makes BitConverter throw. frame_id is read as a short
        /// and cast back, so -1 becomes 65535 again.
        /// </summary>
        public ReplayCmdHead Decode(byte[] data)
        {
            sid = BitConverter.ToInt16(data, 0);
            sid = IPAddress.NetworkToHostOrder(sid);
            cmd = BitConverter.ToInt16(data, 2);
            cmd = IPAddress.NetworkToHostOrder(cmd);
            short shortType = BitConverter.ToInt16(data, 4);
            shortType = IPAddress.NetworkToHostOrder(shortType);
            frame_id = (ushort)shortType;
            length = BitConverter.ToInt16(data, 6);
            length = IPAddress.NetworkToHostOrder(length);
            return this;
        }

        /// <summary>
        /// Logs the given label followed by each header field on its own line through Unity's debug
        /// log.
        /// </summary>
        public void PrintLog(string str)
        {
            var sb = new StringBuilder(256);
            sb.AppendLine(str);
            sb.Append("sid:").Append(sid).AppendLine();
            sb.Append("cmd:").Append(cmd).AppendLine();
            sb.Append("frame_id:").Append(frame_id).AppendLine();
            sb.Append("length:").Append(length).AppendLine();
            UnityEngine.Debug.Log(sb.ToString());
        }
    }

    /// <summary>
    /// Singleton implementation of INetworkManager in which sending only queues bytes; nothing
    /// reaches the socket until Flush runs.
    /// </summary>
    public class NetworkManagerReplay : SimpleSingleton<NetworkManagerReplay>, INetworkManager
    {
        /// <summary>
        /// Size of an encoded ReplayCmdHead: four 16-bit fields.
        /// </summary>
        public const int HEAD_SIZE = 8;
        public static readonly client.serializer sSerializer = new client.serializer();
        /// <summary>
        /// Scratch stream that the protobuf SendCmd clears and serializes into before the bytes are
        /// copied in after the header.
        /// </summary>
        private MemoryStream mStreamCached = new MemoryStream();
        /// <summary>
        /// Holds one encoded header; WriteHead rewinds it before each encode so the old header is
        /// overwritten.
        /// </summary>
        private StreamTool mByteArray = new StreamTool(HEAD_SIZE);
        /// <summary>
        /// Assembled frame with the header at offset 0 and the payload from HEAD_SIZE; grown with
        /// Array.Resize when a frame does not fit.
        /// </summary>
        private byte[] mSendBuffer = new byte[1024 * 512];
        /// <summary>
        /// Staging copy of a raw payload read out of the caller's StreamTool before it is placed
        /// after the header.
        /// </summary>
        private byte[] mSwapBuffer = new byte[1024 * 512];
        private byte[] mRecvBuffer = new byte[1024 * 512];
        /// <summary>
        /// Staging copy used by Flush; when more bytes are queued than it holds, Flush writes them
        /// in chunks of its length.
        /// </summary>
        private byte[] mFrameBuffer = new byte[1024 * 512];
        /// <summary>
        /// Queue of complete frames waiting for the next Flush; DoSend appends to it.
        /// </summary>
        private StreamTool mFrameStream = new StreamTool(1024 * 512);

        private NetstreamDecoderReplay mDecoder;

        /// <summary>
        /// Starts disconnected, presizes the protobuf scratch stream to 512 KiB, creates the
        /// decoder and registers Flush with the late timer, so Flush is called every tick even
        /// before a connection exists and returns early while NetworkOK is false.
        /// </summary>
        public NetworkManagerReplay()
        {
            Status = E_NetStatus.DISCONNECT;
            mStreamCached.SetLength(0);
            mStreamCached.Capacity = 1024 * 512;
            mDecoder = new NetstreamDecoderReplay().SetUp();
            GlobalLogic.gLateTimer.AddUpdateHandler(Flush);
        }

        public void Dispose()
        {
            // Closing first also unregisters Flush; then the singleton's stored instance is
            // cleared.
            Close();
            SimpleSingleton<NetworkManagerReplay>.sInstance = null;
        }

        public E_NetStatus Status { get; private set; }
        private TcpClient mTcpClient;
        private bool mSetUp;
        private AsyncCallback mOnReadEnd;
        private NetworkStream mNetStream;

        //protobuf
        public bool SendCmd(ushort cmd, IExtensible msg)
        {
            // Any exception from serializing or copying returns false; true means the frame was
            // queued, not that it reached the socket.
            bool ret = false;
            if (!NetworkOK)
                return ret;
            try
            {
                mStreamCached.SetLength(0);
                mStreamCached.Position = 0;
                sSerializer.Serialize(mStreamCached, msg);
                mStreamCached.Position = 0;
                // Cast to ushort for WriteHead, which stores it in the header as a signed short.
                ushort length = (ushort)mStreamCached.Length;
                if (mSendBuffer.Length < length + HEAD_SIZE)
                    Array.Resize(ref mSendBuffer, length + HEAD_SIZE);

                // The header goes into mSendBuffer[0..8) and the payload is read in at offset 8
                // (HEAD_SIZE), giving one contiguous frame.
                WriteHead(cmd, length);
                mStreamCached.Read(mSendBuffer, 8, length);
                DoSend(length);
            }
            catch (Exception)
            {
                return ret;
            }
            ret = true;
            return ret;
        }

        /// <summary>
        /// Fills the shared header with the command, payload size and GameConfig.PVE_PLAYER_SID,
        /// with frame_id fixed at 0, encodes it into mByteArray and copies those 8 bytes to the
        /// start of mSendBuffer.
        /// </summary>
        private void WriteHead(ushort cmd, ushort msgSize)
        {
            ReplayCmdHead head = ReplayCmdHead.Current;
            head.cmd = (short)cmd;
            head.length = (short)msgSize;
            head.sid = (short)GameConfig.PVE_PLAYER_SID;
            head.frame_id = 0;
            mByteArray.Position = 0;
            head.Encode(mByteArray);
            mByteArray.Position = 0;
            mByteArray.In.Read(mSendBuffer, 0, HEAD_SIZE);
        }

        /// <summary>
        /// True only when Status is CONNECTED and the TcpClient exists and reports itself
        /// connected; every send, Flush and StartRecv checks this first.
        /// </summary>
        public bool NetworkOK
        {
            get
            {
                if (Status != E_NetStatus.CONNECTED)
                    return false;
                if (mTcpClient == null)
                    return false;
                if (!mTcpClient.Connected)
                    return false;
                return true;
            }
        }

        /// <summary>
        /// Appends header plus payload to the frame queue; e.g. a 20-byte payload queues 28 bytes.
        /// </summary>
        private void DoSend(ushort msgSize)
        {
            mFrameStream.Out.Write(mSendBuffer, 0, HEAD_SIZE + msgSize);
        }

        /// <summary>
        /// Called each tick by the late timer. Pending frames are rewound and written in a single
        /// write when they fit in mFrameBuffer, otherwise in chunks of mFrameBuffer.Length; e.g.
        /// 1.2 MiB pending goes out as 512 KiB, 512 KiB, then the remaining ~176 KiB. Exceptions
        /// are swallowed and it returns false in every case.
        /// </summary>
        bool Flush(float t)
        {
            int length = 0;
            if (!NetworkOK)
                return false;
            try
            {
                if (mFrameStream.Buffer.Length > 0)
                {
                    mFrameStream.Position = 0;
                    length = mFrameStream.BytesAvaliable;
                    if (mFrameBuffer.Length >= length)
                    {
                        mFrameStream.In.Read(mFrameBuffer, 0, length);
                        mFrameStream.Clear();
                        mTcpClient.GetStream().Write(mFrameBuffer, 0, length);
                    }
                    else
                    {
                        while (length > 0)
                        {
                            length = (length <= mFrameBuffer.Length ? length : mFrameBuffer.Length);
                            mFrameStream.In.Read(mFrameBuffer, 0, length);
                            mTcpClient.GetStream().Write(mFrameBuffer, 0, length);
                            // Recomputed from what remains, so the loop ends once the queue is
                            // drained.
                            length = mFrameStream.BytesAvaliable;
                        }
                        mFrameStream.Clear();
                    }
                }
            }
            catch (Exception)
            { }
            return false;
        }

        public void ManualFlush()
        {
            // Forces a flush outside the timer tick; Flush does not read its time argument.
            Flush(0);
        }

        /// <summary>
        /// Writes the bytes straight to the socket with no header and no queueing; mTcpClient must
        /// already exist.
        /// </summary>
        public void SendStream(int streamSize,byte[] data)
        {
            mTcpClient.GetStream().Write(data, 0, streamSize);
        }

        /// <summary>
        /// Same framing as the protobuf overload, but the payload is the stream's readable bytes
        /// from position 0, which leaves the stream read to its end; exceptions return false.
        /// </summary>
        public bool SendCmd(ushort cmd, StreamTool stream)
        {
            bool ret = false;
            if (!NetworkOK)
                return ret;
            try
            {
                stream.Position = 0;
                ushort length = (ushort)stream.BytesAvaliable;
                // The payload is staged in mSwapBuffer first because mSendBuffer's start is about
                // to be overwritten by WriteHead.
                if (mSwapBuffer.Length < length)
                    Array.Resize(ref mSwapBuffer, length);
                stream.In.Read(mSwapBuffer, 0, length);
                if (mSendBuffer.Length < length + HEAD_SIZE)
                    Array.Resize(ref mSendBuffer, length + HEAD_SIZE);
                WriteHead(cmd, length);
                Buffer.BlockCopy(mSwapBuffer, 0, mSendBuffer, HEAD_SIZE, length);
                DoSend(length);
                ret = true;
            }
            catch (Exception)
            {
            }
            return ret;
        }

        /// <summary>
        /// Only toggles the flag; ShutDown checks it before clearing the singleton instance.
        /// </summary>
        public void SetUp()
        {
            if (mSetUp)
                return;
            mSetUp = true;
        }

        public void ShutDown()
        {
            if (!mSetUp)
                return;
            mSetUp = false;
            SimpleSingleton<NetworkManagerReplay>.sInstance = null;
        }

        /// <summary>
        /// Returns at once when already disconnected; otherwise marks the state disconnected first,
        /// then disposes and nulls the scratch streams, socket, network stream and decoder.
        /// </summary>
        private void CloseSocket()
        {
            if (Status == E_NetStatus.DISCONNECT)
                return;
            Status = E_NetStatus.DISCONNECT;
            if (mStreamCached != null)
            {
                mStreamCached.Dispose();
                mStreamCached = null;
            }
            if (mByteArray != null)
            {
                mByteArray.Dispose();
                mByteArray = null;
            }
            if (mTcpClient != null)
            {
                mTcpClient.Close();
                mTcpClient = null;
            }
            if (mNetStream != null)
            {
                mNetStream.Dispose();
                mNetStream = null;
            }
            if (mDecoder != null)
            {
                mDecoder.Dispose();
                mDecoder = null;
            }
            if (mFrameStream != null)
            {
                mFrameStream.Dispose();
                mNetStream = null;
            }
        }

        public void Close()
        {
            // Status is set to DISCONNECT on both paths through CloseSocket; DISCONNECTED_REPLAY
            // is dispatched even when nothing was connected, and Flush is unregistered so this
            // instance stops flushing.
            CloseSocket();
            Status = E_NetStatus.DISCONNECT;
            E_NetMsg.sPipe.DispatchCmd("DISCONNECTED_REPLAY");
            GlobalLogic.gLateTimer.RemoveUpdateHandler(Flush);
        }

        /// <summary>
        /// Completion callback for BeginConnect, running on a thread-pool thread. EndConnect throws
        /// on failure, which dispatches CONNECT_FAILED_REPLAY; on success Status must become
        /// CONNECTED before StartRecv, because StartRecv returns early unless NetworkOK holds.
        /// </summary>
        private void OnConnectedServer(IAsyncResult ir)
        {
            try
            {
                mTcpClient.EndConnect(ir);
                Status = E_NetStatus.CONNECTED;
                StartRecv();
                E_NetMsg.sPipe.DispatchCmd("CONNECTED_REPLAY");
            }
            catch (Exception)
            {
                E_NetMsg.sPipe.DispatchCmd("CONNECT_FAILED_REPLAY");
            }
        }

        /// <summary>
        /// Issues one asynchronous read into mRecvBuffer; OnReadEnd calls back here, forming the
        /// receive loop. The callback delegate is cached so each read reuses it.
        /// </summary>
        private void StartRecv()
        {
            if (!NetworkOK)
                return;
            mNetStream = mTcpClient.GetStream();
            if (!mNetStream.CanRead)
            {
            }
            if (mOnReadEnd == null)
            {
                mOnReadEnd = OnReadEnd;
            }
            mNetStream.BeginRead(mRecvBuffer, 0, mRecvBuffer.Length, mOnReadEnd, null);
        }

        /// <summary>
        /// Completes a read. Zero bytes means the peer closed the connection, and that or any
        /// exception disposes the manager. Received bytes go straight into the decoder's buffer,
        /// leaving message framing to the decoder.
        /// </summary>
        private void OnReadEnd(IAsyncResult ir)
        {
            try
            {
                if (Status != E_NetStatus.CONNECTED)
                {
                    return;
                }
                if (mNetStream == null)
                {
                    return;
                }
                int msgSize = mNetStream.EndRead(ir);
                if (msgSize <= 0)
                {
                    Dispose();
                    return;
                }
                mDecoder.Buffer.Push(mRecvBuffer, 0, msgSize);
            }
            catch (Exception)
            {
                Dispose();
            }
            // Re-arms the read; after Dispose, Status is no longer CONNECTED, so NetworkOK stops
            // the loop here.
            StartRecv();
        }

        public void LoginServer()
        {
            // Does nothing when already connected. With no current server, the first configured
            // one is used and stored as the current server.
            if (Status == E_NetStatus.CONNECTED)
                return;
            try
            {
                AddressFamily af = AddressFamily.InterNetwork;
                ServerInfo server = SimpleSingleton<DataManager>.Instance.GlobalData.CurServer;
                if (server == null)
                {
                    server = GameConfig.ServerList[0];
                    SimpleSingleton<DataManager>.Instance.GlobalData.CurServer = server;
                }
                // The server's address without the zone port that the server list may name with it.
                string addr = server.ServerIp.Split(':')[0];
                // Connects to the first address the host resolves to; if resolution returns an
                // empty list, the host string itself is passed to BeginConnect.
                IPAddress[] addrs = Dns.GetHostAddresses(addr);
                if (addrs != null)
                {
                    if (addrs.Length > 0)
                    {
                        IPAddress ipa = addrs[0];
                        addr = ipa.ToString();
                        af = ipa.AddressFamily;
                    }
                }
                mTcpClient = new TcpClient();
                mTcpClient.NoDelay = true;
                // Uses a fixed port rather than one taken from the server entry; the outcome
                // arrives in OnConnectedServer.
                mTcpClient.BeginConnect(addr, 19004, OnConnectedServer, null);
                E_NetMsg.sPipe.DispatchCmd("CONNECTING_REPLAY");
            }
            catch (Exception)
            {
                E_NetMsg.sPipe.DispatchCmd("CONNECT_FAILED_REPLAY");
            }
        }

        //兼容旧接口
        public bool SendCmd(uint cmd, IExtensible msg)
        {
            // Narrows the command to 16 bits, keeping only the low bits; e.g. 0x10001 becomes 1.
            return SendCmd((ushort) cmd, msg);
        }
    }
}
