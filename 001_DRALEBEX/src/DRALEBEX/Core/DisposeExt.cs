using System;
using System.Collections.Generic;

namespace DRALEBEX
{
    /// <summary>
    /// o = o.TryDispose(): disposes o if it can be and hands back null for the field. The
    /// collection forms dispose each element instead and leave the collection as it is, since
    /// it may be shared (a table's list, say).
    /// </summary>
    public static class DisposeExt
    {
        public static T TryDispose<T>(this T o) where T : class
        {
            IDisposable d = o as IDisposable;
            if (d != null)
            {
                d.Dispose();
            }
            return null;
        }

        public static List<T> TryDispose<T>(this List<T> list)
        {
            if (list != null)
            {
                for (int i = 0; i < list.Count; i++)
                {
                    IDisposable d = list[i] as IDisposable;
                    if (d != null)
                    {
                        d.Dispose();
                    }
                }
            }
            return null;
        }

        public static XDictionary<K, V> TryDispose<K, V>(this XDictionary<K, V> map)
        {
            if (map != null)
            {
                foreach (KeyValuePair<K, V> kv in map)
                {
                    IDisposable d = kv.Value as IDisposable;
                    if (d != null)
                    {
                        d.Dispose();
                    }
                }
            }
            return null;
        }
    }
}
