/*
 * Keeps a table of ABResInfo entries keyed by path and stores it as a binary file. Save opens a
 * StreamTool, writes an entry count followed by each entry's own encoding, then flushes and
 * disposes. ReadFromFile opens one, decodes and disposes. Decode rebuilds the table from scratch,
 * while Add inserts entries one at a time.
 */
using System;
using System.Text;

namespace DRALEBEX {
    /// <summary>
    /// AB/id映射表类
    /// </summary>
    public class ABResInfoMap {
        public ABResInfoMap() {
            this.mMap = new XDictionary<string, ABResInfo>();
        }

        /// <summary>
        /// 表对象
        /// </summary>
        public XDictionary<string, ABResInfo> mMap { get; set; }

        /// <summary>
        /// 通过相对路径获取映射文件
        /// </summary>
        public ABResInfo this[string path] {
            get {
                ABResInfo res = null;
                // Returns null when the table itself is null. Otherwise the result is whatever
                // TryGetValue yields for the path.
                if (null == this.mMap) { return res; }
                this.mMap.TryGetValue(path, out res);
                return res;
            }
        }

        /// <summary>
        /// 反序列化
        /// </summary>
        public ABResInfoMap Decode(StreamTool st) {
            var count = st.In.ReadInt32();
            this.mMap.Clear();
            for (int i = 0; i < count; ++i) {
                var info = new ABResInfo();
                info.Decode(st);
                // Decoded entries are keyed by the part of mFilePath after "Assets/Resources/",
                // whereas Add keys by the full mFilePath. The same entry can therefore sit under
                // different keys depending on how it entered the table.
                var key = info.mFilePath.StringAfter("Assets/Resources/");
                this.mMap.Add(key, info);
            }
            return this;
        }

        /// <summary>
        /// 序列化
        /// </summary>
        public ABResInfoMap Encode(StreamTool st) {
            var bw = st.Out;
            // The count written here must equal the number of entries GetList yields, since Decode
            // reads exactly that many.
            bw.Write(this.mMap.Count);

            var list = this.mMap.GetList();
            for (int i = 0, max = list.Count; i < max; ++i) {
                var pair = list[i];
                var value = pair.Value;
                value.Encode(st);
            }
            return this;
        }

        public void PrintDebugInfo() {
            StringBuilder sb = new StringBuilder();
            var list = this.mMap.GetList();
            for (int i = 0, max = list.Count; i < max; ++i) {
                var pair = list[i];
                var resInfo = pair.Value;
                sb.Append("res:").Append(resInfo.mFilePath).Append(" guid:").Append(resInfo.mABPath).AppendLine()
                    .AppendLine("depends:").AppendLine();
                int index = 0;
                for (int j = 0, maxj = resInfo.mDepends.Count; j < maxj; ++j) {
                    var dependPath = resInfo.mDepends[j];
                    sb.Append("  res:").AppendLine(dependPath);
                    // index advances with j, so mDependsOrign is read in step with mDepends and
                    // must be at least as long.
                    sb.Append("  resOrigin:").AppendLine(resInfo.mDependsOrign[index]);
                    index++;
                }
                sb.AppendLine();
            }
        }

        public void Add(ABResInfo resInfo) {
            // An entry whose mFilePath is already a key is ignored, so the first one added for a
            // path is the one kept.
            if (!this.mMap.ContainsKey(resInfo.mFilePath)) {
                this.mMap.Add(resInfo.mFilePath, resInfo);
            }
        }

        /// <summary>
        /// 保存到文件
        /// </summary>
        public void Save(string path) {
            var st = new StreamTool(path, true);
            this.Encode(st);
            st.Flush();
            st.Dispose();
        }

        public void ReadFromFile(string path) {
            var st = new StreamTool(path, false);
            this.Decode(st);
            st.Dispose();
        }
    }
}
