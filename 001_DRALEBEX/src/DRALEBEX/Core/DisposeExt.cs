using System;
using System.Collections.Generic;

namespace DRALEBEX
{
    /// <summary>
    /// o = o.TryDispose(): disposes o if it can be and hands back null for the field.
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

        /// <summary>
        /// Disposes every value of the map and empties it.
        /// </summary>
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
    }
}
