using System.Collections.Generic;

namespace DRALEBEX
{
    /// <summary>
    /// A doubly linked ring round a sentinel: walk it from Begin while it != End. Nodes come from
    /// the pool given to the constructor, when there is one, and go back to it when removed.
    /// </summary>
    public class XLinkedList<T>
    {
        public class XListNode
        {
            public T Value;
            public XListNode Next;
            public XListNode Prev;
        }

        readonly XListNode mHead = new XListNode();
        readonly XPool<XListNode> mNodePool;
        int mCount;

        public XLinkedList(XPool<XListNode> nodePool)
        {
            mNodePool = nodePool;
            mHead.Next = mHead;
            mHead.Prev = mHead;
        }

        public int Count
        {
            get { return mCount; }
        }

        public XListNode Begin
        {
            get { return mHead.Next; }
        }

        public XListNode End
        {
            get { return mHead; }
        }

        /// <summary>
        /// The last node, or End when the list is empty.
        /// </summary>
        public XListNode LastNode
        {
            get { return mHead.Prev; }
        }

        public void Add(T item)
        {
            XListNode node = mNodePool != null ? mNodePool.Get() : new XListNode();
            node.Value = item;
            node.Prev = mHead.Prev;
            node.Next = mHead;
            mHead.Prev.Next = node;
            mHead.Prev = node;
            mCount++;
        }

        public void RemoveAt(XListNode node)
        {
            if (node == mHead || node.Next == null)
            {
                return;
            }
            node.Prev.Next = node.Next;
            node.Next.Prev = node.Prev;
            node.Next = null;
            node.Prev = null;
            node.Value = default(T);
            mCount--;
            if (mNodePool != null)
            {
                mNodePool.Put(node);
            }
        }

        public void Clear()
        {
            while (mHead.Next != mHead)
            {
                RemoveAt(mHead.Next);
            }
        }
    }
}
