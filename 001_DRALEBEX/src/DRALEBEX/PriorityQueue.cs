/*
 * Array-backed binary heap ordered by mCmp, with the element that compares greatest at index 0.
 * Push appends and sifts up. Pop takes the root, moves the last element there and sifts down.
 * Clear only resets Count and leaves old references in the array.
 */
using System;

namespace DRALEBEX
{
    /// <summary>
    /// 二叉堆 PriorityQueue
    /// </summary>
    public class PriorityQueue<T>
    {
        private Comparison<T> mCmp;
        private T[] mBinaryHeap;
        public int Count;
        public void Clear()
        {
            Count = 0;
        }
        public void Push(T v)
        {
            if (Count >= mBinaryHeap.Length)
            {
                // Growth doubles the current count; e.g. a full array of 8 becomes 16.
                Array.Resize<T>(ref mBinaryHeap, Count + Count);
            }
            mBinaryHeap[Count] = v;
            MakeHeapSiftUp(Count++);
        }
        public T Pop()
        {
            T v = Top();
            mBinaryHeap[0] = mBinaryHeap[--Count];
            if (Count > 0)
            {
                MakeHeapSiftDown(0);
            }
            return v;
        }
        public T Top()
        {
            if (Count > 0) return mBinaryHeap[0];
            return default(T);
        }
        /// <summary>
        /// 上滤操作
        /// </summary>
        private void MakeHeapSiftUp(int n)
        {
            T p = mBinaryHeap[n];
            // The parent of n is (n-1)/2, so indexes 5 and 6 both have parent 2. The moving value
            // waits in p and is written once, at its final slot.
            for (int parent = (n - 1) / 2; n > 0 && mCmp(p, mBinaryHeap[parent]) > 0; n = parent, parent = (n - 1) / 2)
            {
                mBinaryHeap[n] = mBinaryHeap[parent];
            }
            mBinaryHeap[n] = p;
        }
        /// <summary>
        /// 下滤操作
        /// </summary>
        private void MakeHeapSiftDown(int n)
        {
            T p = mBinaryHeap[n];
            // The children of n are 2n+1 and 2n+2. Taking the larger child keeps the root the
            // greatest.
            for (int c = n + n + 1; c < Count; c = n + n + 1)
            {
                if (c + 1 < Count && mCmp(mBinaryHeap[c + 1], mBinaryHeap[c]) > 0)
                    ++c;
                // On a tie the descent stops.
                if (mCmp(p, mBinaryHeap[c]) >= 0)
                    break;
                mBinaryHeap[n] = mBinaryHeap[c];
                n = c;
            }

           mBinaryHeap[n] = p;
        }

    }
}
