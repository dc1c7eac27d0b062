/*
 * Passes data between a producer and a consumer through three streams, with a lock-guarded
 * hand-off. The producer fills KStream and calls PutNewStream, which swaps it into the middle slot
 * and flags news. The consumer calls GetNewStream, which swaps the middle stream into VStream only
 * when news is pending, then reads it through GetVStream.
 */
using System;

namespace DRALEBEX
{
    public class VMSwap : IDisposable
    {
        public VMSwap()
        {
        }

        private bool mDisposed = false;

        private bool HaveNews = false;
        // 表现层渲染用流
        private StreamTool VStream = new StreamTool(262144); 
        // 中间区流
        private StreamTool MiddleStream = new StreamTool(262144);
        // 内核层流
        private StreamTool KStream = new StreamTool(262144);

        public void Dispose()
        {
            if (mDisposed)
            {
                return;
            }

            mDisposed = true;
            KStream = KStream.TryDispose();
            MiddleStream = MiddleStream.TryDispose();
            VStream = VStream.TryDispose();
        }

        public StreamTool GetVStream()
        {
            return VStream;
        }

        public bool GetNewStream()
        {
            var res = false;
            lock (this)
            {
                if (HaveNews)
                {
                    // Swap
                    var temp = VStream;
                    VStream = MiddleStream;
                    MiddleStream = temp;
                    HaveNews = false;
                    res = true;
                }
            }
            return res;
        }

        // 如果KStream被引用了,那么想办法分配KStream到下一个交换
        public StreamTool GetKStream()
        {
            // The middle stream is taken as the new KStream only when KStream is null, under the
            // same lock as the other swaps.
            if (KStream == null)
            {
                // Swap
                lock (this)
                {
                    var temp = KStream;
                    KStream = MiddleStream;
                    MiddleStream = temp;
                }
            }
            return KStream;
        }

        public void PutNewStream()
        {
            lock (this)
            {
                // Swap
                var temp = KStream;
                KStream = MiddleStream;
                MiddleStream = temp;
                // The flag is set on every put, so several puts before one GetNewStream leave the
                // consumer only the latest filled stream.
                HaveNews = true;
            }
        }
    }
}
