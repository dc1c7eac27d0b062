/*
 * Holds incoming network commands per simulation frame and hands them out strictly in frame order.
 * MakeFrame creates an empty RecordList for a frame, each PushCmd overload encodes a command into
 * a pooled Record appended to that frame's list, and NextFrame removes and returns the list for
 * the frame after the head cursor. Records and lists come from pools on KernalCache and go back
 * through Release. A Record keeps its command as an op type plus encoded bytes, which it can write
 * to or read from a StreamTool and later decode and dispatch to EntityCmdCenter in Execute. The
 * tail, the last frame of the unbroken run received, lives in FrameInfo rather than in this
 * object.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace DRALEBEX
{
    public class FrameBuffer
    {
        /// <summary>
        /// A single command stored as its op type and its encoded bytes, so lists of mixed command
        /// types can be held, saved and replayed without keeping the command objects themselves.
        /// Instances are taken with Get and returned with Release, which also returns the byte
        /// stream.
        /// </summary>
        public class Record : IReleaseable
        {
            /// <summary>
            /// Op type codes. SaveDataToStream writes them into saved frame data and Execute
            /// switches on them, so changing an existing value makes previously written data decode
            /// as a different command.
            /// </summary>
            public const int MOVE = 1;
            public const int STOP = 2;
            public const int ATTACK = 3;
            public const int SKILL_CTRL = 5;
            public const int CHANGE_CARD = 6;
            public const int LEVEL_UP = 7;
            public const int RELOAD = 10;
            public const int CHANGE_LOCK_TYPE = 8;
            public const int ROTATE = 11;
            /// <summary>
            /// Scratch array shared by every Record and handed to StreamTool.CopyTo whenever bytes
            /// move between streams.
            /// </summary>
            static readonly byte[] sSwap = new byte[16];
            public static List<StreamTool> sStreamPool
            {
                get
                {
                    return KernalCache.Instance.FrameBuffer_Record_StreamPool;
                }
            }
            /// <summary>
            /// Pops the most recently returned stream from the shared pool, or creates a new
            /// StreamTool(16) when the pool is empty.
            /// </summary>
            static StreamTool GetStream()
            {
                int pot = sStreamPool.Count;
                if (pot <= 0)
                    return new StreamTool(16);

                StreamTool st = sStreamPool[pot - 1];
                sStreamPool.RemoveAt(pot - 1);

                return st;
            }

            /// <summary>
            /// The stream is cleared before pooling so the next record that takes it starts with no
            /// leftover bytes.
            /// </summary>
            static void PutStream(StreamTool st)
            {
                st.Clear();
                sStreamPool.Add(st);
            }

            /// <summary>
            /// Encoded command bytes; null while the record sits in the pool.
            /// </summary>
            public StreamTool mBuffer;
            /// <summary>
            /// One of the op type constants above; it selects the decoder in Execute.
            /// </summary>
            public int mOpType;

            public Record()
            {

            }

            public static XPool<Record> sPool
            {
                get
                {
                    return KernalCache.Instance.FrameBuffer_Record_Pool;
                }
            }
            /// <summary>
            /// Release leaves a record with no buffer, so Get attaches a pooled stream before
            /// handing the record out.
            /// </summary>
            public static Record Get()
            {
                Record r = sPool.Get();
                if (r.mBuffer == null)
                {
                    r.mBuffer = GetStream();
                }

                return r;
            }
            /// <summary>
            /// Returns the buffer to the stream pool first and then the record to the record pool;
            /// the record must not be used after this call.
            /// </summary>
            public void Release()
            {
                if (mBuffer != null)
                {
                    PutStream(mBuffer);
                    mBuffer = null;
                }
                sPool.Put(this);
            }

            /// <summary>
            /// Each InitFrom method sets the op type, rewinds the buffer to 0 so a reused record
            /// writes from its start, and encodes the command; returning this lets PushCmd chain
            /// the call after Record.Get().
            /// </summary>
            public Record InitFromChangeLockTypeCmd(CmdChangeLockType cmd)
            {
                mOpType = CHANGE_LOCK_TYPE;
                mBuffer.Position = 0;
                cmd.Encode(mBuffer.Out);
                return this;
            }

            public Record InitFromMoveCmd(CmdMove cmd)
            {
                mOpType = MOVE;
                mBuffer.Position = 0;
                cmd.Encode(mBuffer.Out);
                return this;
            }
            public Record InitFromStopCmd(CmdStop cmd)
            {
                mOpType = STOP;
                mBuffer.Position = 0;
                cmd.Encode(mBuffer.Out);
                return this;
            }
            public Record InitFromSkillCtrl(CmdSkillCtrl cmd)
            {
                mOpType = SKILL_CTRL;
                mBuffer.Position = 0;
                cmd.Encode(mBuffer.Out);
                return this;
            }
            public Record InitFromChangeCard(CmdChangeCard cmd)
            {
                mOpType = CHANGE_CARD;
                mBuffer.Position = 0;
                cmd.Encode(mBuffer.Out);
                return this;
            }
            public Record InitFromLevelUp(CmdLevelUp cmd)
            {
                mOpType = LEVEL_UP;
                mBuffer.Position = 0;
                cmd.Encode(mBuffer.Out);
                return this;
            }
            public Record InitFromReload(CmdReload cmd)
            {
                mOpType = RELOAD;
                mBuffer.Position = 0;
                cmd.Encode(mBuffer.Out);
                return this;
            }
            public Record InitFromRotate(CmdRotate cmd)
            {
                mOpType = ROTATE;
                mBuffer.Position = 0;
                cmd.Encode(mBuffer.Out);
                return this;
            }

            /// <summary>
            /// Writes the record as a 4-byte op type, then a 4-byte count read from BytesAvaliable
            /// with the buffer rewound to 0, then that many bytes. A record holding 12 encoded
            /// bytes adds 4 + 4 + 12 = 20 bytes to st; ReadDataFromStream reads the same layout
            /// back.
            /// </summary>
            public void SaveDataToStream(StreamTool st)
            {
                st.Out.Write(mOpType);

                mBuffer.Position = 0;
                int n = mBuffer.BytesAvaliable;
                st.Out.Write(n);

                mBuffer.CopyTo(st, n, sSwap);
            }

            /// <summary>
            /// Expects st to sit at the start of a block written by SaveDataToStream, and copies
            /// exactly count bytes so st ends at the next block.
            /// </summary>
            public void ReadDataFromStream(StreamTool st)
            {
                // Clearing first keeps bytes from the record's earlier command out of the new
                // data.
                mBuffer.Clear();
                BinaryReader reader = st.In;
                mOpType = reader.ReadInt32();
                int count = reader.ReadInt32();
                st.CopyTo(mBuffer, count, sSwap);
            }
            /// <summary>
            /// Decodes the stored bytes into a command borrowed from the matching KVDataPool pool,
            /// dispatches it to EntityCmdCenter and returns the command to its pool; an op type
            /// with no case does nothing. The buffer is rewound before each decode and the record
            /// is not released here, so Execute can run again on the same record.
            /// </summary>
            public void Execute(bool Record = false)
            {
                KVDataPool locDataPool = KernalCache.Instance.DataPool;

                switch (mOpType)
                {
                    case SKILL_CTRL:
                        {
                            XPool<CmdSkillCtrl> pool = locDataPool.CmdSkillCtrl_Pool;
                            CmdSkillCtrl cmd = pool.Get();
                            mBuffer.Position = 0;
                            cmd.Decode(mBuffer.In);
                            // Skill commands get SkillIndex2ID after decoding and before dispatch;
                            // the other types are dispatched as decoded.
                            cmd.SkillIndex2ID();

                            KernalCache.Instance.EntityCmdCenter.InvokeSkillCtrl(cmd);
                            pool.Put(cmd); cmd = null;
                        }
                        break;
                    case MOVE:
                        {
                            XPool<CmdMove> pool = locDataPool.CmdMove_Pool;
                            CmdMove cmd = pool.Get();
                            mBuffer.Position = 0;
                            cmd.Decode(mBuffer.In);

                            KernalCache.Instance.EntityCmdCenter.InvokeMove(cmd);

                            pool.Put(cmd);
                        }
                        break;
                    case STOP:
                        {
                            XPool<CmdStop> pool = locDataPool.CmdStop_Pool;
                            CmdStop cmd = pool.Get();
                            mBuffer.Position = 0;
                            cmd.Decode(mBuffer.In);
                            KernalCache.Instance.EntityCmdCenter.InvokeStop(cmd);
                            pool.Put(cmd);
                        }
                        break;
                    case RELOAD:
                        {
                            XPool<CmdReload> pool = locDataPool.CmdReload_Pool;
                            CmdReload cmd = pool.Get();
                            mBuffer.Position = 0;
                            cmd.Decode(mBuffer.In);
                            KernalCache.Instance.EntityCmdCenter.InvokdReload(cmd);
                            pool.Put(cmd);
                        }
                        break;
                    case LEVEL_UP:
                        {
                            XPool<CmdLevelUp> pool = locDataPool.CmdLevelUp_Pool;
                            CmdLevelUp cmd = pool.Get();
                            mBuffer.Position = 0;
                            cmd.Decode(mBuffer.In);
                            KernalCache.Instance.EntityCmdCenter.InvokdLevelUp(cmd);
                            pool.Put(cmd);
                        }
                        break;
                    case CHANGE_LOCK_TYPE:
                        {
                            XPool<CmdChangeLockType> pool = locDataPool.CmdChangeLockType_Pool;
                            CmdChangeLockType cmd = pool.Get();
                            mBuffer.Position = 0;
                            cmd.Decode(mBuffer.In);
                            KernalCache.Instance.EntityCmdCenter.InvokChangeLockType(cmd);
                            pool.Put(cmd);
                        }
                        break;
                    case ROTATE:
                        {
                            XPool<CmdRotate> pool = locDataPool.CmdRotate_Pool;

                            CmdRotate cmd = pool.Get();
                            mBuffer.Position = 0;
                            cmd.Decode(mBuffer.In);
                            KernalCache.Instance.EntityCmdCenter.InvokeRotate(cmd);
                            pool.Put(cmd);
                        }
                        break;
                }


            }
        }

        /// <summary>
        /// All commands received for one frame, in arrival order; frameId ties the list to its
        /// FrameMap slot and is saved with it.
        /// </summary>
        public class RecordList
        {
            public int frameId;
            public List<Record> mList = new List<Record>();

            /// <summary>
            /// Set once the list is back in the pool so a second Release does not put it there
            /// twice; Get clears it.
            /// </summary>
            private bool mInPool;

            public byte MD5_Value;
            public byte MD5_Size;
            public byte MD5_Size2;

            public RecordList()
            {
            }

            public static XPool<FrameBuffer.RecordList> sPool
            {
                get
                {
                    return KernalCache.Instance.FrameBuffer_RecordList_Pool;
                }
            }
            public static RecordList Get()
            {
                FrameBuffer.RecordList rl = sPool.Get();
                rl.mInPool = false;
                return rl;
            }
            /// <summary>
            /// Releases every record, empties the list, then pools the list itself at most once.
            /// </summary>
            public void Release()
            {
                int c = mList.Count;

                for (int i = 0; i < c; i++)
                {
                    mList[i].Release();
                }
                mList.Clear();

                if (!mInPool)
                {
                    mInPool = true;
                    sPool.Put(this);
                }
            }

            /// <summary>
            /// Layout: 4-byte frameId, 4-byte record count, then each record as written by
            /// Record.SaveDataToStream. Frame 42 holding two records of 12 encoded bytes each takes
            /// 8 + 20 + 20 = 48 bytes.
            /// </summary>
            public void SaveToStream(StreamTool st)
            {
                BinaryWriter writer = st.Out;
                writer.Write(frameId);
                int count = mList.Count;
                writer.Write(count);
                for (int i = 0; i < count; i++)
                {
                    Record r = mList[i];
                    r.SaveDataToStream(st);
                }
            }

            /// <summary>
            /// Only fills an empty list: if it already holds records it returns without reading and
            /// st does not move. Each record comes from Record.Get, so it has a buffer to read
            /// into.
            /// </summary>
            public void ReadFromStream(StreamTool st)
            {
                if (mList.Count != 0)
                    return;
                BinaryReader reader = st.In;
                frameId = reader.ReadInt32();
                int count = reader.ReadInt32();
                for (int i = 0; i < count; i++)
                {
                    Record r = Record.Get();
                    r.ReadDataFromStream(st);
                    mList.Add(r);
                }
            }
        }

        /// <summary>
        /// avoid being gc.collected
        /// </summary>
        public class FrameMap
        {
            /// <summary>
            /// Slots are indexed directly by frame number, so only frames 0 to 65534 can be stored.
            /// mExists marks that a frame was added and mVec holds its list.
            /// </summary>
            public bool[] mExists = new bool[65535];
            public RecordList[] mVec = new RecordList[65535];

            public FrameMap()
            {
                Count = 0;
            }

            /// <summary>
            /// Every access checks this, so frames outside the array range count as absent and are
            /// ignored.
            /// </summary>
            bool InRange(int frame)
            {
                return frame >= 0 && frame < mExists.Length && frame < mVec.Length;
            }

            /// <summary>
            /// The first add wins: a frame that already exists keeps its list and Count is
            /// unchanged.
            /// </summary>
            public void Add(int frame, RecordList L)
            {
                if (!InRange(frame))
                    return;
                if (!mExists[frame])
                {
                    mExists[frame] = true;
                    mVec[frame] = L;
                    ++Count;
                }
            }

            /// <summary>
            /// Only the list slot is cleared; mExists stays set, so ContainsKey stays true for the
            /// frame and TryGetValue then yields null.
            /// </summary>
            public void Remove(int frame)
            {
                if (!InRange(frame))
                    return;
                if (mVec[frame] != null)
                {
                    mVec[frame] = null;
                    --Count;
                }
            }

            public bool TryGetValue(int frame, out RecordList L)
            {
                if (InRange(frame) && mExists[frame])
                {
                    L = mVec[frame];
                    return true;
                }
                else
                {
                    L = null;
                    return false;
                }

            }

            /// <summary>
            /// Returns null for out-of-range frames and for frames never added or already removed.
            /// </summary>
            public RecordList this[int frame]
            {
                get
                {
                    if (!InRange(frame))
                        return null;
                    return mVec[frame];
                }
            }

            public bool ContainsKey(int frame)
            {
                return InRange(frame) && mExists[frame];
            }

            public int Count { get; private set; }
        }
        public bool mStopLogUpload;
        /// <summary>
        /// Last frame handed out by NextFrame; the next call looks for mHead + 1.
        /// </summary>
        int mHead = 0;
        public FrameMap mMap = new FrameMap();

        public FrameBuffer()
        {
        }

        public void DoTest()
        {
        }
        public bool ContainsFrame(int frameID)
        {
            return mMap.ContainsKey(frameID);
        }

        /// <summary>
        /// Frames are consumed strictly in order. With mHead at 10 the call returns frame 11's list
        /// and sets mHead to 11, but if frame 11 does not exist it returns null and mHead stays at
        /// 10 until it does. The returned list is removed from the map, which no longer references
        /// it.
        /// </summary>
        public RecordList NextFrame()
        {
            if (!mMap.ContainsKey(mHead + 1))
                return null;
            ++mHead;
            RecordList ret = mMap[mHead];
            mMap.Remove(mHead);

            return ret;
        }

        /// <summary>
        /// Returns null when the frame was never made or has already been taken by NextFrame.
        /// </summary>
        RecordList GetList(int frame)
        {
            RecordList ret = null;
            if (!mMap.TryGetValue(frame, out ret))
            {
            }
            return ret;
        }

        /// <summary>
        /// Each PushCmd overload appends the command to the list for pack.frame_id. When that frame
        /// has no list the command is dropped without error, so MakeFrame must run for the frame
        /// first.
        /// </summary>
        public void PushCmd(CmdChangeLockType cmd, UdpServerPackHead pack)
        {
            int frame = pack.frame_id;
            RecordList rl = GetList(frame);
            if (rl == null)
                return;
            rl.mList.Add(Record.Get().InitFromChangeLockTypeCmd(cmd));
        }

        public void PushCmd(CmdMove cmd, UdpServerPackHead pack)
        {
            int frame = pack.frame_id;
            RecordList rl = GetList(frame);
            if (rl == null)
                return;
            rl.mList.Add(Record.Get().InitFromMoveCmd(cmd));
        }
        public void PushCmd(CmdStop cmd, UdpServerPackHead pack)
        {
            int frame = pack.frame_id;
            RecordList rl = GetList(frame);
            if (rl == null)
                return;
            rl.mList.Add(Record.Get().InitFromStopCmd(cmd));
        }
        public void PushCmd(CmdSkillCtrl cmd, UdpServerPackHead pack)
        {
            int frame = pack.frame_id;
            RecordList rl = GetList(frame);
            if (rl == null)
                return;
            rl.mList.Add(Record.Get().InitFromSkillCtrl(cmd));
        }
        public void PushCmd(CmdChangeCard cmd, UdpServerPackHead pack)
        {
            int frame = pack.frame_id;
            RecordList rl = GetList(frame);
            if (rl == null)
                return;
            rl.mList.Add(Record.Get().InitFromChangeCard(cmd));
        }
        public void PushCmd(CmdLevelUp cmd, UdpServerPackHead pack)
        {
            int frame = pack.frame_id;
            RecordList rl = GetList(frame);
            if (rl == null)
                return;
            rl.mList.Add(Record.Get().InitFromLevelUp(cmd));
        }
        public void PushCmd(CmdReload cmd, UdpServerPackHead pack)
        {
            int frame = pack.frame_id;
            RecordList rl = GetList(frame);
            if (rl == null)
                return;
            rl.mList.Add(Record.Get().InitFromReload(cmd));
        }
        public void PushCmd(CmdRotate cmd, UdpServerPackHead pack)
        {
            int frame = pack.frame_id;
            RecordList rl = GetList(frame);
            if (rl == null)
                return;
            rl.mList.Add(Record.Get().InitFromRotate(cmd));
        }

        //创建一个新的帧容器
        public bool MakeFrame(int frame)
        {
            // Returns false and creates nothing when the frame already exists, and that includes a
            // frame NextFrame has taken, because Remove leaves the frame marked.
            if (mMap.ContainsKey(frame) == false)
            {
                RecordList list = RecordList.Get();
                list.frameId = frame;
                mMap.Add(frame, list);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Moves the read cursor directly; the next NextFrame looks for head + 1.
        /// </summary>
        public void SetHead(int head)
        {
            mHead = head;
        }

        /// <summary>
        /// Moves the tail, stored in FrameInfo through mTail, to the last frame of the unbroken run
        /// of existing frames. The scan starts one below the current tail (never below 1) and walks
        /// up while frames exist: with tail 5 and frames 4 to 8 present it stops at 9 and sets the
        /// tail to 8. If the starting frame is missing, the tail becomes one below it, so with tail
        /// 5 and frame 4 absent it drops to 3 before the clamps below.
        /// </summary>
        public void MarkTail()
        {
            int tail = mTail - 1;
            if (tail <= 0)
            {
                tail = 1;
            }
            while (true)
            {
                if (mMap.ContainsKey(tail))
                {
                    ++tail;
                    continue;
                }
                break;
            }

            mTail = tail - 1;

            if (mTail < 0)
            {
                mTail = 0;
            }
            // The tail is never left behind the frame currently being simulated.
            if (mTail < FrameInfo.CurFrame)
            {
                mTail = FrameInfo.CurFrame;
            }
        }
        public void SetTail(int tail)
        {
            mTail = tail;
        }

        /// <summary>
        /// Backed by FrameInfo's last received frame, so SetTail, MarkTail and LastFrame read and
        /// write state shared with FrameInfo.
        /// </summary>
        private int mTail
        {
            get
            {
                return FrameInfo.LastRecvFrame;
            }

            set
            {
                FrameInfo.SetLastRecvFrame(value);
            }
        }

        public int LastFrame
        {
            get
            {
                return mTail;
            }
        }

        /// <summary>
        /// Debug summary of the tail, the count of stored frames and the head.
        /// </summary>
        public override string ToString()
        {
            return "tail:" + mTail + " N:" + mMap.Count + " S:" + mHead;
        }
    }
}
