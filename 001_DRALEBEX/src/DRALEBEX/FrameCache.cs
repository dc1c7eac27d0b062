/*
 * Persists received frame lists, keyed by a game ID, to a file under the application's persistent
 * data path, and reads back the previous run's data. On creation the existing data file is copied
 * to a second file: the writer keeps appending to the original while Reader reads the copy, so
 * reading and writing never share a file. Each file is a 16-byte Head followed by concatenated
 * RecordList blocks. Frames are buffered in memory and written in batches of 160, and each batch
 * is followed by a head rewrite and a flush.
 */
using System;
using System.IO;

namespace DRALEBEX
{
    public class FrameCache : IDisposable
    {
        public const string FOLDER = "FrameCache";
        public static readonly string PREFIX = UnityEngine.Application.persistentDataPath + "/" + FOLDER + "/";
        public static readonly string FIlE_NAME = PREFIX + "Data.txt";
        public static readonly string FIlE_NAME_COPY = PREFIX + "DataCopy.txt";

        /// <summary>
        /// Frames in the current memory batch; reset to 0 each time a batch is written.
        /// </summary>
        int mCacheFrameCount;
        Reader mReader;
        public const int FRAMES_PER_BATCH = 160;
        bool mDisposed;
        /// <summary>
        /// Scratch array passed to CopyTo when a batch moves into the file stream.
        /// </summary>
        byte[] mSwap = new byte[1024];

        private FrameCache(ulong gameID)
        {
            if (!Directory.Exists(PREFIX))
            {
                Directory.CreateDirectory(PREFIX);
            }

            if (File.Exists(FIlE_NAME))
            {
                // The old copy is deleted first because File.Copy without an overwrite flag throws
                // when the target exists.
                if (File.Exists(FIlE_NAME_COPY))
                {
                    File.Delete(FIlE_NAME_COPY);
                }
                File.Copy(FIlE_NAME, FIlE_NAME_COPY);
            }


            mFileCache = new StreamTool(FIlE_NAME, true);
            mHead = new Head();
            mHead.Decode(mFileCache);

            // When the stored game ID differs from gameID, the file is cleared and a fresh head
            // with no frames and no data is written and flushed, discarding the old frames.
            bool match = mHead.mGameID == gameID;
            if (!match)
            {
                mFileCache.Clear();
                mHead.SetGameID(gameID);
                mHead.SetFramesCount(0);
                mHead.SetDataSize(0);
                mHead.Encode(mFileCache);
                //只同步帧头
                mFileCache.Flush();
            }


            mMemoryCache = new StreamTool(65536);


            mReader = new Reader();

            // The reader has opened the copy, which still holds the previous contents, so on a
            // mismatch its total is forced to 0.
            if (!match)
            {
                mReader.SetTotalFrames(0);
            }
        }

        /// <summary>
        /// Frames with an ID below the count already written to the file are refused with false;
        /// any other list is appended to the memory batch and true is returned. Dispose does not
        /// write a partial batch, so frames reach the file only when a batch fills.
        /// </summary>
        public bool Write(FrameBuffer.RecordList L)
        {
            bool ret = false;
            int frameID = L.frameId;
            if (frameID < mHead.mFramesCount)
            {
                return ret;
            }

            ++mCacheFrameCount;
            L.SaveToStream(mMemoryCache);

            if (mCacheFrameCount >= FRAMES_PER_BATCH)
            {
                // The frame count grows by the batch size, so it counts accepted calls rather than
                // frame IDs.
                int totalFrames = mHead.mFramesCount + FRAMES_PER_BATCH;
                mHead.SetFramesCount(totalFrames);

                mMemoryCache.Position = 0;
                int needSave = mMemoryCache.BytesAvaliable;

                int needSaveDataSize = mHead.mDataSize + needSave;
                // Batch bytes go right after the existing data: with 4000 bytes already stored the
                // batch starts at 16 + 4000 = 4016, and the head is then rewritten at 0 with the
                // new size.
                int needSaveFileLength = mHead.mDataSize + 16;//Head.SIZE
                mHead.SetDataSize(needSaveDataSize);

                mMemoryCache.Position = 0;
                mFileCache.Position = needSaveFileLength;
                mMemoryCache.CopyTo(mFileCache, needSave, mSwap);

                mFileCache.Position = 0;
                mHead.Encode(mFileCache);

                mMemoryCache.Clear();
                mCacheFrameCount = 0;
                mFileCache.Flush();
            }
            ret = true;
            return ret;
        }

