/*
 * Measures round-trip delay to a list of UDP servers, using one socket and two background threads.
 * The send thread wakes every SLEEP_TIME milliseconds. It probes each server that is due with a
 * 27-byte datagram: a zero flag byte, a 10-byte UdpHead, and a 16-byte body holding the server
 * index, the send time and a sequence number. The receive thread decodes replies, turns the
 * returned send time into a delay and records it on the entry at that index. __lock guards mList
 * and its endpoints for both threads and for GetDelayInfo. SetUp must run before Init, and Init
 * starts the threads.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace DRALEBEX
{
    public class PingManager : INetHandler
    {
        private bool mDisposed = false;
        private Thread mThreadRecv;
        private Thread mThreadSend;
        private object __lock;
        private Socket mSocket;

        /// <summary>
        /// 发送时，记录相关信息
        /// </summary>
        private ServerStatusInfo.List mList;

        /// <summary>
        /// Endpoints stored in the same order as mList. InitEndPoints rebuilds them whenever the
        /// list is reset, so index i always means the same server in both.
        /// </summary>
        private IPEndPoint[] mSendEndPoint;

        public static PingManager Instance { get; private set; }

        public static void SetUp()
        {
            if (Instance == null)
            {
                CheckIPV6();
                Instance = new PingManager();
            }
        }

        public static bool IsIPV6 { get; private set; }

        // 发包间隔，单位毫秒
        private const int SLEEP_TIME = 5000;

        // 是否已经初始化了
        private bool mInited;
        private IPingListDataProvider mProvider;

        // 是否还在运行
        private bool mRunning;
        /// <summary>
        /// Send and receive buffers hold 64 bytes. The raw receive buffer has one extra byte for
        /// the flag that comes before each reply.
        /// </summary>
        private const int BUFFER_SIZE = 64;
        private const int HEAD_OFFSET = 10;

        private Msg mSendMsg = new Msg();
        private Msg mRecvMsg = new Msg();
        private RecvHead mRecvHead = new RecvHead();
        private StreamTool mStream = new StreamTool(BUFFER_SIZE);
        /// <summary>
        /// Only the first 27 bytes, the flag plus 26 bytes of header and body, are filled by
        /// AddFlag and sent.
        /// </summary>
        private byte[] mExtBuffer = new byte[1024];

        private EndPoint mEndPointRecv;
        private byte[] mSendCache = new byte[BUFFER_SIZE];
        private byte[] mRawRecvCache = new byte[BUFFER_SIZE + 1];
        private byte[] mRecvCache = new byte[BUFFER_SIZE];

        // 减少GC
        private System.Collections.Generic.List<ServerStatusInfo> mTmpList1 = new System.Collections.Generic.List<ServerStatusInfo>();

        // 减少GC
        private System.Collections.Generic.List<IPEndPoint> mTmpList2 = new System.Collections.Generic.List<IPEndPoint>();

        private PingManager()
        {
            // The manager itself serves as the lock that PingInfoCache also passes to
            // CopyDelayInfo through GetDelayInfo.
            __lock = this;
        }

        ~PingManager()
        {
            // The mDisposed check makes a finalizer run after an explicit Dispose do nothing.
            Dispose();
        }

        #region 检查IPV6工具类////////////////////////////////////////////////////////////////////////////////

        public static void CheckIPV6()
        {
            // Any exception from the DNS lookup is swallowed, and IsIPV6 keeps its earlier value.
            try
            {
                var hostName = Dns.GetHostName();
                var ipHost = Dns.GetHostEntry(hostName);
                for (int i = 0; i < ipHost.AddressList.Length; ++i)
                {
                    if (ipHost.AddressList[i].AddressFamily == AddressFamily.InterNetwork)
                    {
                        IsIPV6 = true;
                        break;
                    }
                }
                IsIPV6 = false;
            }
            catch (Exception)
            {
            }
        }
        #endregion

        #region 数据结构////////////////////////////////////////////////////////////////////////////////

        // 发送消息的包头
        private UdpHead mSendHead = new UdpHead();

        /// <summary>
        /// Probe body: a 4-byte index, an 8-byte DateTime in ToBinary form and a 4-byte sequence.
        /// That is BODY_SIZE, 16 bytes, written in BinaryWriter's little-endian layout.
        /// </summary>
        public class Msg
        {
            public int ServerIndex;
            public long SendTime;
            public int Sequence;
            public const int BODY_SIZE = 16;

            public void Decode(byte[] data)
            {
                // Offsets are into the reply after its flag byte is stripped: the index at 4, the
                // time at 8 and the sequence at 16. The buffer therefore needs at least 20 valid
                // bytes.
                ServerIndex = BitConverter.ToInt32(data, 4);
                SendTime = BitConverter.ToInt64(data, 8);
                Sequence = BitConverter.ToInt32(data, BODY_SIZE);
            }

            public void Encode(byte[] data, StreamTool st)
            {
                // The stream is cleared, the body written, and the stream rewound. The 16 bytes
                // are then copied into data right after the HEAD_OFFSET header slot, so header
                // bytes left in the stream are not copied again.
                st.Clear();
                BinaryWriter writer = st.Out;
                writer.Write(ServerIndex);
                writer.Write(SendTime);
                writer.Write(Sequence);

                st.Position = 0;
                st.In.Read(data, HEAD_OFFSET, BODY_SIZE);
            }

            public void Decode(StreamTool st)
            {
                System.IO.BinaryReader reader = st.In;
                ServerIndex = reader.ReadInt32();
                SendTime = reader.ReadInt64();
                Sequence = reader.ReadInt32();
            }

            public void Encode(StreamTool st)
            {
                System.IO.BinaryWriter writer = st.Out;
                writer.Write(ServerIndex);
                writer.Write(SendTime);
                writer.Write(Sequence);
            }
        }

        public class RecvHead
        {
            public const int OFFSET = 4;
            public Int16 cmd;
            public Int16 length;

            public void Decode(byte[] data)
            {
                // Both fields arrive in network byte order and are turned into host order.
                Int16 netValue = BitConverter.ToInt16(data, 0);
                cmd = IPAddress.NetworkToHostOrder(netValue);
                netValue = BitConverter.ToInt16(data, 2);
                length = IPAddress.NetworkToHostOrder(netValue);
            }
        }
        #endregion

        #region 最终逻辑////////////////////////////////////////////////////////////////////////////////

        public void Dispose()
        {
            if (!mDisposed)
            {
                mDisposed = true;
            }
            else
            {
                return;
            }

            // Instance is cleared first so SetUp can build a new manager. The threads are then
            // aborted, and only after that are the socket closed and mRunning cleared.
            Instance = null;

            if (mThreadRecv != null)
            {
                mThreadRecv.Abort();
                mThreadRecv = null;
            }

            if (mThreadSend != null)
            {
                mThreadSend.Abort();
                mThreadSend = null;
            }

            if (mSocket != null)
            {
                mSocket.Close();
                mSocket = null;
            }

            mRunning = false;

            if (this.mStream != null)
            {
                mStream.Dispose();
                mStream = null;
            }
        }

        /// <summary>
        /// Copies each server's results from mList into L by index while holding __lock. When
        /// handler is given, it works out DelayMS from that server's recent sample queue.
        /// </summary>
        public void GetDelayInfo(ServerStatusInfo.List L, Func<System.Collections.Generic.List<int>, int> handler = null)
        {
            L.CopyDelayInfo(mList, __lock, handler);
        }

        #region 生命周期函数

        // 初始化
        public void Init(IPingListDataProvider provider)
        {
            // Repeated calls return here, so the provider, socket and threads are set up at most
            // once per instance.
            if (this.mInited)
            {
                return;
            }

            this.mInited = true;

            // The provider has to be stored before ResetServerList, because that call reads the
            // list from it and builds the endpoints the send thread uses.
            mProvider = provider;

            // 新版本，只要指定ip和port就可以运行
            ResetServerList();

            // Binding to port 0 lets the system choose a local port. Replies arrive on that port
            // and are read by the receive thread.
            mSocket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
            if (IsIPV6)
            {
                mSocket.Bind(new IPEndPoint(IPAddress.IPv6Any, 0));
            }
            else
            {
                mSocket.Bind(new IPEndPoint(IPAddress.Any, 0));

            }

            mThreadSend = new Thread(OnRunSend);
            mThreadRecv = new Thread(OnRunRecv);
            mThreadSend.IsBackground = true;
            mThreadRecv.IsBackground = true;

            // mRunning is set before Start so that neither loop exits on its first check.
            mRunning = true;

            mSendHead.cmd = 102;
            mThreadSend.Start();
            mThreadRecv.Start();
        }

        public void ResetServerList()
        {
            // Swapping the list and the endpoints inside the lock stops either thread from seeing
            // one without the other.
            lock (__lock)
            {
                mList = mProvider.GetList();
                InitEndPoints();
            }
        }

        private void InitEndPoints()
        {
            this.mSendEndPoint = new IPEndPoint[mList.Count];
            for (int i = 0, imax = mList.Count; i < imax; ++i)
            {
                ServerStatusInfo server = mList[i];
                // IPAddress.Parse throws FormatException for text that is not a numeric address;
                // host names are not resolved here.
                IPAddress ip = IPAddress.Parse(server.IP);
                IPEndPoint end = new IPEndPoint(ip, server.Port);
                mSendEndPoint[i] = end;
            }
        }

        #endregion

        #region 线程循环////////////////////////////////////////////////////////////////////////////////

        private void OnRunRecv()
        {
            while (mRunning)
            {
                try
                {
                    // 申明这两个IPEndPoint

                    if (mEndPointRecv == null)
                    {
                        if (IsIPV6)
                        {
                            mEndPointRecv = new IPEndPoint(IPAddress.IPv6Any, 0);
                        }
                        else
                        {
                            mEndPointRecv = new IPEndPoint(IPAddress.Any, 0);
                        }
                    }

                    // 1 第一个字节是FLag，省略
                    EndPoint end = mEndPointRecv;

                    // Blocks until a datagram arrives. One is subtracted from the count to account
                    // for the leading flag byte.
                    int recvSize = mSocket.ReceiveFrom(mRawRecvCache, ref end);
                    recvSize--;

                    // Msg.Decode reads up to byte 19, so anything shorter than 20 bytes after the
                    // flag is dropped.
                    if (recvSize < 20)
                    {
                        continue;
                    }

                    // 去掉Flag
                    Buffer.BlockCopy(mRawRecvCache, 1, mRecvCache, 0, recvSize);

                    // 2 收包时记录数据

                    // 收包时间
                    DateTime recvTime = DateTime.Now;

                    // 解码
                    mRecvMsg.Decode(mRecvCache);

                    DateTime sendTime = DateTime.FromBinary(mRecvMsg.SendTime);
                    TimeSpan sp = recvTime - sendTime;
                    // Both times come from this machine's clock. A reply carrying a send time t
                    // that is received 80 ms after t gives a delay of 80.
                    int delayMS = ((int)sp.TotalMilliseconds);

                    int idx = mRecvMsg.ServerIndex;

                    if (__lock != null)
                    {
                        lock (__lock)
                        {
                            // continue inside the lock releases it and waits for the next
                            // datagram. An index beyond the current list, for example after a
                            // reset shrank it, is ignored.
                            if (idx >= mList.Count)
                            {
                                continue;
                            }

                            ServerStatusInfo info = mList[idx];
                            // Only a reply to the latest probe counts, and replies to earlier
                            // sequences are dropped. Clearing Sending tells SendLogic that this
                            // probe was answered.
                            if (info.SendSeq != mRecvMsg.Sequence)
                            {
                                continue;
                            }
                            info.RecvCount++;

                            info.Sequence = mRecvMsg.Sequence;
                            info.AddDelayMS(delayMS);
                            info.Sending = false;
                        }
                    }
                }
                catch (System.Threading.ThreadAbortException)
                {
                }
                catch (System.Exception)
                {
                    // An abort from Dispose lands in the catch above. Any other exception is
                    // skipped and receiving goes on.
                    continue;
                }
            }
        }

        private void OnRunSend()
        {
            while (mRunning)
            {
                try
                {
                    DateTime startTime = DateTime.Now;

                    SendLogic();

                    TimeSpan span = DateTime.Now - startTime;
                    // Example: a pass that takes 30 ms sleeps 4970 ms, keeping passes about 5 s
                    // apart. A pass that takes longer than 5 s starts the next one at once.
                    int test = (int)(SLEEP_TIME - span.TotalMilliseconds);
                    if (test > 0)
                    {
                        Thread.Sleep(test);
                    }
                }
                catch (System.Threading.ThreadAbortException)
                {
                }
                catch (System.Exception)
                {
                    // Same rule as the receive loop, waiting one period before the next pass.
                    Thread.Sleep(SLEEP_TIME);
                    continue;
                }
            }
        }

        // 发送逻辑
        private void SendLogic()
        {
            // The due check and the copies of the list and endpoints happen under the lock. The
            // sends below run on the copies outside it, so the receive thread is not held up by
            // socket calls.
            lock (__lock)
            {
                //对mSendList进行逻辑处理
                mTmpList1.Clear();
                mTmpList1.AddRangeNoAlloc(mList);
                for (int i = 0, imax = mList.Count; i < imax; ++i)
                {
                    // Example with Duration 3: at ElapsedSeconds 1, 1 + 1 < 3, so the entry is
                    // skipped. At 2 it is due, and the loop below raises it to 3, which sends on
                    // this same pass.
                    var x = mList[i];
                    // Entries not probed on this pass keep their state.
                    if (x.ElapsedSeconds + 1 < x.Duration)
                    {
                        continue;
                    }
                    if (x.Sending)
                    {
                        // Still Sending when due means the last probe got no reply. Its sequence
                        // counts as settled, and -1 is recorded as a timeout sample.
                        x.Sequence = x.SendSeq;
                        x.AddDelayMS(-1);
                    }
                    x.Sending = true;
                }

                mTmpList2.Clear();
                mTmpList2.AddRangeNoAlloc(mSendEndPoint);
            }

            for (int i = 0, imax = mTmpList1.Count; i < imax; ++i)
            {
                var info = mTmpList1[i];

                // ElapsedSeconds counts passes of this loop, one per SLEEP_TIME. Its starting
                // value of 10000 makes a new entry send on its first pass.
                info.ElapsedSeconds++;
                if (info.ElapsedSeconds >= info.Duration)
                {
                    info.ElapsedSeconds = 0;
                }
                else
                {
                    continue;
                }

                info.SendCount++;
                info.SendSeq++;

                long sendTime = DateTime.Now.ToBinary();
                // The reply's index is used directly to find the entry in mList, so i must match
                // the list order at send time.
                mSendMsg.ServerIndex = i;
                mSendMsg.SendTime = sendTime;
                mSendMsg.Sequence = info.SendSeq;

                mStream.Clear();
                // The header goes into the stream, the stream is rewound, and its 10 bytes are
                // copied to the start of mSendCache. Msg.Encode then places the body after them.
                mSendHead.length = 16;
                mSendHead.Encode(this.mStream);

                mStream.Position = 0;
                mStream.In.Read(mSendCache, 0, HEAD_OFFSET);

                mSendMsg.Encode(this.mSendCache, mStream);

                // 26 is 10 header bytes plus 16 body bytes. AddFlag puts the zero flag byte in
                // front, which gives the 27 bytes sent.
                AddFlag(26);
                // mTmpList2[i] is the endpoint built from the same index as mTmpList1[i].
                mSocket.SendTo(mExtBuffer, 0, 27, SocketFlags.None, this.mTmpList2[i]);
            }

            return;
        }


        // 补全数据
        void AddFlag(int size)
        {
            // The zero flag byte goes first, matching the one byte the receive loop drops from
            // each reply.
            this.mExtBuffer[0] = 0;
            for (int i = 0, imax = size; i < imax; ++i)
            {
                this.mExtBuffer[i + 1] = this.mSendCache[i];
            }
        }

        void PrintRawData()
        {
            string msg = string.Empty;
            for (int i = 0, imax = 26; i < imax; ++i)
            {
                var x = mSendCache[i];
                msg += " " + x.ToString("X");
            }
        }

        #endregion

        #endregion
    }
}
