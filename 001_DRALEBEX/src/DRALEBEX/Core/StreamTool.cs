using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace DRALEBEX
{
    /// <summary>
    /// A stream with its reader (In) and writer (Out): in memory, over given bytes, or over a
    /// file. A file opened for writing keeps its contents and starts at its end.
    /// </summary>
    public class StreamTool : IDisposable
    {
        public Stream Buffer;
        public BinaryReader In;
        public BinaryWriter Out;

        /// <summary>
        /// An empty one in memory, as the pipes' stream pools (XPool) make them.
        /// </summary>
        public StreamTool() : this(256)
        {
        }

        public StreamTool(int capacity)
        {
            Open(new MemoryStream(capacity));
        }

        public StreamTool(byte[] data)
        {
            MemoryStream ms = new MemoryStream(data.Length);
            ms.Write(data, 0, data.Length);
            ms.Position = 0;
            Open(ms);
        }

        public StreamTool(string path, bool write = false)
        {
            if (write)
            {
                FileStream fs = new FileStream(path, FileMode.OpenOrCreate, FileAccess.ReadWrite);
                fs.Seek(0, SeekOrigin.End);
                Open(fs);
            }
            else
            {
                Open(new FileStream(path, FileMode.Open, FileAccess.Read));
            }
        }

        void Open(Stream s)
        {
            Buffer = s;
            In = new BinaryReader(s);
            Out = s.CanWrite ? new BinaryWriter(s) : null;
        }

        public int Position
        {
            get { return (int)Buffer.Position; }
            set { Buffer.Position = value; }
        }

        /// <summary>
        /// Bytes left to read after Position.
        /// </summary>
        public int BytesAvaliable
        {
            get { return (int)(Buffer.Length - Buffer.Position); }
        }

        public void Clear()
        {
            Buffer.SetLength(0);
            Buffer.Position = 0;
        }

        public void Flush()
        {
            Out.Flush();
        }

        /// <summary>
        /// Copies count bytes from Position on into dst at its Position, through swap.
        /// </summary>
        public void CopyTo(StreamTool dst, int count, byte[] swap)
        {
            while (count > 0)
            {
                int n = Buffer.Read(swap, 0, Math.Min(count, swap.Length));
                if (n <= 0)
                {
                    break;
                }
                dst.Buffer.Write(swap, 0, n);
                count -= n;
            }
        }

        public void ReadVector3(ref Vec3 v)
        {
            In.ReadVec3(ref v);
        }

        public void WriteVector3(ref Vec3 v)
        {
            Out.WriteVec3(ref v);
        }

        public void ReadVector3(ref Vector3 v)
        {
            In.ReadVector3(ref v);
        }

        /// <summary>
        /// Four floats: r, g, b, a.
        /// </summary>
        public void ReadColor(ref Color c)
        {
            c.r = In.ReadSingle();
            c.g = In.ReadSingle();
            c.b = In.ReadSingle();
            c.a = In.ReadSingle();
        }

        /// <summary>
        /// An Int32 count, then each string.
        /// </summary>
        public void WriteStrings(List<string> list)
        {
            Out.Write(list.Count);
            for (int i = 0; i < list.Count; i++)
            {
                Out.Write(list[i]);
            }
        }

        public List<string> ReadStrings()
        {
            List<string> list = new List<string>();
            ReadStrings(list);
            return list;
        }

        public void ReadStrings(List<string> list)
        {
            int n = In.ReadInt32();
            for (int i = 0; i < n; i++)
            {
                list.Add(In.ReadString());
            }
        }

        public void Dispose()
        {
            if (Buffer != null)
            {
                if (Out != null)
                    Out.Flush();
                Buffer.Dispose();
                Buffer = null;
            }
        }

        /// <summary>
        /// The whole file, or null when it is not there. allocate, when given, supplies the array
        /// for the file's length.
        /// </summary>
        public static byte[] OpenRead(string path, Func<int, byte[]> allocate = null)
        {
            if (!File.Exists(path))
            {
                return null;
            }
            using (FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read))
            {
                int len = (int)fs.Length;
                byte[] data = allocate != null ? allocate(len) : new byte[len];
                int read = 0;
                while (read < len)
                {
                    int n = fs.Read(data, read, len - read);
                    if (n <= 0)
                    {
                        break;
                    }
                    read += n;
                }
                return data;
            }
        }

        /// <summary>
        /// Writes data as the whole file, making its folder first.
        /// </summary>
        public static void OpenWrite(string path, byte[] data)
        {
            MakeSureFolderExist(path);
            File.WriteAllBytes(path, data);
        }

        /// <summary>
        /// Creates the folder that the file path lies in.
        /// </summary>
        public static void MakeSureFolderExist(string filePath)
        {
            string dir = Path.GetDirectoryName(filePath);
            if (!string.IsNullOrEmpty(dir) && !Directory.Exists(dir))
            {
                Directory.CreateDirectory(dir);
            }
        }
    }
}
