using System.Collections.Generic;
using System.Threading;

namespace DRALEBEX
{
    /// <summary>
    /// Named messages of the connections: handlers registered under a name get a PipeMsg with
    /// the name, the parameter and this pipe (see NamedHandlers). A message raised on a
    /// connection's own thread waits for the frame loop, so its handlers always run on the main
    /// thread.
    /// </summary>
    public class AsyncMsgPipe : NamedHandlers<AsyncMsgPipe.Handler, PipeMsg>
    {
        public delegate void Handler(ref PipeMsg msg);

        private readonly Queue<KeyValuePair<string, object>> mQueued = new Queue<KeyValuePair<string, object>>();
        private int mMainThread = Thread.CurrentThread.ManagedThreadId;

        public AsyncMsgPipe()
        {
            GlobalLogic.gTimer.AddUpdateHandler(Deliver);
        }

        public new void DispatchCmd(string type)
        {
            DispatchCmd(type, null);
        }

        public new void DispatchCmd(string type, object param)
        {
            if (Thread.CurrentThread.ManagedThreadId == mMainThread)
            {
                base.DispatchCmd(type, param);
                return;
            }
            lock (mQueued)
            {
                mQueued.Enqueue(new KeyValuePair<string, object>(type, param));
            }
        }

        /// <summary>
        /// Run every frame by the frame loop's thread, which counts as the main thread from then on.
        /// </summary>
        private bool Deliver(float t)
        {
            mMainThread = Thread.CurrentThread.ManagedThreadId;
            while (true)
            {
                KeyValuePair<string, object> msg;
                lock (mQueued)
                {
                    if (mQueued.Count == 0)
                    {
                        return false;
                    }
                    msg = mQueued.Dequeue();
                }
                base.DispatchCmd(msg.Key, msg.Value);
            }
        }

        protected override PipeMsg Args(string type, object param)
        {
            return new PipeMsg(param, this, type);
        }

        protected override void Call(Handler h, ref PipeMsg msg)
        {
            h(ref msg);
        }
    }
}
