using System.Collections.Generic;

namespace DRALEBEX
{
    /// <summary>
    /// Named events for the kernel: observers registered under a name get OnMessage in order of
    /// registration. An observer removed during a dispatch is skipped from then on.
    /// </summary>
    public class FastNotifier
    {
        readonly Dictionary<string, List<IObserver>> mObservers = new Dictionary<string, List<IObserver>>();
        readonly IntValuePool mIntPool = new IntValuePool();
        readonly FixedValuePool mFixedPool = new FixedValuePool();
        int mDepth;

        public void Regist(string type, IObserver observer)
        {
            List<IObserver> list;
            if (!mObservers.TryGetValue(type, out list))
            {
                list = new List<IObserver>();
                mObservers.Add(type, list);
            }
            if (!list.Contains(observer))
            {
                list.Add(observer);
            }
        }

        public void Remove(string type, IObserver observer)
        {
            List<IObserver> list;
            if (mObservers.TryGetValue(type, out list))
            {
                int i = list.IndexOf(observer);
                if (i >= 0)
                {
                    list[i] = null;
                }
            }
        }

        public void DispatchCmd(string type)
        {
            Dispatch(type, null);
        }

        public void DispatchCmd<T>(string type, T param)
        {
            Dispatch(type, param);
        }

        public void DispatchCmdParam(string type, CommonActionParam param)
        {
            Dispatch(type, param);
        }

        /// <summary>
        /// Carries v as a pooled IntValue, taken back once the observers have run.
        /// </summary>
        public void DispatchCmdInt(string type, int v)
        {
            IntValue iv = mIntPool.GetNode(v);
            Dispatch(type, iv);
            mIntPool.Put(iv);
        }

        /// <summary>
        /// Carries v as a pooled FixedValue, taken back once the observers have run.
        /// </summary>
        public void DispatchCmdFixed(string type, LFixed v)
        {
            FixedValue fv = mFixedPool.Get();
            fv.value = v;
            Dispatch(type, fv);
            mFixedPool.Put(fv);
        }

        public void Clear()
        {
            mObservers.Clear();
        }

        void Dispatch(string type, object param)
        {
            List<IObserver> list;
            if (!mObservers.TryGetValue(type, out list))
            {
                return;
            }
            EventArgumentsF e = new EventArgumentsF();
            e.type = type;
            e.param = param;
            mDepth++;
            for (int i = 0, n = list.Count; i < n; i++)
            {
                IObserver o = list[i];
                if (o != null)
                {
                    o.OnMessage(ref e);
                }
            }
            mDepth--;
            if (mDepth == 0)
            {
                list.RemoveAll(IsNull);
            }
        }

        static bool IsNull(IObserver o)
        {
            return o == null;
        }
    }
}
