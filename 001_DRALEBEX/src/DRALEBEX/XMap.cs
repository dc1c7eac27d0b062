/*
 * Map whose keys carry their own slot index, OrderInMap, so a lookup indexes a list directly
 * instead of hashing. Slot 0 is a permanent null placeholder, so OrderInMap 0 means the key is
 * absent. Add assigns a slot and reuses the most recently freed one first. Remove nulls the slot
 * and recycles both the slot number and the node. Enumeration uses pooled MapEnumerator objects
 * that walk the slots from 1 and skip empty ones. Because the index is stored on the key, it is
 * meaningful for only one map at a time.
 */
using System.Collections;
using System.Collections.Generic;
using DRALEBEX;

namespace DRALEBEX
{

    public class XMapNode<TKey, TValue>
        where TKey : class, IMapKey
    {
        public TKey Key;
        public TValue Value;
    }
    public class MapEnumerator<TKey,TValue> :
         IEnumerator<XMapNode<TKey, TValue>>
    where TKey:class, IMapKey
    {
        /// <summary>
        /// Enumerators are reused, so a later GetEnumerator may hand back an object that was
        /// disposed earlier.
        /// </summary>
        public static readonly XPool<MapEnumerator<TKey, TValue>> sPool
            = new XPool<MapEnumerator<TKey, TValue>>();
        List<XMapNode<TKey,TValue>> mImpl;
        XMap<TKey, TValue> mMap;
        /// <summary>
        /// i is the slot of the current node, step is the next slot to examine, and n is the slot
        /// count captured at Init.
        /// </summary>
        int i, step, n;
        public XMapNode<TKey, TValue> Current
        {
            get
            {
                return mImpl[i];
            }
        }
        object IEnumerator.Current
        {
            get
            {
                return null;
            }
        }
        public void Dispose()
        {
            mMap = null;
            mImpl = null;
            sPool.Put(this);
        }
        public bool MoveNext()
        {
            if (step >= n) return false;
            // Scans upward from step and skips the nulls left by Remove; e.g. the slots [null, A,
            // null, B] yield A at 1 and B at 3.
            while (step < n)
            {
                if (mImpl[step] != null)
                {
                    i = step;
                    ++step;
                    return true;
                }
                ++step;
            }
            return false;
        }
        public void Reset()
        {
            i = 1;
        }
        public void Init(XMap<TKey,TValue> map)
        {
            mMap = map;
            i = 1;
            // Starts at 1 to skip the placeholder. n is fixed here, so slots appended after Init
            // are not visited.
            step = 1;
            mImpl = map.GetList();
            n = mImpl.Count;
        }
    }
    /// <summary>
    /// 允许删除元素
    /// </summary>
    public class XMap<TKey,TValue> : IEnumerable<XMapNode<TKey,TValue>>
        where TKey:class, IMapKey
    {

        /// <summary>
        /// Indexed by each key's OrderInMap. Entry 0 is always null.
        /// </summary>
        List<XMapNode<TKey, TValue>> mImpl;
        /// <summary>
        /// Freed slot numbers, which Add reuses last-in, first-out.
        /// </summary>
        List<int> mUnusedKey;
        /// <summary>
        /// Nodes recycled by Remove and Clear for Add to reuse.
        /// </summary>
        List<XMapNode<TKey, TValue>> mPool;
        public XMap(int capacity)
        {
            mImpl = new List<XMapNode<TKey, TValue>>(capacity);
            mUnusedKey = new List<int>(capacity);
            mPool = new List<XMapNode<TKey, TValue>>(capacity);           
            mImpl.Add(null);
        }
        public List<XMapNode<TKey,TValue>> GetList()
        {
            return mImpl;
        }
        /// <summary>
        /// Number of live entries, not the length of the slot list.
        /// </summary>
        public int Count { get; private set; }
        public TValue this[TKey key] 
        {
            get
            {
                // There is no bounds or null check here, so the key must currently be in this map.
                int k = key.OrderInMap;
                return mImpl[k].Value;
            }
            set
            {
                int k = key.OrderInMap;
                // OrderInMap 0 means the key is absent, so the setter inserts; otherwise it
                // overwrites the existing node's value.
                if (k == 0) 
                {
                    Add(key, value);
                }
                else
                {
                    mImpl[k].Value = value;
                }
            }
        }
        public void Add(TKey key, TValue value)
        {
            int n; XMapNode<TKey, TValue> node;
            if (mPool.Count > 0) 
            {
                n = mPool.Count - 1;
                node = mPool[n];
                mPool.RemoveAt(n);
            }
            else
            {
                node = new XMapNode<TKey,TValue>();
            }
            node.Key = key;
            node.Value = value;
            // E.g. after the key in slot 2 is removed, the next Add reuses slot 2 instead of
            // growing the list.
            if (mUnusedKey.Count > 0) 
            {
                var last = mUnusedKey.Count - 1;
                n = mUnusedKey[last];
                mUnusedKey.RemoveAt(last);
                key.OrderInMap = n;
                mImpl[n] = node;
            }
            else
            {
                key.OrderInMap = mImpl.Count;
                mImpl.Add(node);
            }
            ++Count;
        }
        public bool ContainsKey(TKey key) 
        {
            int k = key.OrderInMap;
            // Checks that the index is in range and the slot is occupied; it does not compare the
            // stored key with this one.
            if (k < 1) return false;
            if (mImpl.Count <= k) return false;
            if (mImpl[k] == null) return false;
            return true;
        }
        public bool Remove(TKey key)
        {
            int k = key.OrderInMap;
            XMapNode<TKey, TValue> node = mImpl[k];
            // The key is marked absent before the null check, so this happens whether or not a
            // node was found.
            key.OrderInMap = 0;
            if (node == null) return false ;
            mImpl[k] = null;
            mPool.Add(node);
            mUnusedKey.Add(k);
            --Count;
            return true;
        }
        public bool TryGetValue(TKey key, out TValue value)
        {
            int k = key.OrderInMap;
            if (k < 1) 
            {
                value = default(TValue);
                return false;
            }
            if (mImpl.Count <= k) 
            {
                value = default(TValue);
                return false;
            }
            XMapNode<TKey, TValue> node = mImpl[k];
            if (node == null)
            {
                value = default(TValue);
                return false;
            }
            value = node.Value;
            return true;
        }
        public void Clear()
        {
            for (int i = 0, imax = mImpl.Count; i < imax; i++)
            {
                XMapNode<TKey, TValue> node = mImpl[i];
                if (node == null) continue;
                // Marks every stored key absent and pools its node.
                node.Key.OrderInMap = 0;
                mPool.Add(node);
            }
            mImpl.Clear();
            // Restores the placeholder so that new indexes again start at 1.
            mImpl.Add(null);
            mUnusedKey.Clear();
            Count = 0;
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return null;
        }
        public IEnumerator<XMapNode<TKey,TValue>> GetEnumerator()
        {
            // Hands out a pooled enumerator bound to this map's slots. Disposing it, as foreach
            // does, returns it to the pool.
            MapEnumerator<TKey, TValue> e = MapEnumerator<TKey,TValue>.sPool.Get();
            e.Init(this);
            return e;
        }
    }

}
