/*
 * Keeps a set of distinct items in a dictionary from item to index plus an XList holding the
 * items, so membership checks go through the dictionary while enumeration walks the list. Items
 * stay in insertion order until a Remove, which moves the last item into the removed slot. GetList
 * returns the backing list itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;

namespace DRALEBEX
{
    public class XHashSet<T> : IEnumerable<T>
    {
        public XHashSet(IEqualityComparer<T> comparer)
        {
            mMap = new Dictionary<T, int>(comparer);
            mList = new XList<T>();
        }

        public XHashSet()
        {
            mMap = new Dictionary<T, int>();
            mList = new XList<T>();
        }

        public XHashSet(IEnumerable<T> collection)
        {
            mMap = new Dictionary<T, int>();
            mList = new XList<T>();
            var it = collection.GetEnumerator();
            // i always equals mList.Count here because both grow only together, so each stored
            // index is the item's list position; duplicates in the collection are skipped.
            int i = 0;
            while (it.MoveNext())
            {
                var item = it.Current;
                if (!mMap.ContainsKey(item))
                {
                    mMap.Add(item, i);
                    mList.Add(item);
                    i++;
                }
            }
            it.Dispose();
        }

        public XHashSet(IEnumerable<T> collection, IEqualityComparer<T> comparer)
        {
            mMap = new Dictionary<T, int>(comparer);
            mList = new XList<T>();
            var it = collection.GetEnumerator();
            int i = 0;
            while (it.MoveNext())
            {
                var item = it.Current;
                if (!mMap.ContainsKey(item))
                {
                    mMap.Add(item, i);
                    mList.Add(item);
                    i++;
                }
            }
        }


        public XHashSet(int capacity)
        {
            mMap = new Dictionary<T, int>(capacity);
            mList = new XList<T>(capacity);
        }

        public XList<T> GetList()
        {
            return mList;
        }

        public int Count
        {
            get
            {
                return mList.Count;
            }
        }

        public void Add(T item)
        {
            // Adding an item that is already present does nothing.
            if (!mMap.ContainsKey(item))
            {
                mMap.Add(item, mList.Count);
                mList.Add(item);
            }
        }
        /// <summary>
        /// 为了性能考虑使用了数组的删除方式，删除元素后数组中的元素位置可能会发生变化
        /// </summary>
        public void Remove(T key)
        {
            if (mMap.ContainsKey(key))
            {
                int index = mMap[key];

                int cnt = mList.Count;
                if (cnt > 1)
                {
                    int last_idx = cnt - 1;
                    T last_value = mList[last_idx];

                    // Example: [x, y, z] with z at 2; removing x writes z into slot 0, drops the
                    // last slot and maps z to 0, leaving [z, y].
                    mList[index] = last_value;
                    mList.RemoveAt(cnt - 1);

                    // When the removed item is the last one, last_value equals key, so the Remove
                    // that follows undoes this assignment; swapping the two lines would leave it
                    // mapped.
                    mMap[last_value] = index;
                    mMap.Remove(key);
                }
                else // last element
                {
                    // With a single item index is 0, so this empties both collections.
                    mList.RemoveAt(index);
                    mMap.Remove(key);
                }
            }

        }

        public void Clear()
        {
            mMap.Clear();
            mList.Clear();
        }

        public bool Contains(T item)
        {
            return mMap.ContainsKey(item);
        }

        public IEnumerator<T> GetEnumerator()
        {
            return mList.GetEnumerator();
        }



        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }



        private Dictionary<T, int> mMap;

        private XList<T> mList;

    }
}
