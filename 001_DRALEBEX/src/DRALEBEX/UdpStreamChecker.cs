/*
 * Dumps every available byte of a stream as numbered hex values into a StringBuilder and restores
 * the stream position afterwards, so the caller's parsing is unaffected.
 */
using System.Text;
using UnityEngine;
using UnityEngine.UI;

namespace DRALEBEX
{
    public class UdpStreamChecker
    {
        StringBuilder mBuilder = new StringBuilder();
        public void Check(StreamTool st, UdpMsgHead head)
        {
            int plen = st.BytesAvaliable;
            int pos = st.Position;

            int fc = head.FramesCount;
            int ts = head.TotalSize;

            // Check and Test each restore the position they saved, so the dump leaves st where it
            // found it.
            Test(st, plen, fc);
            st.Position = pos;
        }

        void Test(StreamTool st, int n, int frameCount)
        {
            // The builder is reset for each dump, so it holds only the latest one.
            mBuilder.Length = 0;
            byte[] raw = new byte[n];

            int r = st.Position;
            st.In.Read(raw, 0, n);

            PrintRaw("全量数据", 0, n, raw);
            st.Position = r;
        }

        /// <summary>
        /// Writes the label, a line with start and end, then each byte as [index]:hex followed by a
        /// tab, breaking the line after every 20 bytes; 45 bytes give lines of 20, 20 and 5.
        /// </summary>
        void PrintRaw(string str, int start, int n, byte[] raw)
        {
            mBuilder.AppendLine(str);
            mBuilder.Append("start:").Append(start);
            mBuilder.Append("\tend:").Append(start + n).AppendLine();
            for (int i = 0; i < n; i++)
            {
                mBuilder.Append("[").Append(i).Append("]:");
                mBuilder.Append(raw[i].ToString("x")).Append('\t');

                if (i % 20 == 19)
                    mBuilder.AppendLine();
            }
            mBuilder.AppendLine();
        }

        void CheckBuffOK(int frameCount)
        {


        }


    }
}
