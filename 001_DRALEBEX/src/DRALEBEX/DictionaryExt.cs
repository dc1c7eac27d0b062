/*
 * Extension methods over Dictionary for printing entries, removing or setting one key, looking up
 * with a default, and adding or removing keys in bulk. RemoveRange goes through Delete, so keys
 * that are absent are skipped.
 */
using System.Collections.Generic;
using System.Text;

namespace DRALEBEX
{
    public static class DictionaryExt
    {
        public static string DebugString<K, V>(this Dictionary<K, V> map)
        {
            StringBuilder s = new StringBuilder();
            s.Append("Count:").Append(map.Count).AppendLine();
            foreach (var p in map)
            {
                // ToString is called on each value directly, so values must be non-null.
                s.Append("key:").Append(p.Key).Append("   value:").AppendLine(p.Value.ToString());
            }
            return s.ToString();
        }

        public static void Delete<K, V>(this Dictionary<K, V> map, K key)
        {
            if (map.ContainsKey(key))
            {
                map.Remove(key);
            }
        }

        public static void Set<K,V>(this Dictionary<K, V> map, K key, V value)
        {
            if (!map.ContainsKey(key))
            {
                map.Add(key, value);
            }
            else
            {
                map[key] = value;
            }
        }

        /// <summary>
        /// A missing key yields default(V), such as 0 for int or null for a class, and this can't
        /// be told apart from a stored default.
        /// </summary>
        public static V Find<K, V>(this Dictionary<K, V> map, K key)
        {
            V result = default(V);
            map.TryGetValue(key, out result);
            return result;
        }

        public static void AddRange<K, V>(this Dictionary<K, V> map, IEnumerable<K> keys, IEnumerable<V> values)
        {
            var keyIt = keys.GetEnumerator();
            var valueIt = values.GetEnumerator();
            // Keys and values pair up by position, and the loop stops at the shorter sequence. For
            // example, keys {a,b,c} with values {1,2} set a=1 and b=2 and leave c untouched. The
            // indexer overwrites existing keys.
            while (keyIt.MoveNext() && valueIt.MoveNext())
            {
                map[keyIt.Current] = valueIt.Current;
            }
            keyIt.Dispose();
            valueIt.Dispose();
        }

        public static void RemoveRange<K, V>(this Dictionary<K, V> map, IEnumerable<K> keys)
        {
            var keyIt = keys.GetEnumerator();
            while (keyIt.MoveNext())
            {
                map.Delete(keyIt.Current);
            }
        }
    }
}
