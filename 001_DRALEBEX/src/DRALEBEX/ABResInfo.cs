/*
 * Describes one asset entry and turns it to and from a binary stream through StreamTool: its file
 * path, its AB path and two parallel dependency lists. Encode and Decode must mirror each other
 * field for field. The order is the file path, the AB path, one count, then that many mDepends
 * strings followed by that many mDependsOrign strings.
 */
using System;
using System.Collections.Generic;

namespace DRALEBEX {
    /// <summary>
    /// AB/id映射表信息类
    /// </summary>
    public class ABResInfo {
        public ABResInfo() {
            this.mDepends = new List<string>();
            this.mDependsOrign = new List<string>();
        }

        /// <summary>
        /// 文件路径
        /// </summary>
        public string mFilePath { get; set; }

        /// <summary>
        /// AB
        /// </summary>
        public string mABPath { get; set; }

        /// <summary>
        /// 所属的目标ab文件中的资源文件名
        /// </summary>
        public string mDstABPath { get; set; }

        /// <summary>
        /// 依赖文件
        /// </summary>
        public List<string> mDepends { get; set; }

        /// <summary>
        /// 依赖的原始文件名
        /// </summary>
        public List<string> mDependsOrign { get; set; }

        /// <summary>
        /// 反序列化
        /// </summary>
        public ABResInfo Decode(StreamTool st) {
            // Clearing first lets an existing instance be reused without appending to old
            // dependency entries.
            this.mDepends.Clear();
            this.mDependsOrign.Clear();
            var br = st.In;
            this.mFilePath = br.ReadString();
            this.mABPath = br.ReadString();
            // One count covers both lists, so it is read once and used for both loops. A count of
            // zero leaves both lists empty.
            var dependCount = br.ReadInt32();
            for (int i = 0; i < dependCount; ++i) {
                var dependRes = br.ReadString();
                this.mDepends.Add(dependRes);
            }
            for (int i = 0; i < dependCount; ++i) {
                var dependResOrign = br.ReadString();
                this.mDependsOrign.Add(dependResOrign);
            }
            return this;
        }

        /// <summary>
        /// 序列化
        /// </summary>
        public ABResInfo Encode(StreamTool st) {
            var bw = st.Out;
            var path = this.mFilePath;
            // The stored path is the BeforeAt(".") form of mFilePath, not the field itself, so a
            // decoded mFilePath can differ from the one encoded.
            path = this.mFilePath.BeforeAt(".");
            bw.Write(path);
            bw.Write(this.mABPath);
            bw.Write(this.mDepends.Count);
            for (int i = 0, max = this.mDepends.Count; i < max; ++i) {
                var dstpath = this.mDepends[i];
                bw.Write(dstpath);
            }

            // No count is written for this list. It must hold exactly mDepends.Count entries, or
            // Decode will read the stream out of step.
            for (int i = 0, max = this.mDependsOrign.Count; i < max; ++i) {
                var origin = this.mDependsOrign[i];
                bw.Write(origin);
            }
            return this;
        }
    }
}
