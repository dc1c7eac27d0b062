/*
 * Carries events between two threads as a pair of pipes, each pointing at the other through
 * SetDual. A sender writes each command into a pooled stream with AddCmd, as an int type header
 * followed by the encoded data, and buffers it locally. DispatchAllCmd then moves every buffered
 * stream into the dual's bounded queue while holding a lock on the dual. The receiving side calls
 * Receive, which drains its queue under the same lock and runs the handlers registered for each
 * type outside it. It then returns the streams to its pool, and the two pipes swap streams so both
 * pools stay supplied.
 */
using System;
using System.IO;
using System.Collections.Generic;


namespace DRALEBEX
{
    /// <summary>
    /// 异步事件注册表
    /// </summary>
    public class AsyncEventType
    {
        public const int EventData = 1;
    }

    /// <summary>
    /// 需要写一对管道交换数据（线程安全的另外一半，事件分发）
    /// </summary>
    public class AsyncEventPipe : IDisposable
    {
        /// <summary>
        /// Handlers receive the event type and a reader placed just after the type header; every
        /// handler for a type starts reading at the same payload offset.
        /// </summary>
        public delegate void Handler(int type, BinaryReader In);
        // The reconnect logic's commands on the kernel's pipe: the match link back (the kernel catches up, the waiting
        // panel showing), the catch-up done (it closes) and the kernel's crash (back to the main scene).
        public const int SHOW_WAITINGPANEL = (int)EventPipeMask_KernalToUI.SERVER_CONNECTED;
        public const int CLOSE_WAITINGPANEL = (int)EventPipeMask_KernalToUI.ON_FAST_LOGIC_COMPLETE;
        public const int HAVE_ERROR_GOTO_MAIN_SCENE = ViewCmd.CrushAndFinish;
        
        /// <summary>
        /// True while Receive runs handlers; a Dispose called then only sets mCanDispose, and
        /// Receive performs the disposal once dispatch ends.
        /// </summary>
        protected bool mInLoop = false;
        protected bool mCanDispose = false;

        bool mDisposed = false;

        AsyncEventPipe mDual = null;

        protected XPool<StreamTool> mStreamPool;
        protected XLimitQueue<StreamTool> mQueue;        // 线程安全，限长队列
        Dictionary<int, XFragmentList<Handler>> mMap;
        protected List<StreamTool> mTempList;
        protected XPool<StreamTool> CacheStreamPool;            // 缓存的StreamToll, 避免频繁生成
        protected List<StreamTool> CmdCache;                    // 缓存的指令数据


        public AsyncEventPipe(int QueueLimit)
        {
            // With a limit of 0 only the sending side (CacheStreamPool, CmdCache) is built, so
            // such a pipe can send to its dual but cannot receive or be the target of
            // DispatchAllCmd.
            if (QueueLimit != 0)
            {
                mStreamPool = new XPool<StreamTool>();
                mQueue = new XLimitQueue<StreamTool>(QueueLimit);
                mQueue.OnExtruded = OnExtruded;      //当超出限长的时候，源有队列头部取出的元素会被Exceed掉。
                mMap = new Dictionary<int, XFragmentList<Handler>>();
                mTempList = new List<StreamTool>();
            }

            CacheStreamPool = new XPool<StreamTool>();
            CmdCache = new List<StreamTool>();
        }

        ~AsyncEventPipe()
        {
            Dispose();
        }

        public void Dispose()
        {
            if (mInLoop)
            {
                mCanDispose = true;
                return;
            }

            if (mDisposed)
                return;

            lock (this)
            {
                mDisposed = true;
                mDual = null;

                mStreamPool = mStreamPool.TryDispose();
                mQueue = mQueue.TryDispose();
                mMap = mMap.TryDispose();
                if (mTempList != null)
                {
                    for (int i = 0, j = mTempList.Count; i < j; i++)
                    {
                        mTempList[i].TryDispose();
                    }
                    mTempList = mTempList.TryDispose();
                }
            }
        }

        public void SetDual(AsyncEventPipe dual)
        {
            mDual = dual;
        }

        /// <summary>
        /// Takes a stream pushed out of a full queue, clears it and pools it, so the dropped event
        /// is lost but its stream is reused.
        /// </summary>
        protected void OnExtruded(StreamTool st)
        {
            st.Clear();
            mStreamPool.Put(st);
        }

