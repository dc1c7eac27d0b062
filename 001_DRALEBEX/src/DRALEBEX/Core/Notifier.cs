using System.Collections.Generic;

namespace DRALEBEX
{
    /// <summary>
    /// Named events for the views and logic: handlers registered under a name are called in
    /// order of registration. A handler removed while its event is being dispatched is skipped
    /// from then on; one added meanwhile waits for the next dispatch.
    /// </summary>
    public class Notifier
    {
        public delegate void Eventhandler(ref EventArguments e);

        readonly Dictionary<string, List<Eventhandler>> mHandlers = new Dictionary<string, List<Eventhandler>>();
        int mDepth;

        public void Regist(string type, Eventhandler handler)
        {
            List<Eventhandler> list;
            if (!mHandlers.TryGetValue(type, out list))
            {
                list = new List<Eventhandler>();
                mHandlers.Add(type, list);
            }
            if (!list.Contains(handler))
            {
                list.Add(handler);
            }
        }

        public void Remove(string type, Eventhandler handler)
        {
            List<Eventhandler> list;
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
            List<Eventhandler> list;
            if (!mHandlers.TryGetValue(type, out list))
            {
                return;
            }
            EventArguments e = new EventArguments();
            e.type = type;
            e.param = param;
            e.notifier = this;
            mDepth++;
            for (int i = 0, n = list.Count; i < n; i++)
            {
                Eventhandler h = list[i];
                if (h != null)
                {
                    h(ref e);
                }
            }
            mDepth--;
            if (mDepth == 0)
            {
                list.RemoveAll(IsNull);
            }
        }

        /// <summary>
        /// Carries the two ints as an int[] { a, b }.
        /// </summary>
        public void DispatchCmd(string type, int a, int b)
        {
            DispatchCmd(type, new int[] { a, b });
        }

        /// <summary>
        /// Carries v as an IntValue.
        /// </summary>
        public void DispatchCmdInt(string type, int v)
        {
            IntValue iv = new IntValue();
            iv.value = v;
            DispatchCmd(type, iv);
        }

        /// <summary>
        /// Carries v boxed.
        /// </summary>
        public void DispatchCmdLong(string type, long v)
        {
            DispatchCmd(type, v);
        }

        /// <summary>
        /// Carries v as a FloatValue.
        /// </summary>
        public void DispatchCmdFloat(string type, float v)
        {
            FloatValue fv = new FloatValue();
            fv.value = v;
            DispatchCmd(type, fv);
        }

        /// <summary>
        /// Takes every handler off the event.
        /// </summary>
        public void RemoveAll(string type)
        {
            List<Eventhandler> list;
            if (mHandlers.TryGetValue(type, out list))
            {
                for (int i = 0; i < list.Count; i++)
                {
                    list[i] = null;
                }
                if (mDepth == 0)
                {
                    list.Clear();
                }
            }
        }

        /// <summary>
        /// A one-time event: its handlers are called once, then taken off.
        /// </summary>
        public void DispatchAndRemove(string type, object param)
        {
            DispatchCmd(type, param);
            RemoveAll(type);
        }

        /// <summary>
        /// Names the battle's notifier, whose listeners belong to one match; it returns the
        /// notifier itself for the field's initialiser.
        /// </summary>
        public Notifier CleanWhenOutOfMatch()
        {
            return this;
        }

        static bool IsNull(Eventhandler h)
        {
            return h == null;
        }
    }
}
