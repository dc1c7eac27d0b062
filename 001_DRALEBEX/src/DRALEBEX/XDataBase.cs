/*
 * Declares a file-backed store whose descriptor classes share the owner's FileStream, BinaryReader
 * and BinaryWriter through a parent link. FileDesc holds a header of page ids and positions that
 * it encodes at the start of the file. PageDesc and BlockDesc hold a parent link and forward the
 * same three accessors. Each descriptor needs SetParent before any stream accessor is used,
 * because the accessors dereference mParent.
 */
using System;
using System.IO;

namespace DRALEBEX
{
    public class XDataBase : IDisposable
    {
        public const int BLOCK_SIZE = 1024;

        private bool mDisposed = false;

        public FileStream mFileStream { get; private set; }

        public BinaryReader mReader { get; private set; }

        public BinaryWriter mWritter { get; private set; }

        /// <summary>
        /// Records the disposed state and nothing else; repeated calls have no further effect.
        /// </summary>
        public void Dispose()
        {
            if (!mDisposed)
            {
                mDisposed = true;
            }
        }

        public class FileDesc : IEncodable
        {
            private FileDesc()
            {
            }

            /// <summary>
            /// Both arrays get maxPages slots, all zero, matching the count Encode writes.
            /// </summary>
            public FileDesc(int maxPages)
            {
                MaxPageCount = maxPages;
                IdOfPages = new int[maxPages];
                PosOfPages = new int[maxPages];
            }

            public XDataBase mParent { get; private set; }

            public void SetParent(XDataBase parent)
            {
                mParent = parent;
            }

            /// <summary>
            /// These accessors read through mParent on each call, so they follow whatever stream
            /// the parent holds at that moment.
            /// </summary>
            public FileStream mStream
            {
                get { return mParent.mFileStream; }
            }

            public BinaryWriter mWritter
            {
                get { return mParent.mWritter; }
            }

            public BinaryReader mReader
            {
                get { return mParent.mReader; }
            }

            public int LastPos { get; set; }

            public int LastPage { get; set; }

            public int MaxPageCount { get; private set; }

            public int[] IdOfPages { get; private set; }

            public int[] PosOfPages { get; private set; }

            public void Decode(BinaryReader In)
            {
                // Moves the parent's stream to offset 0 first, so that when In reads that same
                // stream the header comes from the start of the file.
                mStream.Position = 0;
                LastPage = In.ReadInt32();
                MaxPageCount = In.ReadInt32();
                // Arrays are kept when their length already matches the stored count and
                // reallocated otherwise. For example, a FileDesc(4) that reads a header with a
                // count of 6 gets new 6-slot arrays.
                if (IdOfPages == null || IdOfPages.Length != MaxPageCount)
                {
                    IdOfPages = new int[MaxPageCount];
                }
                if (PosOfPages == null || PosOfPages.Length != MaxPageCount)
                {
                    PosOfPages = new int[MaxPageCount];
                }
                for (int i = 0; i < MaxPageCount; i++)
                {
                    IdOfPages[i] = In.ReadInt32();
                }
                for (int i = 0; i < MaxPageCount; i++)
                {
                    PosOfPages[i] = In.ReadInt32();
                }
            }

            /// <summary>
            /// Header layout: LastPage, MaxPageCount, then every id, then every position, all
            /// 4-byte integers. With 3 pages that is 4 + 4 + 12 + 12 = 32 bytes.
            /// </summary>
            public void Encode(BinaryWriter Out)
            {
                mStream.Position = 0;
                Out.Write(LastPage);
                Out.Write(MaxPageCount);
                for (int i = 0, imax = IdOfPages.Length; i < imax; i++)
                {
                    var id = IdOfPages[i];
                    Out.Write(id);
                }
                for (int i = 0, imax = PosOfPages.Length; i < imax; i++)
                {
                    var pos = PosOfPages[i];
                    Out.Write(pos);
                }
            }
        }

        public class PageDesc
        {
            public int mPos;
            public int mTotalSize;
            public int mNext = -1;
            public int mPrev = -1;

            public XDataBase mParent { get; private set; }

            public void SetParent(XDataBase parent)
            {
                mParent = parent;
            }

            public FileStream mStream
            {
                get { return mParent.mFileStream; }
            }

            public BinaryWriter mWritter
            {
                get { return mParent.mWritter; }
            }

            public BinaryReader mReader
            {
                get { return mParent.mReader; }
            }
        }

        public class BlockDesc
        {
            public XDataBase mParent { get; private set; }

            public void SetParent(XDataBase parent)
            {
                mParent = parent;
            }

            public FileStream mStream
            {
                get { return mParent.mFileStream; }
            }

            public BinaryWriter mWritter
            {
                get { return mParent.mWritter; }
            }

            public BinaryReader mReader
            {
                get { return mParent.mReader; }
            }
        }
    }
}
