/*
 * Recycles byte arrays through a first-fit free list: AllocateBuffer returns the first pooled
 * array at least as long as the request, or a new one, and PutBuffer adds arrays back.
 * InitMagicDominoes sets the two bounds that NeedAllocateCacheMemory tests against.
 */
using System;
using System.Collections.Generic;

namespace DRALEBEX
{
    public class KernalAllocator : IKernalAllocator, ICoreComponent, IDisposable
    {
        uint mOrigin;
        uint mMaxSize;

        List<byte[]> mFreeList = new List<byte[]>();
        bool mDisposed;
      

        public KernalAllocator()
        {
            // Builds nine nodes with StepID 2 through 512, each pointing at the node made before
            // it, then points the last node at the first.
            mJumpList = new HashNode(null, 1);
            HashNode l = mJumpList;
            for (int i = 0, j = 8; i < j; i++)
            {
                HashNode n = new HashNode(l, i + 2);
                l = n;
            }
            l.SetNext(mJumpList);
        }

        public class HashNode
        {
            public const int MAX_STEP = 8;


            public int StepID
            {
                get;
                private set;
            }

            public HashNode Next;

            public HashNode(HashNode next, int pow)
            {
                this.Next = next;
                int qzc = 1;
                while (pow > 0)
                {
                    qzc = qzc << 1;
                    pow--;
                }
                this.StepID = qzc;
            }

            public void SetNext(HashNode next)
            {
                this.Next = next;
            }
        }



        HashNode mJumpList;

        long mSeed = long.MaxValue;
        /// <summary>
        /// A pooled array may be longer than size: asking for 100 can return a pooled 256-byte
        /// array, and its old contents are not cleared.
        /// </summary>
        public byte[] AllocateBuffer(int size)
        {
            for (int pos = 0, count = mFreeList.Count; pos < count; pos++)
            {
                var item = mFreeList[pos];
                if (item.Length >= size)
                {
                    mFreeList.RemoveAt(pos);
                    return item;
                }
            }
            return new byte[size];
        }

        public void PutBuffer(byte[] buffer)
        {
            mFreeList.Add(buffer);
        }

        public void Dispose()
        {
            if (mDisposed)
            {
                return;
            }
            mDisposed = true;
            mFreeList = null;
        }

        public void InitMagicDominoes(uint origin, uint maxSize)
        {
            mOrigin = origin;
            mMaxSize = maxSize;
        }


        /// <summary>
        /// True only when size is at least mOrigin, above mMaxSize and below 262144. With origin 64
        /// and max 1024, 2048 gives true, while 512 and 300000 give false.
        /// </summary>
        public bool NeedAllocateCacheMemory(int size)
        {
            if (size < mOrigin)
            {
                return false;
            }
            else
            {
                if (size > mMaxSize)
                {
                    return size < 262144;
                }
                return false;
            }
        }

        private void SetJumpPos()
        {
            while (mSeed > 0)
            {
                mSeed--;
                mJumpList = mJumpList.Next;
            }
        }
    }
}
