/*
 * Maps keys to pooled KeyValue objects that are also kept in an XFragmentList, giving keyed lookup
 * plus a list that GetList exposes for traversal. Pairs come from the nested Allocator's free list
 * on Add and go back to it on Remove, so their objects are reused. Add never overwrites an
 * existing key.
 */
using UnityEngine;
using System.Collections.Generic;
using DRALEBEX.Generic;

namespace DRALEBEX
{
    /// <summary>
    /// 可以用作按时间顺序排序的缓存池, 可以在任意时间遍历k v, 但是不能在遍历的时候进行remove, 只能在
    /// Flush后进行remove
    /// </summary>
    public class XDictionaryFragmentList<K, V> where V : class
    {

        public XDictionaryFragmentList()
        {
        }

        /// <summary>
        /// Free list of KeyValue objects: Get pops the last stored one or creates a new one, and
        /// Put clears key and value before storing the object.
        /// </summary>
        public class Allocator : DRALEBEX.Generic.IAllocator<KeyValue<K, V>>
        {
            public KeyValue<K, V> Get()
            {
                KeyValue<K, V> item = null;
                int cnt = mList.Count;
                if (0 < cnt)
                {
                    item = mList[cnt - 1];
                    mList.RemoveAt(cnt - 1);
                }
                else
                {
                    item = new KeyValue<K, V>();
                }
                return item;
            }

            public void Put(KeyValue<K, V> item)
            {
                item.key = default(K);
                item.value = null;
                mList.Add(item);
            }

            public int Count { get { return mList.Count; } }

            public KeyValue<K, V> this[int i] { get { return mList[i]; } }

            private List<KeyValue<K, V>> mList = new List<KeyValue<K, V>>();
        }

        private IAllocator<KeyValue<K, V>> mAllocator = new Allocator();

        private Dictionary<K, KeyValue<K, V>> mMap = new Dictionary<K, KeyValue<K, V>>();

        private XFragmentList<KeyValue<K, V>> mList = new XFragmentList<KeyValue<K, V>>();

        public XFragmentList<KeyValue<K, V>> GetList()
        {
            return mList;
        }

        public void Add(K k, V v)
        {
            if (!mMap.ContainsKey(k))
            {
                KeyValue<K, V> kv = mAllocator.Get();
                kv.key = k;
                kv.value = v;
                mList.Add(kv);
                mMap.Add(k, kv);
            }
        }

        public bool ContainsKey(K k)
        {
            return mMap.ContainsKey(k);
        }

        public void Remove(K k)
        {
            KeyValue<K, V> kv = null;
            if (mMap.TryGetValue(k, out kv))
            {
                mList.Remove(kv);
                mMap.Remove(k);
                // Put clears the pair and a later Add may reuse it, so a reference to it held from
                // the list can see cleared or different contents.
                mAllocator.Put(kv);
            }
        }

        public bool TryGetValue(K k, out V v)
        {
            KeyValue<K, V> kv = null;
            bool r = mMap.TryGetValue(k, out kv);
            // Checks kv rather than r; on a miss v is null, the same as a stored null value, so
            // only the return value distinguishes the two.
            if (kv != null)
            {
                v = kv.value;
            }
            else
            {
                v = null;
            }
            return r;
        }

        public int Count { get { return mMap.Count; } }

        public void Clear()
        {
            mMap.Clear();
            // Pairs are dropped here rather than returned to the allocator.
            mList.Clear();
        }

        public void Flush()
        {
            mList.Flush();
        }
    }
}
