namespace DRALEBEX
{
    /// <summary>
    /// Binary heap over a fixed array whose top is the item that compares greatest; each item
    /// keeps its slot in HeapIndex so UpdateItem can move it up after its key improved.
    /// </summary>
    public class Heap<T> where T : class, IHeapItem<T>
    {
        readonly T[] mItems;
        int mCount;

        public Heap(int maxHeapSize)
        {
            mItems = new T[maxHeapSize];
        }

        public int Count
        {
            get { return mCount; }
        }

        public void Add(T item)
        {
            // The item goes into the last slot and moves up from there. mCount grows only
            // afterwards. Adding past maxHeapSize throws IndexOutOfRangeException.
            item.HeapIndex = mCount;
            mItems[mCount] = item;
            SortUp(item);
            mCount++;
        }

        public T RemoveFirst()
        {
            // On an empty heap, mCount becomes -1 and the next index throws.
            T first = mItems[0];
            mCount--;
            // The last item refills the root. With one item left, it overwrites itself and the
            // slot is then cleared.
            mItems[0] = mItems[mCount];
            mItems[0].HeapIndex = 0;
            mItems[mCount] = default(T);
            if (mCount > 0)
            {
                SortDown(mItems[0]);
            }
            return first;
        }

        /// <summary>
        /// This only moves the item up, so it is only correct after the item's priority has risen.
        /// </summary>
        public void UpdateItem(T item)
        {
            SortUp(item);
        }

        /// <summary>
        /// Slots are nulled so the heap keeps no references. Items keep their old HeapIndex.
        /// </summary>
        public void Clear()
        {
            for (int i = 0; i < mCount; i++)
            {
                mItems[i] = default(T);
            }
            mCount = 0;
        }

        void SortDown(T item)
        {
            while (true)
            {
                int left = item.HeapIndex * 2 + 1;
                int right = left + 1;
                if (left >= mCount)
                {
                    return;
                }
                int swapIndex = left;
                // Taking the larger child keeps the parent at least as great as both children.
                if (right < mCount && mItems[left].CompareTo(mItems[right]) < 0)
                {
                    swapIndex = right;
                }
                if (item.CompareTo(mItems[swapIndex]) >= 0)
                {
                    return;
                }
                Swap(item, mItems[swapIndex]);
            }
        }

        void SortUp(T item)
        {
            while (item.HeapIndex > 0)
            {
                // The parent of slot i is (i-1)/2. For example, slots 3 and 4 both have parent 1.
                T parent = mItems[(item.HeapIndex - 1) / 2];
                if (item.CompareTo(parent) <= 0)
                {
                    return;
                }
                Swap(item, parent);
            }
        }

        void Swap(T a, T b)
        {
            // Both slots are written before the indices are exchanged, because each write reads
            // the old HeapIndex.
            mItems[a.HeapIndex] = b;
            mItems[b.HeapIndex] = a;
            int ia = a.HeapIndex;
            a.HeapIndex = b.HeapIndex;
            b.HeapIndex = ia;
        }
    }
}
