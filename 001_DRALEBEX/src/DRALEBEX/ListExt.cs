/*
 * List helpers. AddRangeNoAlloc appends an IList or array one element at a time by index.
 * ClearAndRelease calls Release on every element before emptying the list.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;

namespace DRALEBEX
{
    public static class ListExt
    {
        public static void PrintDebugString<T>(this IEnumerable<T> collection)
        {
            StringBuilder str = new StringBuilder(1024);
            int i = 0;
            foreach (var obj in collection)
            {
                // Each line is item[index] followed directly by the item's ToString, with no
                // separator.
                str.Append("item[").Append(i).Append("]").AppendLine(obj.ToString());
                i++;
            }
        }

        public static void AddRangeNoAlloc<T>(this List<T> L, IList<T> L2)
        {
            // The source count is read once, so passing L as L2 duplicates its contents once
            // instead of looping forever.
            for (int i = 0, Max = L2.Count; i < Max; i++)
            {
                L.Add(L2[i]);
            }
        }
        public static void AddRangeNoAlloc<T>(this List<T> L, T[] L2)
        {
            for (int i = 0, Max = L2.Length; i < Max; i++)
            {
                L.Add(L2[i]);
            }
        }


        public static void ClearAndRelease<T>(this List<T> L) where T : IReleaseable
        {
            for (int i = 0, Max = L.Count; i < Max; i++)
            {
                L[i].Release();
            }
            L.Clear();
        }
    }
}
