using System.Collections.Generic;

namespace DRALEBEX
{
    /// <summary>
    /// Named events for the views and logic: handlers registered under a name get an
    /// EventArguments with the name, the parameter and this notifier (see NamedHandlers).
    /// </summary>
    public class Notifier : NamedHandlers<Notifier.Eventhandler, EventArguments>
    {
        public delegate void Eventhandler(ref EventArguments e);

        protected override EventArguments Args(string type, object param)
        {
            EventArguments e = new EventArguments();
            e.type = type;
            e.param = param;
            e.notifier = this;
            return e;
        }

        protected override void Call(Eventhandler h, ref EventArguments e)
        {
            h(ref e);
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
    }
}