        public Reader GetReader()
        {
            return mReader;
        }

        public static FrameCache Create(ulong gameID)
        {
            return new FrameCache(gameID);
        }
        public StreamTool mMemoryCache { get; private set; }
        public StreamTool mFileCache { get; private set; }
        public Head mHead { get; private set; }

        ~FrameCache()
        {
            Dispose();
        }
        /// <summary>
        /// Runs once, guarded by mDisposed; the finalizer calls it too. It disposes the memory
        /// stream, the file stream and the reader.
        /// </summary>
        public void Dispose()
        {
            if (!mDisposed)
            {
                mDisposed = true;
                if (mMemoryCache != null)
                {
                    mMemoryCache.Dispose();
                    mMemoryCache = null;
                }

                if (mFileCache != null)
                {
                    mFileCache.Dispose();
                    mFileCache = null;
                }

                if (mReader != null)
                {
                    mReader.Dispose();
                    mReader = null;
                }
            }
        }
        /// <summary>
        /// Sequential reader over the copy made at construction, positioned just past the head.
        /// </summary>
        public class Reader : IDisposable
        {
            public int mFramesRead { get; private set; }
            Head mHeadInfo;


            public Reader()
            {
                mStream = new StreamTool(FIlE_NAME_COPY, true);

                mHeadInfo = new Head();
                mHeadInfo.Decode(mStream);
                mStream.Position = Head.SIZE;

                mFramesRead = 0;
                mTotalFrames = mHeadInfo.mFramesCount;
            }
            ~Reader()
            {
                Dispose();
            }


            public StreamTool mStream { get; private set; }


            /// <summary>
            /// Reads the next stored list into L whatever frameID is; frameID only bounds the call
            /// by the copy's frame count and raises mFramesRead. Callers must ask for frames in the
            /// order they were saved, and L must be empty or nothing is read.
            /// </summary>
            public bool ReadFrame(FrameBuffer.RecordList L, int frameID)
            {
                bool ret = false;

                if (frameID > mHeadInfo.mFramesCount)
                {
                    return ret;
                }

                if (frameID > mFramesRead)
                {
                    mFramesRead = frameID;
                }

                L.ReadFromStream(mStream);

                ret = true;
                return ret;
            }

            public int mTotalFrames { get; private set; }
            public void SetTotalFrames(int count)
            {
                mTotalFrames = count;
            }

            bool mDisposed;
            public void Dispose()
            {
                if (!mDisposed)
                {
                    mDisposed = true;
                    if (mStream != null)
                    {
                        mStream.Dispose();
                        mStream = null;
                    }
                }
            }
        }

        /// <summary>
        /// Fixed 16-byte file header at offset 0: an 8-byte game ID, a 4-byte frame count and a
        /// 4-byte data size.
        /// </summary>
        public class Head
        {
            public const int SIZE = 16;
            public ulong mGameID { get; private set; }
            public void SetGameID(ulong gameID)
            {
                mGameID = gameID;
            }

            public int mFramesCount { get; private set; }
            public void SetFramesCount(int framesCount)
            {
                mFramesCount = framesCount;
            }

            public int mDataSize { get; private set; }
            public void SetDataSize(int dataSize)
            {
                mDataSize = dataSize;
            }

            //16字节大小
            public void Encode(StreamTool st)
            {
                st.Position = 0;
                BinaryWriter writer = st.Out;

                writer.Write(mGameID);
                writer.Write(mFramesCount);
                writer.Write(mDataSize);
            }

            /// <summary>
            /// A stream shorter than SIZE, such as a new file, decodes as a head with every field
            /// zero instead of throwing.
            /// </summary>
            public void Decode(StreamTool st)
            {
                if (st.BytesAvaliable >= SIZE)
                {
                    st.Position = 0;

                    BinaryReader reader = st.In;
                    mGameID = reader.ReadUInt64();
                    mFramesCount = reader.ReadInt32();
                    mDataSize = reader.ReadInt32();
                }
                else
                {
                    mGameID = 0;
                    mFramesCount = 0;
                    mDataSize = 0;
                }
            }
        }
    }
}
