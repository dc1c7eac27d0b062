/*
 * Queue over a List where Dequeue advances a read cursor instead of removing items, so dequeued
 * items stay in the list until Clear. Size is the unread count, Count minus Current, and
 * SetCurrent moves the cursor directly.
 */
using System.Collections.Generic;

namespace DRALEBEX
{
    /// <summary>
    /// 队尾添加,队首删除.队尾添加空间  Capacity - Current;
    /// </summary>
    public class XQueue<T>:List<T>
    {
        /// <summary>
        /// 更新中的当前时间游标
        /// </summary>
        public int Current { get; private set; }

        public void SetCurrent(int cur)
        {
            Current = cur;
        }

        public XQueue(int capacity):base(capacity)
        {
        }
        public XQueue()
            : this(0)
        {
        }
        public void Enqueue(T item)
        {
            base.Add(item);
        }
        public T Peek()
        {
            // Peek does not check Empty, so call it only when Empty is false.
            return base[Current];
        }
        public bool Empty
        {
            get
            {
                return Current >= base.Count;
            }
        }
        public T Dequeue()
        {
            if (!Empty)
            {
                int cur = Current++;
                return base[cur];
            }
            // An empty queue returns default(T), which is null for reference types, instead of
            // throwing.
            return default(T);
        }
        public int Size
        {
            get
            {
                return base.Count - Current;
            }
        }
        public new void Clear()
        {
            base.Clear();
            Current = 0;
        }
    }
}
