/*
 * Decodes UDP packets that are buffered in a QueueBuffer. A 5-byte head is read into RecvHead, and
 * its TotalSize is the body length. Command 102 is copied out and passed to BridgeUDP. Every other
 * command is treated as a pack of frames: it is copied into mFramePackStream, scanned by
 * CheckBuffOK to raise the recorded server frame, and pushed to KFrameDriver.Current. SetUp
 * creates the bridge and buffer and makes this instance the static Current, and Dispose sets
 * Current to null. Update runs through OnUpdate and reads nothing while KFrameDriver.Current is
 * null.
 */
using System;
using UnityEngine;
using System.Text;

namespace DRALEBEX
{
    public class NetstreamDecoderUDP : IDisposable, IUpdateItemKernal
    {
        /// <summary>
        /// Holds the instance from the latest SetUp; Dispose on any instance sets it back to null.
        /// </summary>
        public static NetstreamDecoderUDP Current;

        public static void SetCurrent(NetstreamDecoderUDP ins)
        {
            Current = ins;
        }

        const int HEAD_SIZE = 5;
        public QueueBuffer Buffer { get { return mBuffer; } }

        BridgeUDP mBridge;
        QueueBuffer mBuffer;

        bool mDisposed = false;
        StreamTool mFramePackStream = new StreamTool(0x50 * 0x400);
        //解包的信息
        bool mFirstTimeReceived = true;
        byte[] mRawDataBuf = null;
        byte[] mTmp = null;
        int mCurMsgSize = 0;
        int mCurCmd = 0;

        /// <summary>
        /// RecvHead is a field, so its Cmd, FramesCount and TotalSize still describe the pending
        /// body when ProcessBody runs on a later tick.
        /// </summary>
        public readonly UdpMsgHead RecvHead = new UdpMsgHead();
        OrderGenerator mOrderGen = new OrderGenerator();

        public void Dispose()
        {
            if (!mDisposed)
            {
                mDisposed = true;
                if (mBuffer != null)
                {
                    mBuffer.Dispose();
                    mBuffer = null;
                }
                mBridge = null;
                if (mFramePackStream != null)
                {
                    mFramePackStream.Dispose();
                    mFramePackStream = null;
                }

                SetCurrent(null);
            }
        }

        public NetstreamDecoderUDP SetUp()
        {
            mBridge = new BridgeUDP();
            mBuffer = new QueueBuffer();
            SetCurrent(this);
            return this;
        }

        public BridgeUDP GetBridge()
        {
            return mBridge;
        }

        public bool OnUpdate(double t)
        {
            Update();
            return false;
        }

        public void Update()
        {
            if (mBridge != null)
            {
                while (true) //只有服务器方面知道,每次发送包的数量是否是合适多的, B n, F O
                {
                    // With no frame driver nothing is read, and bytes stay buffered until
                    // KFrameDriver.Current is set.
                    if (KFrameDriver.Current == null)
                        break;

                    if (mCurMsgSize == 0)
                    {
                        if (mBuffer.IsLonger(HEAD_SIZE))
                        {
                            if (mBuffer.ReadPackHeadUDP(RecvHead))
                            {
                                // Only the size is tracked here; while it is nonzero, later ticks
                                // skip the head and retry ProcessBody with the head already read.
                                mCurMsgSize = RecvHead.TotalSize;
                                if (!ProcessBody())
                                    break;
                            }
                        }
                        else
                            break;
                    }
                    else
                    {
                        if (!ProcessBody())
                            break;
                    }
                }
            }
        }

        //游戏中的消息
        void ProcessOtherMsg()
        {
            int payloadSize = RecvHead.TotalSize;
            mFramePackStream.Clear();
            mBuffer.WriteToStreamTool(mFramePackStream, payloadSize);
            // The position is reset to 0 after the copy so the bridge reads the body from its
            // start.
            mFramePackStream.Position = 0;
            mBridge.Invoke(RecvHead.Cmd, mFramePackStream);
            mCurMsgSize = 0;
        }

        void CheckRawData(int size)
        {
            var sb = new StringBuilder();
            mBuffer.GetRawInfo(size, sb);
        }

