/*
 * Splits a StreamTool's readable bytes into chunks of at most 262144 and passes each to the
 * VMSender.SendToKernal delegate under VMConfig.KernalLock, flagging the first and last chunk.
 * Nothing is sent when no delegate is set. The remaining methods install or clear the VMReceiver
 * callbacks.
 */
using System;
using System.Linq.Expressions;
using ProtoBuf;

namespace DRALEBEX
{
    public static class VMBridge
    {
        private const int MAX_RECEIVE_BUFFER_LENGTH = 262144;

        /// <summary>
        /// One static buffer serves every chunk; the lock in SendStreamToKernal stops concurrent
        /// sends through it from overwriting the buffer mid-send.
        /// </summary>
        private static byte[] mSendBuffer = new byte[MAX_RECEIVE_BUFFER_LENGTH];

        public static void SendStreamToKernal(StreamTool st)
        {
            lock(VMConfig.KernalLock)
            {
                if(VMSender.SendToKernal != null)
                {
                    //lp 表示是否是第一个数据
                    int step = 0;
                    st.Position = 0;

                    //lp 可读数据长度
                    int totalLength = st.BytesAvaliable;
 
                    // 600000 bytes go out as 262144 with start set, then 262144, then 75712 with
                    // finish set, while totalLength steps to 337856, 75712 and -186432. Exactly
                    // 262144 bytes is sent as one chunk with both flags set.
                    while(totalLength > 0)
                    {
                        //lp 防止超过可传的最大数据长度
                        int dataSize = totalLength >= MAX_RECEIVE_BUFFER_LENGTH ? MAX_RECEIVE_BUFFER_LENGTH : totalLength;
                        //lp 减去文一次要传的数据大小
                        totalLength -= MAX_RECEIVE_BUFFER_LENGTH;

                        st.In.Read(mSendBuffer, 0, dataSize);

                        bool start = (step == 0);

                        step ++;

                        //lp 是否是最后的数据
                        bool finish = totalLength <= 0;

                        VMSender.SendToKernal(mSendBuffer, dataSize, start, finish);
                    }
                }
            }

        }

        //这个函数实际上不会被调用
        private static void SendToKernal(byte[] buffer, int dataSize, bool start, bool finish)
        {
            if(VMSender.SendToKernal != null)
            {
                VMSender.SendToKernal(buffer, dataSize, start, finish);
            }

        }

        /// <summary>
        /// Nulls every receiver callback, including the two push hooks set below.
        /// </summary>
        public static void ResetCallback()
        {
            VMReceiver.OnCalculationFinshed = null;
            VMReceiver.OnFinishedCalculation = null;
            VMReceiver.OnFrameReady = null;
            VMReceiver.OnGameOver = null;
            VMReceiver.OnStartCalculation = null;

            VMReceiver.OnPushData = null;
            VMReceiver.OnPushAsyncEvent = null;
        }

        //lp 监听分包
        public static void SetPushData(Action<byte[], int, bool, bool> fn) 
        {
            VMReceiver.OnPushData = fn;
        }

        public static void SetPushEventKtoV(Action<byte[], int, bool, bool> fn)
        {
            VMReceiver.OnPushAsyncEvent = fn;
        }
    }
}
