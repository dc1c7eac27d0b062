using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace DRALEBEX
{
    /// <summary>
    /// Packs the files under the persistent data folder into chunk buffers of at most 5 MB each.
    /// Each record is written as path, length, then bytes. Each chunk is saved as "&lt;i&gt;.bytes"
    /// under the streaming assets folder, prefixed with its record count.
    /// </summary>
    public class TestCase18 : MonoBehaviour
    {
        void Start()
        {
            string[] paths = Directory.GetFiles(Application.persistentDataPath, "*", SearchOption.AllDirectories);
            int index = 0;
            int size = 5 * 1024 * 1024;
            List<StreamTool> records = new List<StreamTool>();
            List<int> recordNs = new List<int>();
            int recordN = 0;
            StreamTool target = new StreamTool(size);
            while (index < paths.Length)
            {
                string path = paths[index];
                byte[] data = StreamTool.OpenRead(path);
                int length = data.Length;
                // A file is written if it fits in the current chunk or the chunk is still empty.
                // Otherwise the chunk is closed out and the same index is tried again in a fresh
                // buffer. The fit test counts the bytes already in the chunk and the new data bytes,
                // not the path and length written with them.
                if (recordN == 0 || target.Position + length <= size)
                {
                    target.Out.Write(path);
                    target.Out.Write(data.Length);
                    target.Out.Write(data, 0, data.Length);

                    ++index;
                    ++recordN;
                }
                else
                {
                    // The chunk and its record count are stored at matching positions, so
                    // records[i] pairs with recordNs[i].
                    records.Add(target);
                    recordNs.Add(recordN);

                    target = new StreamTool(size);
                    recordN = 0;
                }
            }
            // The last chunk is closed out too, unless no file went into it.
            if (recordN > 0)
            {
                records.Add(target);
                recordNs.Add(recordN);
            }

            string root = Application.streamingAssetsPath;
            for(int i = 0; i < records.Count; i++)
            {
                StreamTool st = records[i];
                int n1 = recordNs[i];
                // Rewind before reading so BytesAvaliable covers the whole chunk from the start.
                st.Position = 0;
                using (StreamTool so = new StreamTool(root + "/" + i + ".bytes", true))
                {
                    // The record count goes first, so a reader knows how many path/length/data
                    // records follow.
                    so.Out.Write(n1);
                    byte[] rawData = st.In.ReadBytes(st.BytesAvaliable);
                    so.Out.Write(rawData, 0, rawData.Length);

                    so.Flush();
                }
                st.Dispose();
            }
        }

        void Update()
        {
        }
    }
}