        void PrintOtherMsgRawData()
        {
            int pos = mFramePackStream.Position;
            int len = mFramePackStream.BytesAvaliable;
            if (mRawDataBuf == null)
            {
                mRawDataBuf = new byte[len];
            }
            else
            {
                if (mRawDataBuf.Length < len)
                {
                    Array.Resize(ref mRawDataBuf, len);
                }
                mFramePackStream.In.Read(mRawDataBuf, 0, len);
                string s = XByteArray.PrintRawData(mRawDataBuf, len);
            }
            mFramePackStream.Position = pos;
        }
        //return : 是否是容许的消息
        bool ProcessBody()
        {
            // While the body is incomplete, mCurMsgSize is kept so the next Update waits for the
            // same body.
            if (!mBuffer.IsLonger(mCurMsgSize))
            {
                return false;
            }
            try
            {
                // Command 102 goes to the bridge, and every other command is handled as a frame
                // pack.
                if (RecvHead.Cmd == 102)
                {
                    ProcessOtherMsg();
                    return true;
                }

                //resolve and check
                int nFrames = RecvHead.FramesCount;
                int totalSaze = RecvHead.TotalSize;
                mFramePackStream.Clear();
                mBuffer.WriteToStreamTool(mFramePackStream, totalSaze);
                // CheckBuffOK raises the recorded server frame as a side effect, and the pack is
                // pushed to the frame driver whichever value it returns.
                if (CheckBuffOK(nFrames))
                {
                    mFramePackStream.Position = 0;
                    KFrameDriver.Current.PushCmd(nFrames, mFramePackStream, true);
                    if(mFirstTimeReceived)
                    {
                        mFirstTimeReceived = false;
                    }
                }
                else
                {
                    if (mFirstTimeReceived)
                    {
                        mFirstTimeReceived = false;
                    }

					mFramePackStream.Position = 0;
					KFrameDriver.Current.PushCmd(nFrames, mFramePackStream, true);
                }
                mCurMsgSize = 0;
            }
            catch (Exception e)
            {
                mCurMsgSize = 0;
                Debug.LogException(e);
            }

            return true;
        }


        /// <summary>
        /// Reused for every frame head read in CheckBuffOK, so they only ever hold the last head
        /// decoded.
        /// </summary>
        byte[] mHeadCached = new byte[4];
        UdpServerPackHead mFrameHead = new UdpServerPackHead();

        /// <summary>
        /// Highest frame id seen so far, copied from FrameInfo at the start of each check and
        /// raised by frame heads.
        /// </summary>
        public static int serverFrame { get; private set; }

        void PrintDebug()
        {
            mFramePackStream.Position = 0;
            int len = mFramePackStream.BytesAvaliable;
            if (mTmp == null)
                mTmp = new byte[len];
            if (mTmp.Length < len)
            {
                Array.Resize(ref mTmp, len);
            }
            mFramePackStream.In.Read(mTmp, 0, len);
            mFramePackStream.Position = 0;
        }

        /// <summary>
        /// Each frame in the pack is a 4-byte head followed by fHead.length bytes, so head i sits
        /// at i*4 plus the lengths of the earlier frames; with lengths 6 and 10 the heads sit at 0,
        /// 10 and 24.
        /// </summary>
        bool CheckBuffOK(int nFrames)
        {
            bool allOK = false;
            serverFrame = FrameInfo.ServerFrame;
            int readed = 0;
            for (int i = 0; i < nFrames; ++i)
            {
                mFramePackStream.Position = i * 4 + readed;//read pos
                mFramePackStream.In.Read(mHeadCached, 0, 4);
                UdpServerPackHead fHead = mFrameHead;
                fHead.Decode(mHeadCached);
                readed += fHead.length;

                // serverFrame only rises, and each higher frame_id is written back through
                // FrameInfo.SetServerFrame.
                if (fHead.frame_id > serverFrame)
                {
                    serverFrame = fHead.frame_id;
                    FrameInfo.SetServerFrame(serverFrame);
                }
            }

            int lastFrame = KFrameDriver.Current.mFrameBuffer.LastFrame;
            // The pack passes when the server frame is at most nFrames past the driver's last
            // buffered frame: with last frame 100 and 3 frames, 103 passes and 104 fails.
            allOK = (serverFrame - lastFrame <= nFrames);

            //recover pos before exit
            mFramePackStream.Position = 0;

            return allOK;
        }
    }
}
