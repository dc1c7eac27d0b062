/*
 * Set-difference helpers for XHashSet. GetRemoved lists items only in h1, GetAdded lists items
 * only in h2, and GetAdded2 fills both lists in one call. Output lists are cleared first, so
 * callers can reuse them. For example, h1 {1,2} and h2 {2,3} give added [3] and removed [1].
 */
#region

using System;

#endregion

namespace DRALEBEX
{
    public static class HashSetExt
    {
        public static void GetRemoved<T>(this XHashSet<T> h1, XHashSet<T> h2, XList<T> L)
        {
            L.Clear();
            var it = h1.GetEnumerator();
            while (it.MoveNext())
            {
                T v = it.Current;
                if (!h2.Contains(v))
                {
                    L.Add(v);
                }
            }
            it.Dispose();
        }

        /// <summary>
        /// Does nothing when item is already present.
        /// </summary>
        public static void TryAdd<T>(this XHashSet<T> hs, T item)
        {
            if (!hs.Contains(item))
            {
                hs.Add(item);
            }
        }

        public static void CopyTo<T>(this XHashSet<T> h1, XHashSet<T> h2)
        {
            // h2 is emptied first, so afterwards it holds exactly h1's items.
            h2.Clear();
            foreach (T t in h1)
            {
                h2.Add(t);
            }
        }
        public static void GetAdded<T>(this XHashSet<T> h1, XHashSet<T> h2, XList<T> L)
        {
            L.Clear();
            var it = h2.GetEnumerator();
            while (it.MoveNext())
            {
                T v = it.Current;
                if (!h1.Contains(v))
                {
                    L.Add(v);
                }
            }
            it.Dispose();
        }
        public static void GetAdded2<T>(this XHashSet<T> H1, XHashSet<T> H2, XList<T> LAdded, XList<T> LRemoved)
        {
            LAdded.Clear();
            LRemoved.Clear();

            foreach (T t in H2)
            {
                if (!H1.Contains(t))
                {
                    LAdded.Add(t);
                }
            }

            foreach (T t in H1)
            {
                if (!H2.Contains(t))
                {
                    LRemoved.Add(t);
                }
            }
        }
    }
}
