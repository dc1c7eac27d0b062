/*
 * Holds the ping state of one server: its address, its probe schedule, the sequence numbers, the
 * latest delay, a queue of the last eight samples and bucketed statistics. PingManager's threads
 * update these fields. The nested List type clones whole lists and, under a lock the caller
 * supplies, copies results between lists by index. That copy is how PingInfoCache gets fresh
 * numbers. Reset clears the counters but leaves MaxDelay, the latest delay, the queue and the
 * schedule.
 */
using System;
using System.Text;
using System.Collections.Generic;

namespace DRALEBEX
{
    public class ServerStatusInfo
    {
        /// <summary>
        /// 虚拟RTT，单位为毫秒
        /// </summary>
        public int DelayMS;
        public string Name;
        /// <summary>
        /// Sequence is the last probe that was answered or timed out, while SendSeq is the last one
        /// sent. CopyDelayInfo treats a change in Sequence as new data.
        /// </summary>
        public int Sequence;
        public int SendSeq;
        public int SendCount;
        public int RecvCount;
        public bool Sending;
        public long TotalMS;

        public int MoreThan50MS;
        public int MoreThan100MS;
        public int MoreThan200MS;
        public int MoreThan300MS;
        public int MaxDelay;

        public byte[] DebugList;
        public byte[] DebugList2;

        public const int QUEUE_SIZE = 8;

        public string IP;
        public int Port;
        /// <summary>
        /// The large starting value makes a new entry due on its first send pass. Duration is the
        /// number of passes between probes.
        /// </summary>
        public int ElapsedSeconds = 10000;
        public int Duration = 3;

        public readonly List<int> mQueue = new List<int>(QUEUE_SIZE);

        public ServerStatusInfo(string ip, int port, int duration = 5)
        {
            IP = ip;
            Port = port;

            // -1表示未测试
            DelayMS = -1;

            Name = string.Empty;
            // This replaces the field initializer's 3, so new entries use the argument, which
            // defaults to 5.
            Duration = duration;
            Reset();
        }

        public ServerStatusInfo Clone()
        {
            // Only IP and Port go to the constructor, so its Reset runs first and the fields are
            // then copied explicitly. Sending and the debug buffers are not copied, and Sending
            // starts as false in the copy.
            ServerStatusInfo info = new ServerStatusInfo(IP, Port);
            info.Name = Name;
            info.Sequence = Sequence;
            info.SendSeq = SendSeq;
            info.SendCount = SendCount;
            info.RecvCount = RecvCount;
            info.DelayMS = DelayMS;
            info.ElapsedSeconds = ElapsedSeconds;
            info.Duration = Duration;

            info.TotalMS = TotalMS;
            info.MoreThan50MS = MoreThan50MS;
            info.MoreThan100MS = MoreThan100MS;
            info.MoreThan200MS = MoreThan200MS;
            info.MoreThan300MS = MoreThan300MS;

            info.MaxDelay = MaxDelay;

            info.mQueue.Clear();
            info.mQueue.AddRangeNoAlloc(this.mQueue);
           
            return info;
        }

        public void TestSend(StreamTool st)
        {
            // Copies the stream's unread bytes into DebugList and then restores the position, so
            // the stream reads the same afterwards. DebugList is sized only on first use.
            int test = st.Position;
            if (DebugList == null)
            {
                DebugList = new byte[st.BytesAvaliable];
            }
            st.In.Read(DebugList, 0, st.BytesAvaliable);
            st.Position = test;
        }

        public void TestRecv(StreamTool st)
        {
            // Does nothing until TestSend has filled DebugList.
            if (DebugList == null)
            {
                return;
            }

            if (DebugList2 == null)
            {
                DebugList2 = new byte[st.BytesAvaliable];
            }

            int test = st.Position;
            st.In.Read(DebugList2, 0, DebugList2.Length);
            st.Position = test;

            string rawText = XByteArray.PrintRawData(DebugList, DebugList.Length);
            string rawText2 = XByteArray.PrintRawData(DebugList2, DebugList2.Length);
        }

        public void SetDelayMS(int val)
        {
            DelayMS = val;
        }