        /// <summary>
        /// Creates an empty list on first lookup, so Regist, Remove and Receive never meet a
        /// missing type; a type with no handlers just dispatches to nobody.
        /// </summary>
        protected XFragmentList<Handler> GetHandlerList(int type)
        {
            if (!mMap.ContainsKey(type))
            {
                mMap.Add(type, new XFragmentList<Handler>());
            }
            return mMap[type];
        }

        public void Regist(int type, Handler fn)
        {
            GetHandlerList(type).Add(fn);
        }

        public void Remove(int type, Handler fn)
        {
            GetHandlerList(type).Remove(fn);
        }

        public int Receive()
        {
            if (mTempList == null)
            {
                mTempList = new List<StreamTool>();
            }
            mTempList.Clear();

            // Only the draining is locked, so handlers run without holding the lock that
            // DispatchAllCmd on the other thread takes on this object.
            lock (this)
            {
                while (mQueue.Count > 0)
                {
                    mTempList.Add(mQueue.Dequeue());
                }
            }

            // For example, three queued streams give a result of 3, even if no handler is
            // registered for their types.
            int receiveCount = mTempList.Count;                     // 本次收到Queue里的消息数

            for (int i = 0, j = mTempList.Count; i < j; i++)
            {
                StreamTool st = mTempList[i];
                st.Position = 0;
                int eventType = st.In.ReadInt32();                  // 头部int，指示数据类型
                int position = st.Position;

                mInLoop = true;
                XFragmentList<Handler> fl = GetHandlerList(eventType); 

                for (int k = 0; k < fl.Count; k++)
                {
                    var fn = fl[k];
                    if (fn == null)
                        continue;
                    // Rewinding before each handler lets every handler read the whole payload,
                    // whatever the previous one consumed.
                    st.Position = position;// 数据指针回到数据头
                    fn(eventType, st.In);    // 通知数据到达
                }
                
                // Entries can be null and are skipped above; when the list reports deletions,
                // Flush runs after this stream has been dispatched to all handlers.
                if (fl.DeleteCount > 0)
                {
                    fl.Flush();
                }

                mInLoop = false;
            }

            // A Dispose requested from inside a handler runs here; on this path the drained
            // streams are not put back into the pool.
            if (mCanDispose)
            {
                Dispose();
                return receiveCount;
            }

            // Recycling is locked because DispatchAllCmd on the dual's thread draws from this
            // mStreamPool while holding the same lock.
            lock (this)
            {
                for (int i = 0, j = mTempList.Count; i < j; i++)
                {
                    StreamTool st = mTempList[i];
                    st.Clear();
                    mStreamPool.Put(st);
                }
            }

            return receiveCount;
        }

        public void AddCmd(int type, IEncodable data = null)
        {
            StreamTool _st = CacheStreamPool.Get();
            _st.Clear();
            _st.Out.Write(type);
            if (data != null)
            {
                data.Encode(_st.Out);
            }
            // Rewound so the receiver reads the type header first.
            _st.Position = 0;
            CmdCache.Add(_st);
        }

        public void DispatchAllCmd()
        {
            // Locking mDual pairs with the lock(this) in its Receive and Dispose; if the dual is
            // already disposed, the commands stay in CmdCache for a later call or CleanCmd.
            lock (mDual)
            {
                if (mDual.mDisposed)
                    return;

                for (int i = 0, j = CmdCache.Count; i < j; i++)
                {
                    StreamTool _st = CmdCache[i];
                    // The stream now belongs to the dual, which pools it after Receive; one stream
                    // taken from the dual's pool refills CacheStreamPool, keeping each side's
                    // stream count level.
                    mDual.mQueue.Enqueue(_st);
                    StreamTool _tst = mDual.mStreamPool.Get();
                    CacheStreamPool.Put(_tst);
                }
                CmdCache.Clear();
            } 
        }

        /// <summary>
        /// Drops buffered commands without sending them, returning their streams to
        /// CacheStreamPool.
        /// </summary>
        public void CleanCmd()
        {
            for (int i = 0, j = CmdCache.Count; i < j; i++)
            {
                StreamTool _st = CmdCache[i];
                CacheStreamPool.Put(_st);
            }
            CmdCache.Clear();
        }

    }
}
