/*
 * Carries frame-stamped commands. AddCmd serializes a frame number, a type and an optional payload
 * into a pooled stream and adds it to CmdCache. Receive, under a lock on this, drains from mQueue
 * every stream whose frame is at or before the given frame. It dispatches each drained stream to
 * the handlers registered for its type. Afterwards the streams are either dropped through Dispose
 * or cleared and returned to mStreamPool.
 */
using UnityEngine;
using System.Collections.Generic;


namespace DRALEBEX
{
    public class AsyncEventPipe_Frame : AsyncEventPipe
    {
        public AsyncEventPipe_Frame(int QueueLimit) : base(QueueLimit)
        {
        }

        /// <summary>
        /// Stream layout is int frame, int type, then the payload when data is non-null; Position
        /// is rewound so readers start at the frame.
        /// </summary>
        public void AddCmd(int Frame, int type, IEncodable data=null)
        {
            StreamTool st = CacheStreamPool.Get();
            st.Clear();
            st.Out.Write(Frame);
            st.Out.Write(type);

            if (null != data)
            {
                data.Encode(st.Out);
            }

            st.Position = 0;
            CmdCache.Add(st);
        }

        public int Receive(int Frame)
        {
            if (null == mTempList)
            {
                mTempList = new List<StreamTool>();
            }
            else
            {
                mTempList.Clear();
            }

            int ret = 0;

            lock (this)
            {
                // Only the front entry is examined, so draining stops at the first later frame:
                // with queued frames 3, 5, 4 and Frame 4, only the 3 is taken and 4 waits behind
                // 5.
                while (mQueue.Count > 0)
                {
                    StreamTool r = mQueue.Peek();
                    r.Position = 0;
                    int f = r.In.ReadInt32();

                    r.Position = 0;
                    if (Frame >= f)
                    {
                        StreamTool front = mQueue.Dequeue();
                        mTempList.Add(front);
                    }
                    else
                    {
                        break;
                    }
                }
            }

            ret = mTempList.Count;

            int count = mTempList.Count;
            for(int i=0;i<count;i++)
            {
                StreamTool m = mTempList[i];
                m.Position = 0;
                m.In.ReadInt32();
                int type = m.In.ReadInt32();

                // index marks where the payload starts; each handler is rewound to it so one
                // handler's reads do not shift the next handler's starting point.
                int index = m.Position;
                mInLoop = true;
                XFragmentList<Handler> Cache = GetHandlerList(type);
                for (int j=0;j<Cache.Count;j++)
                {
                    var p = Cache[j];
                    if (null != p)
                    {
                        m.Position = index;
                        p(type, m.In);
                    }
                }

                if(Cache.DeleteCount > 0)
                {
                    Cache.Flush();
                }
                

                mInLoop = false;
            }

            if (mCanDispose)
            {
                Dispose();
            }
            else
            {
                lock (this)
                {
                    int length = mTempList.Count;
                    for (int i=0;i<length;i++)
                    {
                        StreamTool m = mTempList[i];
                        m.Clear();
                        mStreamPool.Put(m);
                    }
                }
            }

            return ret;
        }
    }


}
