/*
 * Holds a serializable dictionary from type-name to AB name, which is written and read as a whole
 * through SerializeTool. CreateFromFile returns a new instance, while Save writes the current one.
 */
using System;
using System.Collections.Generic;

namespace DRALEBEX {
    /// <summary>
    /// 资源名与AB名映射type-names文件结构
    /// </summary>
    [Serializable]
    public class ABMap : IDisposable {
        public ABMap() {
            this.mMap = new Dictionary<string, string>();
        }

        /// <summary>
        /// 映射对象。
        /// key:type-name
        /// val:ABName
        /// </summary>
        public Dictionary<string, string> mMap { get; set; }

        /// <summary>
        /// 保存到指定文件。
        /// </summary>
        public void Save(string path) {
            SerializeTool.SaveData(this, path);
        }

        /// <summary>
        /// 读取文件到ABMap对象。
        /// </summary>
        public static ABMap CreateFromFile(string path) {
            return SerializeTool.ReadData<ABMap>(path);
        }

        public void Dispose() {
            // Dispose only empties the dictionary. mMap itself is kept, so the same object can be
            // filled again.
            mMap.Clear();
        }
    }
}
