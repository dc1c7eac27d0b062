/*
 * Maps keys to nodes of an XLinkedList of pooled KeyValue objects, so an entry can be unlinked
 * through its node without searching the list. Pair objects come from the nested Allocator on Add
 * and return to it on Remove and Clear. Add leaves an existing key unchanged, and GetList exposes
 * the list for traversal.
 */
using UnityEngine;
using System.Collections.Generic;
using DRALEBEX.Generic;

namespace DRALEBEX
{
    public class XDictionaryLinkedList<K, V> where V : class
    {

        /// <summary>
        /// Free list: Get reuses the most recently put object or creates one, and Put resets key
        /// and value before storing it.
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

        private Dictionary<K, XLinkedList<KeyValue<K, V>>.XListNode> mMap = new Dictionary<K, XLinkedList<KeyValue<K, V>>.XListNode>();

        private XLinkedList<KeyValue<K, V>> mList = new XLinkedList<KeyValue<K, V>>(null);

        public XDictionaryLinkedList()
        {
        }

        public XLinkedList<KeyValue<K, V>> GetList()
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
                // The node recorded for k is mList.LastNode read right after Add; Remove and
                // TryGetValue later use that node directly.
                mMap.Add(k, mList.LastNode);
            }
        }

        public bool ContainsKey(K k)
        {
            return mMap.ContainsKey(k);
        }

        public void Remove(K k)
        {
            XLinkedList<KeyValue<K, V>>.XListNode node = null;
            if (mMap.TryGetValue(k, out node))
            {
                KeyValue<K, V> kv = node.Value;
                mList.RemoveAt(node);
                mMap.Remove(k);
                // Put clears the pair, and a later Add may reuse the same object.
                mAllocator.Put(kv);
            }
        }

        public bool TryGetValue(K k, out V v)
        {
            XLinkedList<KeyValue<K, V>>.XListNode node = null;
            bool r = mMap.TryGetValue(k, out node);
            if (node != null)
            {
                // On a miss v is null, the same as a stored null value; the return value tells
                // them apart.
                v = node.Value.value;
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
            // Each pair is handed back to the allocator before the list is cleared, so later Adds
            // reuse them.
            for (XLinkedList<KeyValue<K, V>>.XListNode it = mList.Begin, end = mList.End; it != end; it = it.Next)
            {
                mAllocator.Put(it.Value);
            }
            mList.Clear();
        }
    }
}
