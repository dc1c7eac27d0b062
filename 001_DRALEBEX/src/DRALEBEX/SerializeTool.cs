/*
 * Converts object graphs to and from bytes with BinaryFormatter, either writing them to a file
 * through StreamTool or reading them from a byte array or a file. Every call reuses the one static
 * sCached stream and formatter, so the stream's contents last only until the next call.
 */
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace DRALEBEX
{
    public class SerializeTool
    {
        public static MemoryStream sCached = new MemoryStream();
        public static BinaryFormatter sFormatter = new BinaryFormatter();

        /// <summary>
        /// 序列化数据到文件
        /// </summary>
        public static void SaveData(object obj, string path)
        {
            using (StreamTool stool = new StreamTool(path, true))
            {
                var ms = sCached;
                ms.Position = 0;
                // Emptying the stream first keeps bytes from a longer earlier payload out of the
                // output.
                ms.SetLength(0);
                sFormatter.Serialize(ms, obj);
                ms.Position = 0;
                var data = ms.ToArray();
                stool.Out.Write(data, 0, data.Length);
                stool.Flush();
            }
        }

        /// <summary>
        /// 读取存盘的序列化数据 
        /// </summary>
        public static T ReadData<T>(string path) where T : class
        {
            var data = StreamTool.OpenRead(path, null);
            return ReadData<T>(data);
        }

        /// <summary>
        /// 反序列化数据
        /// </summary>
        public static T ReadData<T>(byte[] data) where T : class
        {
            T o = default(T);
            var ms = sCached;
            ms.Position = 0;
            ms.SetLength(0);
            ms.Write(data, 0, data.Length);
            ms.Position = 0;
            // as T yields null instead of throwing when the stored graph is not a T.
            o = sFormatter.Deserialize(ms) as T;
            return o;
        }
    }    
}
