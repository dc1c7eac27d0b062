/*
 * Decodes replay messages from a QueueBuffer. A 10-byte head gives the body size and command, and
 * once the whole body is buffered it is copied into a reusable stream and dispatched to
 * BridgeReplay by command. SetUp creates the buffer and stream and registers InvokeUpdate with
 * GameLogic, and Dispose unregisters it. The size and command fields carry a partly received
 * message from one tick to the next.
 */
using System;
using UnityEngine;

namespace DRALEBEX
{
    public class NetstreamDecoderReplay : IDisposable
    {
        public QueueBuffer Buffer { get { return mBuffer; } }


        const int HEAD_SIZE = 10;

        BridgeReplay mBridge;
        QueueBuffer mBuffer;
        StreamTool mCachedStream;

        bool mDisposed = false;
        //解包的信息
        ushort mCurMsgSize;
        ushort mCurCmd;
        MatchCmdHead mRecvHead = new MatchCmdHead();

        public void Dispose()
        {
            // mDisposed makes repeat calls do nothing; the net handler is removed only after the
            // buffer and stream are released.
            if (!mDisposed)
            {
                mDisposed = true;
                if (mBuffer != null)
                {
                    mBuffer.Dispose();
                    mBuffer = null;
                }
                mBridge = null;
                if (mCachedStream != null)
                {
                    mCachedStream.Dispose();
                    mCachedStream = null;
                }

                GameLogic.Instance.RemoveNetHandler(InvokeUpdate);
            }
        }


        public NetstreamDecoderReplay SetUp()
        {
            // Update does nothing while mBridge is null, which is the state before SetUp and after
            // Dispose.
            mBridge = BridgeReplay.Instance;
            mBuffer = new QueueBuffer();
            mCachedStream = new StreamTool(8192);
            GameLogic.Instance.AddNetHandler(InvokeUpdate);
            return this;
        }

        public bool InvokeUpdate(float t)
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
                    // Example: a head gives size 40 and command 7, but IsLonger(40) is still
                    // false, so ProcessBody returns false and the fields keep 40 and 7; the next
                    // tick goes straight to the body without reading a head.
                    if (mCurMsgSize == 0 && mCurCmd == 0)
                    {
                        if (mBuffer != null && mBuffer.IsLonger(HEAD_SIZE))
                        {
                            mBuffer.ReadHeadMatch(mRecvHead, out mCurMsgSize, out mCurCmd);
                            if (!ProcessBody())
                                break;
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

        bool ProcessBody()
        {
            const uint invalidate = 0;
            // A zero command means no head is pending, so there is no body to read.
            if (mCurCmd == invalidate || mCurCmd == 0)
                return false;


            if (mBuffer.IsLonger(mCurMsgSize))
            {
                try
                {
                    mCachedStream.Clear();
                    mBuffer.WriteToStreamTool(mCachedStream, mCurMsgSize);
                    mBridge.Invoke(mCurCmd, mCachedStream);

                    mCurMsgSize = 0;
                    mCurCmd = 0;
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    mCurMsgSize = 0;
                    mCurCmd = 0;
                }

                return true;
            }
            else
                return false;
        }
    }
}
