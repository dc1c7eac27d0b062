using System;
using System.Collections.Generic;

namespace DRALEBEX
{
    /// <summary>
    /// o = o.TryDispose(): disposes o if it can be and hands back null for the field. The
    /// collection forms dispose each element first and empty the collection.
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

        public static List<T> TryDispose<T>(this List<T> list) where T : class
        {
            if (list != null)
            {
                for (int i = 0; i < list.Count; i++)
                {
                    list[i].TryDispose();
                }
                list.Clear();
            }
            return null;
        }

        public static Dictionary<K, V> TryDispose<K, V>(this Dictionary<K, V> map) where V : class
        {
            if (map != null)
            {
                foreach (var kv in map)
                {
                    kv.Value.TryDispose();
                }
                map.Clear();
            }
            return null;
        }

        public static XDictionary<K, V> TryDispose<K, V>(this XDictionary<K, V> map) where V : class
        {
            if (map != null)
            {
                foreach (var kv in map)
                {
                    kv.Value.TryDispose();
                }
                map.Clear();
            }
            return null;
        }
    }
}
