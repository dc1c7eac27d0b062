/*
 * Sends and receives battle commands over a KCP-based UdpSocket for the kernel frame loop. SetUp
 * creates the stream decoder and socket, sends both reliable and unreliable incoming data into the
 * decoder's buffer, and registers with the kernel frame timer. SendCmd puts a 10-byte UdpHead
 * stamped with the current frame in front of the payload and appends the frame to the reliable or
 * the unreliable queue. ManualFlush, called after each send and from OnUpdate, copies each
 * non-empty queue into a shared XByteArray and hands it to the socket, at most once per frame time
 * unless no-delay flushing is configured. Dispose closes both and unregisters from the timer.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Text;
using KcpProject.v2;
using ProtoBuf;
using UnityEngine;

namespace DRALEBEX
{
    public class NetworkManagerUDP:IUpdateItemKernal
    {
        /// <summary>
        /// Null until SetUp succeeds and again after Close; SetUp uses it as its already-set-up
        /// guard, and OnUpdate does nothing while it is null.
        /// </summary>
        private UdpSocket mImpl = null;
        private NetstreamDecoderUDP mDecoder = null;
        private bool mAddedUpdate = false;
/// <summary>
/// 帧头
/// </summary>
        public const int HEAD_SIZE = 10;
        private int mTotalMsgSize;
        /// <summary>
        /// Decode target used only by TestDecode.
        /// </summary>
        private UdpHead head = new UdpHead();
        private const int MAX_BUFF_SIZE = 512;
        /// <summary>
        /// Reused for every outgoing header, so after a send it holds the last command's fields.
        /// </summary>
        public readonly UdpHead SendUdpHead = new UdpHead();
        private StreamTool stTest = new StreamTool(1024);
        /// <summary>
        /// Holds one encoded header; WriteHead rewinds it each time so the previous header is
        /// overwritten.
        /// </summary>
        private StreamTool mByteArray = new StreamTool(HEAD_SIZE);
        /// <summary>
        /// Assembled frame with the header in the first HEAD_SIZE bytes and the payload after it;
        /// resized when a frame exceeds 512 bytes.
        /// </summary>
        private byte[] mSendBuffer = new byte[MAX_BUFF_SIZE];
        private byte[] mSwapBuffer = new byte[MAX_BUFF_SIZE * 128];
        /// <summary>
        /// Commands that always go on the reliable channel; any other command goes unreliable only
        /// when mURModel is true.
        /// </summary>
        private List<ushort> mReliableCmdList = new List<ushort>() { 0x65, 0x06, 0x07, 0x08 };
        /// <summary>
        /// Staging buffer shared by both flush paths, created on first use with 1024 bytes and its
        /// reference count raised once so the same buffer is reused.
        /// </summary>
        private XByteArray mSendBA;
        private StringBuilder mBuilder;
        public readonly client.serializer sSerializer = new client.serializer();


        //protobuf
        private MemoryStream mStreamCached = new MemoryStream();

        //two stream
        private StreamTool mSendStream = new StreamTool(MAX_BUFF_SIZE);
        /// <summary>
        /// Queue of frames sent with SendUnreliable; mSendStream holds the reliable frames.
        /// </summary>
        private StreamTool mSendStreamUR = new StreamTool(MAX_BUFF_SIZE);
        byte[] mSendSwapBuffer = new byte[MAX_BUFF_SIZE];
        /// <summary>
        /// Time of the last throttled flush; it starts at DateTime's default value, so the first
        /// throttled flush always passes.
        /// </summary>
        private DateTime mLastFlushTime = new DateTime();

        /// <summary>
        /// True when the battle server is configured without reliable UDP; only then can commands
        /// be routed to the unreliable queue.
        /// </summary>
        bool mURModel = !VMConfig.BattleServer.UseReliableUdp;


        public NetworkManagerUDP()
        {
        }

        /// <summary>
        /// Returns null before SetUp or after Close, since the bridge comes from the decoder.
        /// </summary>
        public BridgeUDP GetBridge()
        {
            if (mDecoder == null)
                return null;
            return mDecoder.GetBridge();
        }

        /// <summary>
        /// Returns at once when a socket already exists. Passes the game sid to KCPConfig.SetCov
        /// and connects to the battle server's address on its configured port plus one, with its
        /// KCP MTU and RTO. The instance is added to the frame timer only once; any failure closes
        /// the decoder and socket, leaving mImpl null so SetUp can run again.
        /// </summary>
        public void SetUp()
        {
            if (mImpl != null)
                return;
            
            try
            {
                mDecoder = new NetstreamDecoderUDP().SetUp();

                //通知战斗进入
                KernalCache.Instance.KernalNotifier.DispatchCmd("2");

                ServerInfo server = VMConfig.BattleServer;
                KCPConfig.SetCov(GameConfig.gameSID);
                mImpl = new UdpSocket(OnRecv);
                mImpl.SetUnReliableHandler(OnUnReliableRecv);
                mImpl.Connect(server.ServerIp, (ushort)(server.ServerPort + 1), server.KcpMtu,server.KcpRto);
                if (mAddedUpdate == false)
                {
                    mAddedUpdate = true;
                    KernalCache.Instance.FrameTimer.Add(this);
                }
            }
            catch (Exception)
            {
                Close();
            }
        }

        /// <summary>
        /// Reliable data arrives as an XByteArray, and its first DataSize bytes from the underlying
        /// buffer are pushed to the decoder.
        /// </summary>
        private void OnRecv(XByteArray buffer)
        {
            buffer.Position = 0;
            mDecoder.Buffer.Push(buffer.GetBuffer(), 0, buffer.DataSize);
        }

        /// <summary>
        /// Unreliable data arrives as an array and a count and goes into the same decoder buffer,
        /// so both channels feed one byte stream.
        /// </summary>
        private void OnUnReliableRecv(byte[] data, int size)
        {
            mDecoder.Buffer.Push(data, 0, size);
        }

        /// <summary>
        /// Debug helper that copies the buffer and repeatedly decodes and prints a UdpHead plus the
        /// body command after it. It stops at cmd 0x65, at the end of the data, or at a body type
        /// it does not handle.
        /// </summary>
        private void TestDecode(XByteArray buffer)
        {
            stTest.Clear();
            buffer.Position = 0;
            buffer.CopyTo(stTest);
            stTest.Position = 0;
            while (stTest.BytesAvaliable > 0)
            {
                head.Decode(stTest);
                head.PrintMsg();
                if (head.cmd == 0x65)
                    break;
                if (stTest.BytesAvaliable == 0)
                    break;
                // The body type is the high four bits of the first byte, e.g. 0x2A gives 2; the
                // position is stepped back so the command's own decoder reads that byte again.
                ushort type = (ushort)(stTest.In.ReadByte() >> 4);
                stTest.Position--;
                switch (type)
                {
                    case 0x1:
                        {
                            //(Protocol: MOVE)
                            CmdMove cmd = new CmdMove();
                            cmd.Decode(stTest.In);
                        }
                        break;
                    case 0x2:
                        {
                            //(Protocol: STOP)
                            CmdStop cmd = new CmdStop();
                            cmd.Decode(stTest.In);
                        }
                        break;
                    case 0x5:
                        {
                            CmdSkillCtrl cmd = new CmdSkillCtrl();
                            cmd.Decode(stTest.In);
                        }
                        break;
                    case 0xB:
                        {
                            CmdRotate cmd = new CmdRotate();
                            cmd.Decode(stTest.In);
                        }
                        break;
                    default:
                        return;
                }
            }
        }

        bool IUpdateItemKernal.OnUpdate(double t)
        {
            if (mImpl != null)
            {
                // This ticks the UDP socket every frame and flushes any commands still queued.
                mImpl.Update();
                // ManualFlush may still return without sending because of throttling, leaving the
                // queues for a later frame.
                if (mSendStream.Buffer.Length > 0 || mSendStreamUR.Buffer.Length > 0)
                    ManualFlush();
            }
            else
            {
            }

            return false;
        }

        /// <summary>
        /// Fills the shared header with command, payload length, game sid and the current frame
        /// truncated to 16 bits, e.g. frame 70000 is stamped 4464. It then encodes the header and
        /// copies its 10 bytes to the start of mSendBuffer.
        /// </summary>
        private void WriteHead(ushort cmd, ushort msgSize, byte[] buffer, int size)
        {
            UdpHead head = SendUdpHead;
            head.cmd = cmd;
            head.length = msgSize;
            head.sid = GameConfig.gameSID;
            var _tFrameid = FrameInfo.CurFrame;
            head.frame_id =(ushort) _tFrameid;
            mByteArray.Position = 0;
            head.Encode(mByteArray);
            mByteArray.Position = 0;
            mByteArray.In.Read(mSendBuffer, 0, HEAD_SIZE);
        }

        private static readonly byte[] SeqList = new byte[] { 3, 11, 7, 5, 2 };

        /// <summary>
        /// Adds up the first size bytes into a 16-bit sum that wraps on overflow. For each byte
        /// whose value is not a multiple of the SeqList entry chosen by its index modulo the list
        /// length, that entry is added too; e.g. index 7 of a five-entry list uses SeqList[2]. A
        /// null buffer gives 0.
        /// </summary>
        private void CalculateChecksum(UdpHead head, byte[] buffer, int size)
        {
            if (buffer == null)
            {
                head.check_sum = 0;
                return;
            }
            ushort checksum = 0;
            int i = 0;
            int len = size;
            int seqLen = SeqList.Length;
            for (; i < len; ++i)
            {
                int x = i % seqLen;
                byte a = buffer[i];
                byte b = SeqList[x];
                checksum += a;
                if (a % b != 0)
                {
                    checksum += b;
                }
            }
            head.check_sum = checksum;
        }


        /// <summary>
        /// Sends nothing unless the kernel reports the network OK. Frames the stream's readable
        /// bytes from position 0 behind the header, queues them on the chosen channel and flushes
        /// at once; true means queued, since the flush may be throttled, and any exception gives
        /// false.
        /// </summary>
        public bool SendCmd(ushort cmd, StreamTool stream)
        {
            bool ret = false;
            if (!KernalCache.Instance.NetworkOK)
                return ret;
            try
            {
                stream.Position = 0;
                ushort length = (ushort)stream.BytesAvaliable;
                if (mSwapBuffer.Length < length)
                    Array.Resize(ref mSwapBuffer, length);
                stream.In.Read(mSwapBuffer, 0, length);
                if (mSendBuffer.Length < length + HEAD_SIZE)
                    Array.Resize(ref mSendBuffer, length + HEAD_SIZE);

                WriteHead(cmd, length, mSwapBuffer, length);
                Buffer.BlockCopy(mSwapBuffer, 0, mSendBuffer, HEAD_SIZE, length);

                bool isReliable= mReliableCmdList.Contains(cmd);

                bool unreliable=!isReliable;

                // With reliable UDP configured, every command stays on the reliable queue.
                if (mURModel == false)
                {
                    unreliable = false;
                }
                
                AddToCache(length, unreliable);
                ManualFlush();
                ret = true;
            }
            catch (Exception)
            {
            }
            return ret;
        }

        /// <summary>
        /// Empties only the reliable queue; the unreliable one is left as it is.
        /// </summary>
        private void ClearCmdCache()
        {
            mTotalMsgSize = 0;
            mSendStream.Clear();
        }

        /// <summary>
        /// Copies the frame currently in mSendBuffer, so it must follow WriteHead and the payload
        /// copy.
        /// </summary>
        private void AddToCache(ushort msgSize,bool unreliable)
        {
            if (unreliable)
            {
                mSendStreamUR.Out.Write(mSendBuffer, 0, HEAD_SIZE + msgSize);
            }
            else
            {
                mSendStream.Out.Write(mSendBuffer, 0, HEAD_SIZE + msgSize);
            }
        }

        public void ManualFlush()
        {
            // Without no-delay flushing, at most one send per GameConfig.FrameTime seconds; e.g.
            // with a frame time of 0.05, a call 0.03 s after the last flush returns without
            // sending and leaves both queues intact.
            if (!VMConfig.UdpSendFlushNoDelay)
            {
                DateTime flushTime = DateTime.Now;
                if ((flushTime - mLastFlushTime).TotalSeconds >= GameConfig.FrameTime)
                {
                    mLastFlushTime = flushTime;
                }
                else
                {
                    return;
                }
            }


            int length = (int)mSendStream.Buffer.Length;
            if (length > 0)
            {
                try
                {
                    if (mSendBA == null)
                    {
                        mSendBA = new XByteArray(1024);
                        mSendBA.Ref.RefCount++;
                    }
                    if (mImpl != null)
                    {
                        mSendBA.Clear();
                        mSendStream.Position = 0;
                        mSendBA.CopyFrom(mSendStream);
                        mSendBA.Position = 0;
                        mImpl.Send(mSendBA);
                        // Cleared only when the socket exists and Send did not throw; otherwise
                        // the queued frames stay for a later flush.
                        mSendStream.Clear();
                    }
                    if (KFrameDriver.Current != null)
                    {
                        // Flags the frame driver that an operation occurred, even when there was
                        // no socket to send on.
                        KFrameDriver.Current.OperationOccurred = true;
                    }
                }
                catch (Exception)
                { }
            }
            else
            {
                if (mSendStream != null)
                {
                    mSendStream.Clear();
                }
            }
            FlushURCache();
        }

        /// <summary>
        /// Follows the same path as the reliable flush but sends with SendUnreliable, then calls
        /// Update on the socket without waiting for the next OnUpdate.
        /// </summary>
        private void FlushURCache()
        {
            int length = (int)mSendStreamUR.Buffer.Length;
            if (length > 0)
            {
                try
                {
                    if (mSendBA == null)
                    {
                        mSendBA = new XByteArray(1024);
                        mSendBA.Ref.RefCount++;
                    }
                    if (mImpl != null)
                    {
                        mSendBA.Clear();
                        mSendStreamUR.Position = 0;
                        mSendBA.CopyFrom(mSendStreamUR);
                        mSendBA.Position = 0;
                        mImpl.SendUnreliable(mSendBA);
                        mSendStreamUR.Clear();
                    }
                    if (KFrameDriver.Current != null)
                    {
                        KFrameDriver.Current.OperationOccurred = true;
                    }
                }
                catch (Exception)
                { }
            }
            else
            {
                if (mSendStreamUR != null)
                {
                    mSendStreamUR.Clear();
                }
            }
            if (mImpl != null)
            {
                mImpl.Update();
            }
        }


        /// <summary>
        /// Queues a header-only frame with command 0 and length 0, skipped when the queue it checks
        /// already holds bytes.
        /// </summary>
        private void SendLockFrameCmd()
        {
            long length = 0;
            if (mURModel)
            {
                length = mSendStream.Buffer.Length;
            }
            else
            {
                length = mSendStreamUR.Buffer.Length;
            }
            if (length > 0)
                return;
            WriteHead(0, 0, null, 0);
            Buffer.BlockCopy(mSwapBuffer, 0, mSendBuffer, HEAD_SIZE, 0);
            AddToCache(0,mURModel);
        }

        /// <summary>
        /// Formats the first size bytes as space-separated lowercase hex into mBuilder, e.g. 10 and
        /// 255 give " a ff"; the text stays in the builder.
        /// </summary>
        private void PrintBinary(byte[] data, int size)
        {
            if (mBuilder == null)
            {
                mBuilder = new StringBuilder(MAX_BUFF_SIZE);
            }
            mBuilder.Length = 0;
            for (int i = 0; i < size; ++i)
            {
                mBuilder.Append(' ').Append(data[i].ToString("x"));
            }

        }

        public void StopSendingEmptyFrameToServerBeforeReady()
        {
           
        }

        /// <summary>
        /// Disposes and nulls the decoder and socket, which makes OnUpdate idle and lets SetUp run
        /// again; the frame-timer registration is kept.
        /// </summary>
        private void Close()
        {
            if (mDecoder != null)
            {
                mDecoder.Dispose();
                mDecoder = null;
            }
            if (mImpl != null)
            {
                mImpl.Dispose();
                mImpl = null;
            }
        }

        /// <summary>
        /// Runs once per instance. Removes the frame-timer registration only when it was added and
        /// the kernel cache and its timer still exist, and sends the exit notice only if the
        /// notifier is present.
        /// </summary>
        public void Dispose()
        {
            if (mDisposed)
                return;
            mDisposed = true;
            Close();
            if (mAddedUpdate && KernalCache.Instance != null && KernalCache.Instance.FrameTimer != null)
            {
                mAddedUpdate = false;
                KernalCache.Instance.FrameTimer.Remove(this);
            } 

            if (KernalCache.Instance == null || KernalCache.Instance.KernalNotifier == null)
                return;
            //通知战斗退出
            KernalCache.Instance.KernalNotifier.DispatchCmd("1");
        }
        /// <summary>
        /// Set by the first Dispose and never reset, so later Dispose calls return at once.
        /// </summary>
        private bool mDisposed;
    }
}
