/*
 * Maps keys to values while keeping the pairs in a list, so enumeration follows insertion order
 * until a removal. mMap holds each key's index into mList, and Add, the indexer and Remove keep
 * that index in step. Remove fills the gap with the last pair, so it runs without shifting but
 * moves that pair to a new position. GetList returns the backing list itself, and edits made
 * through it are not reflected in mMap.
 */
using System.Collections;
using System.Collections.Generic;

namespace DRALEBEX
{
    /// <summary>
    /// 有序字典
    /// </summary>
    [System.Serializable]
    public class XDictionary<K, V> : IEnumerable<KeyValuePair<K, V>>
    {
        public XDictionary(int capacity)
        {
            mMap = new Dictionary<K, int>(capacity);
            mList = new XList<KeyValuePair<K, V>>(capacity);
        }

        public XDictionary(IEqualityComparer<K> comparer)
        {
            mMap = new Dictionary<K, int>(comparer);
            mList = new XList<KeyValuePair<K, V>>();
        }

        public XDictionary(int capacity, IEqualityComparer<K> comparer)
        {
            mMap = new Dictionary<K, int>(capacity, comparer);
            mList = new XList<KeyValuePair<K, V>>(capacity);
        }

        public XDictionary()
        {
            mMap = new Dictionary<K, int>();
            mList = new XList<KeyValuePair<K, V>>();
        }

        public int Count
        {
            get
            {
                return mList.Count;
            }
        }

        public XList<KeyValuePair<K, V>> GetList()
        {
            return mList;
        }

        /// <summary>
        /// 添加，如果Key存在则会覆盖到原来key的value
        /// </summary>
        public void Add(K key, V val)
        {
            if (!mMap.ContainsKey(key))
            {
                mList.Add(new KeyValuePair<K, V>(key, val));
                mMap.Add(key, mList.Count - 1);
            }
            else
            {
                int index = mMap[key];
                // An existing key keeps its position; only the pair stored at that index is
                // replaced.
                mList[index] = new KeyValuePair<K, V>(key, val);
            }

        }

        public void Remove(K key)
        {
            if (mMap.ContainsKey(key))
            {
                int index = mMap[key];

                int cnt = mList.Count;
                if (cnt > 1)
                {
                    int last_idx = cnt - 1;
                    KeyValuePair<K, V> last_value = mList[last_idx];

                    // Example: keys a, b, c at 0, 1, 2; removing a copies c into slot 0, drops the
                    // last slot and maps c to 0, giving [c, b].
                    mList[index] = last_value;
                    mList.RemoveAt(cnt - 1);

                    // Updating the moved key before removing key matters when the removed key is
                    // itself the last one: then last_value.Key equals key and the following Remove
                    // still deletes it, while the reverse order would leave it mapped to an index
                    // past the end.
                    mMap[last_value.Key] = index;
                    mMap.Remove(key);
                }
                else // last element
                {
                    mList.RemoveAt(index);
                    mMap.Remove(key);
                }
            }

        }
        public V this[K key]
        {
            get
            {
                int index = 0;
                if (mMap.TryGetValue(key, out index))
                {
                    return mList[index].Value;
                }
                else
                {
                    // A missing key yields default(V) rather than an exception, so a stored null
                    // or zero looks the same as absence; TryGetValue tells them apart.
                    return default(V);
                }
            }
            set
            {
                int index = 0;
                if (mMap.TryGetValue(key, out index))
                {
                    mList[index] = new KeyValuePair<K, V>(key, value);
                }
                else
                {
                    Add(key, value);
                }
            }
        }

        public bool ContainsKey(K key)
        {
            return mMap.ContainsKey(key);
        }

        public bool ContainsValue(V value)
        {
            bool contains = false;
            // Linear scan using the default equality comparer of V.
            for (int i = 0, n = mList.Count; i < n; i++)
            {
                if (EqualityComparer<V>.Default.Equals(value, mList[i].Value))
                {
                    contains = true;
                    break;
                }
            }
            return contains;
        }


        public bool TryGetValue(K key, out V value)
        {
            bool found = false;
            value = default(V);
            int pos = 0;
            found = mMap.TryGetValue(key, out pos);
            if (found)
            {
                value = mList[pos].Value;
            }
            return found;
        }

        public void Clear()
        {
            mMap.Clear();
            mList.Clear();
        }

        public IEnumerator<KeyValuePair<K, V>> GetEnumerator()
        {
            // Enumerates the backing XList, so it uses that list's pooled enumerator.
            return mList.GetEnumerator();
        }


        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        private Dictionary<K, int> mMap;
        private XList<KeyValuePair<K, V>> mList;

    }
}