        public void AddDelayMS(int val)
        {
            // 如果是负进位
            if (val > 0)
            {
                // Positive samples are halved before being stored, so 80 ms becomes 40. Zero and
                // negative values are stored as they are. The queue and the statistics below keep
                // the unhalved value.
                DelayMS = val / 2;
            }
            else
            {
                DelayMS = val;
            }

            // Oldest samples are dropped so that at most QUEUE_SIZE remain after the add. Timeout
            // markers of -1 take queue slots too.
            while (mQueue.Count >= QUEUE_SIZE)
            {
                mQueue.RemoveAt(0);
            }

            mQueue.Add(val);

            // 异常值不统计
            if (val < 0)
            {
                return;
            }

            this.TotalMS += val;
            // Each sample counts in at most one bucket, the highest it exceeds. For example, 250
            // counts only in MoreThan200MS, and 50 or less counts in none.
            if (val > 300)
            {
                this.MoreThan300MS++;
            }
            else if (val > 200)
            {
                this.MoreThan200MS++;
            }
            else if (val > 100)
            {
                this.MoreThan100MS++;
            }
            else if (val > 50)
            {
                this.MoreThan50MS++;
            }

            if (val > MaxDelay)
            {
                MaxDelay = val;
            }
        }

        public void SetPort(int val)
        {
            Port = val;
        }

        // 格式和协议《#540006-PingComplexV3》保持一致
        public string DebugString()
        {
            StringBuilder sb = new StringBuilder(256);
            sb.Append('|').Append("SendCount=").Append(SendCount);
            sb.Append('|').Append("RecvCount=").Append(RecvCount);
            int AvgDelayMS = 0;
            // With no replies the average is -1, which also avoids dividing by zero. Otherwise it
            // is TotalMS / RecvCount, so 240 over 3 gives 80.
            if (RecvCount == 0)
            {
                AvgDelayMS = -1;
            }
            else
            {
                AvgDelayMS = (int)(TotalMS / RecvCount);
            }
            sb.Append('|').Append("AvgDelay=").Append(AvgDelayMS);

            sb.Append('|').Append("MoreThan50MS=").Append(MoreThan50MS);
            sb.Append('|').Append("MoreThan100MS=").Append(MoreThan100MS);
            sb.Append('|').Append("MoreThan200MS=").Append(MoreThan200MS);
            sb.Append('|').Append("MoreThan300MS=").Append(MoreThan300MS);
            sb.Append('|').Append("MaxDelay=").Append(MaxDelay);
            return sb.ToString();
        }

        public void Reset()
        {
            SendSeq = 0;
            SendCount = 0;
            RecvCount = 0;
            TotalMS = 0;
            MoreThan50MS = 0;
            MoreThan100MS = 0;
            MoreThan200MS = 0;
            MoreThan300MS = 0;
        }

        /// <summary>
        /// A list of ServerStatusInfo with per-entry cloning and copying of results by index.
        /// </summary>
        public class List : System.Collections.Generic.List<ServerStatusInfo>
        {
            public List()
            {
            }

            // 克隆
            public List Clone()
            {
                List L = new List();
                for (int i = 0, imax = this.Count; i < imax; ++i)
                {
                    L.Add(this[i].Clone());
                }

                return L;
            }

            public void CopyDelayInfo(List L, object __Lock, Func<System.Collections.Generic.List<int>, int> handler = null)
            {
                // With a null lock nothing is copied.
                if (__Lock != null)
                {
                    lock (__Lock)
                    {
                        for (int i = 0, imax = this.Count; i < imax; ++i)
                        {
                            // Entries beyond L's count are skipped, so a shorter source only
                            // updates the matching leading entries.
                            if (i < 0 || i >= this.Count || i >= L.Count)
                            {
                                continue;
                            }

                            ServerStatusInfo thisInfo = this[i];
                            ServerStatusInfo info = L[i];

                            // An unchanged Sequence means no reply or timeout since the last copy,
                            // so the entry keeps its values.
                            if (thisInfo.Sequence == info.Sequence)
                            {
                                continue;
                            }

                            thisInfo.Sequence = info.Sequence;
                            if (handler != null)
                            {
                                // handler runs inside the lock on the source's queue of recent
                                // samples, timeouts included. Its return value replaces DelayMS.
                                thisInfo.DelayMS = handler(info.mQueue);
                            }
                            else
                            {
                                thisInfo.DelayMS = info.DelayMS;
                            }

                            thisInfo.SendCount = info.SendCount;
                            thisInfo.RecvCount = info.RecvCount;
                            thisInfo.MoreThan50MS = info.MoreThan50MS;
                            thisInfo.MoreThan100MS = info.MoreThan100MS;
                            thisInfo.MoreThan200MS = info.MoreThan200MS;
                            thisInfo.MoreThan300MS = info.MoreThan300MS;
                            thisInfo.MaxDelay = info.MaxDelay;
                            thisInfo.TotalMS = info.TotalMS;
                            thisInfo.SendSeq = info.SendSeq;

                            // The readonly queue is cleared and refilled rather than replaced, so
                            // it stays a separate list from the source's.
                            thisInfo.mQueue.Clear();
                            thisInfo.mQueue.AddRangeNoAlloc(info.mQueue);
                        }
                    }
                }
            }
        }
    }
}
