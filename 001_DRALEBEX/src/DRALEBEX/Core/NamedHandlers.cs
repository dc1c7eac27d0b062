using System.Collections.Generic;

namespace DRALEBEX
{
    /// <summary>
    /// Handlers registered under a name, called in order of registration with a TArgs made for
    /// each dispatch. A handler removed while its name is being dispatched is skipped from then
    /// on; one added meanwhile waits for the next dispatch.
    /// </summary>
    public abstract class NamedHandlers<THandler, TArgs> where THandler : class
    {
        protected readonly Dictionary<string, List<THandler>> mHandlers = new Dictionary<string, List<THandler>>();
        protected int mDepth;

        /// <summary>
        /// What the handlers of one dispatch get.
        /// </summary>
        protected abstract TArgs Args(string type, object param);

        protected abstract void Call(THandler h, ref TArgs args);

        public void Regist(string type, THandler handler)
        {
            List<THandler> list;
            if (!mHandlers.TryGetValue(type, out list))
            {
                list = new List<THandler>();
                mHandlers.Add(type, list);
            }
            if (!list.Contains(handler))
            {
                list.Add(handler);
            }
        }

        public void Remove(string type, THandler handler)
        {
            List<THandler> list;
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
            List<THandler> list;
            if (!mHandlers.TryGetValue(type, out list))
            {
                return;
            }
            TArgs msg = Args(type, param);
            mDepth++;
            for (int i = 0, n = list.Count; i < n; i++)
            {
                THandler h = list[i];
                if (h != null)
                {
                    Call(h, ref msg);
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
