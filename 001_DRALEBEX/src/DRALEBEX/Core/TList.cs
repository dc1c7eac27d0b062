/*
 * Extends List<T> with operators for masked filtering, concatenation, set difference and
 * repetition, each building a new TList rather than changing its operands. Comparing with a single
 * value yields a bool mask as long as the list, and the bool[] indexer turns such a mask back into
 * the matching elements, so L[L > x] keeps the items above x. Implicit conversions move between
 * arrays and lists and collapse a list to its first element.
 */
using System;
using System.Linq;
using System.Collections.Generic;

namespace DRALEBEX.Core{
    public class TList<T> : List<T> where T : IComparable<T>
    {
        public TList(IEnumerable<T> collection) : base(collection){ }
        public TList() { }
        //---------------------------------------------
        public static bool[] operator > (TList<T> L , T x)
        {
            // C# requires > and < to be declared as a pair, and likewise >= and <=; each mask slot
            // i holds the comparison of L[i] with x.
            bool[] blist = new bool[L.Count];
            for(int i  = 0 , count = L.Count ;i < count ; i++ ) blist[i] = L[i].CompareTo(x) > 0;
            return blist;
        }
        public static bool[] operator < (TList<T> L , T x)
        {
            bool[] blist = new bool[L.Count];
            for(int i = 0 , count = L.Count ;i < count ; i++) blist[i] = L[i].CompareTo(x) < 0 ;
            return blist;
        }
        public static bool[] operator >= (TList<T> L , T x)
        {
            bool[] blist = new bool[L.Count];
            for(int i = 0 , count = L.Count ;i < count ; i++) blist[i] = L[i].CompareTo(x) >= 0 ;
            return blist;
        }
        public static bool[] operator <= (TList<T> L , T x)
        {
            bool[] blist = new bool[L.Count];
            for(int i = 0 , count = L.Count; i < count ; i++) blist[i] = L[i].CompareTo(x) <= 0 ;
            return blist;
        }
		//---------------------------------------------
        public TList<T> this[bool[] v]
        {
            get { 
                TList<T> ret = new TList<T>();
                // Positions follow the mask, not the list: a mask longer than Count makes this[i]
                // throw, and a shorter one skips the trailing elements.
                for (int i = 0, count = v.Length; i < count; i++) if (v[i]) ret.Add(this[i]);
                return ret;
            }
        }

        public static implicit operator TList<T>(T[] L)
        {
            return new TList<T>(L);
        }

        public static implicit operator T[](TList<T> L)
        {
            return L.ToArray();
        }

        public static implicit operator T(TList<T> L)
        {
            // An empty list collapses to default(T), such as 0 for int.
            return L.Count > 0? L[0] : default(T);
        }

        public static TList<T> operator +(TList<T> L, TList<T> L2)
        {
            TList<T> Lc = new TList<T>(L);
            ListExt.AddRangeNoAlloc(Lc, L2);
            return Lc;
        }

        public static TList<T> operator +(TList<T> L, T[] L2)
        {
            TList<T> Lc = new TList<T>(L);
            ListExt.AddRangeNoAlloc(Lc, L2);
            return Lc;
        }

        public static TList<T> operator +(T[] L, TList<T> L2)
        {
            TList<T> Lc = new TList<T>(L);
            ListExt.AddRangeNoAlloc(Lc, L2);
            return Lc;
        }

        public static TList<T> operator -(TList<T> L, TList<T> L2)
        {
            TList<T> Lc = new TList<T>(L);
            // Every copy of a value present in L2 is removed, so {1,1,2} - {1} leaves {2}.
            Lc.RemoveAll(x => L2.Contains(x));
            return Lc;
        }

        public static TList<T> operator -(T[] L, TList<T> L2)
        {
            TList<T> Lc = new TList<T>(L);
            Lc.RemoveAll(x => L2.Contains(x));
            return Lc;
        }
        public static TList<T> operator -(TList<T> L, T[] L2)
        {
            TList<T> Lc = new TList<T>(L);
            Lc.RemoveAll(x => Array.IndexOf(L2, x) >= 0);
            return Lc;
        }

        public static TList<T> operator *(TList<T> L, int n)
        {
            TList<T> Lc = new TList<T>();
            // A zero or negative n skips the loop and returns an empty list.
            for(int i = 0 ;i < n ; i++) ListExt.AddRangeNoAlloc(Lc , L);
            return Lc;
        }

        public static TList<T> operator *(int n , TList<T> L)
        {
            TList<T> Lc = new TList<T>();
            for(int i = 0 ;i < n ; i++) ListExt.AddRangeNoAlloc(Lc , L);
            return Lc;
        }

		public void Test()
		{
			TList<int> v1 = new int[]{ 1 , 2 , 4 , 5 , 6 };// from array..
			// v1 * 5 holds 25 items, and the implicit conversion to int takes the first, so val is
			// 1.
			int val = v1 * 5; // to type..
		}

	}
}
