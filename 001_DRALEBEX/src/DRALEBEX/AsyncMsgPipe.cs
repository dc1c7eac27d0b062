using System.Collections.Generic;

namespace DRALEBEX
{
    /// <summary>
    /// Named messages of the connections: handlers registered under a name get a PipeMsg with
    /// the name, the parameter and this pipe, in order of registration. A handler removed while
    /// its message is being dispatched is skipped from then on; one added meanwhile waits for
    /// the next dispatch.
    /// </summary>
    public class AsyncMsgPipe
    {
        public delegate void Handler(ref PipeMsg msg);

        readonly Dictionary<string, List<Handler>> mHandlers = new Dictionary<string, List<Handler>>();
        int mDepth;

        public void Regist(string type, Handler handler)
        {
            List<Handler> list;
            if (!mHandlers.TryGetValue(type, out list))
            {
                list = new List<Handler>();
                mHandlers.Add(type, list);
            }
            if (!list.Contains(handler))
            {
                list.Add(handler);
            }
        }

        public void Remove(string type, Handler handler)
        {
            List<Handler> list;
            if (mHandlers.TryGetValue(type, out list))
            {
                int i = list.IndexOf(handler);
                if (i >= 0)
                {
                    list[i] = null;
                }
            }
        }

        public void DispatchCmd(string type)
        {
            DispatchCmd(type, null);
        }

        public void DispatchCmd(string type, object param)
        {
            List<Handler> list;
            if (!mHandlers.TryGetValue(type, out list))
            {
                return;
            }
            PipeMsg msg = new PipeMsg(param, this, type);
            mDepth++;
            for (int i = 0, n = list.Count; i < n; i++)
            {
                Handler h = list[i];
                if (h != null)
                {
                    h(ref msg);
                }
            }
            mDepth--;
            if (mDepth == 0)
            {
                list.RemoveAll(h => h == null);
            }
        }
    }
}
