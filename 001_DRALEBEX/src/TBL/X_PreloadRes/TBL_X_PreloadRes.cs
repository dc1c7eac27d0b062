/*
 * Moves a table of resource rows, each an int id, a string path and an int type, between a
 * spreadsheet, a .bytes file and memory. Loader drives the steps: Init registers the row factory
 * and empties the shared list and map, ExcelLoad fills them from the sheet, WriteFile serializes
 * them to X_PreloadRes.bytes, and ReadFile rebuilds them from a stream. Data owns the rows, and
 * Data.Values defines how one row is written to and read from a ReaL.Packet. ReadFile expects the
 * packet stream that Data.WriteFile produces.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using ReaL;

namespace TBL.X_PreloadRes
{
    public class Loader:ReaL.ILoader
    {
        public Loader ()
        {
        }

        /// <summary>
        /// Call before ReadFile so rows from an earlier load do not remain in list and map; the
        /// factory is registered only on the first call.
        /// </summary>
        public void Init()
        {
            Data.Values.Factory.Init();
            Data.list.Clear();
            Data.map.Clear();
        }

        public void ExcelLoad(string path)
        {
            Data.ExcelLoad(path);
        }

        /// <summary>
        /// Replaces fileName with the temp file only when their contents differ, so an unchanged
        /// output leaves the existing file unmodified. Lengths are compared first, and only equal
        /// lengths lead to the byte-by-byte loop, which stops at the first mismatch.
        /// </summary>
        public void CheckReplaceFile(string tempFileName, string fileName)
        {
            if(File.Exists(fileName))
            {
                bool isSameFile = true;
                BinaryReader originFile = new BinaryReader(File.OpenRead(fileName));
                BinaryReader tempFile = new BinaryReader(File.OpenRead(tempFileName));
                if(originFile.BaseStream.Length != tempFile.BaseStream.Length)
                    isSameFile = false;
                // The loop ends at the end of the origin file; with equal lengths the temp file
                // ends at the same point.
                while(isSameFile && originFile.BaseStream.Length > originFile.BaseStream.Position)
                {
                    if(originFile.ReadByte() != tempFile.ReadByte())
                    {
                        isSameFile = false;
                        break;
                    }
                }
                // Both streams are closed before copying, since fileName would otherwise still be
                // open for reading when it is overwritten.
                originFile.BaseStream.Close();
                tempFile.BaseStream.Close();
                if(!isSameFile)
                    File.Copy(tempFileName, fileName, true);
            }
            else
            {
                File.Copy(tempFileName, fileName, true);
            }
        }

        /// <summary>
        /// Writes to a temporary file first, then hands it to CheckReplaceFile and deletes it.
        /// Appending a backslash makes GetDirectoryName return path itself, e.g. "C:\out" gives
        /// "C:\out\X_PreloadRes.bytes".
        /// </summary>
        public void WriteFile(string path)
        {
            string tempFileName;
            tempFileName = System.IO.Path.GetTempFileName();
            System.IO.FileStream stream = new System.IO.FileStream(tempFileName, System.IO.FileMode.Create);
            Data.WriteFile(stream);
            stream.Close();
            CheckReplaceFile(tempFileName, System.IO.Path.GetDirectoryName(path + "\\") + "\\X_PreloadRes.bytes");
            File.Delete(tempFileName);
        }

        public string GetFileName()
        {
            return "X_PreloadRes";
        }

        /// <summary>
        /// Reads the stream in 1024-byte chunks into a PacketBuffer and drains every packet it
        /// returns after each chunk; each packet is turned into a protocol object by
        /// ReaL.ProtocolBroker and added only when its repository id is this table's.
        /// </summary>
        public void ReadFile(System.IO.Stream stream, string language)
        {
            if(language.Length > 0) {}
            byte[] buffer = new byte[1024];
            ReaL.Packet packet = new ReaL.Packet();
            ReaL.PacketBuffer packetBuffer = new ReaL.PacketBuffer();
            packetBuffer.Init();
            // Seeded at 1 to enter the loop; Stream.Read returns 0 at end of stream, which ends
            // it.
            int size = 1;
            while(size > 0)
            {
                try
                {
                    size = stream.Read(buffer, 0, buffer.GetLength(0));
                    packetBuffer.addBuffer(buffer, size);
                    while(packetBuffer.readPacket(ref packet))
                    {
                        ReaL.Protocol cp = ReaL.ProtocolBroker.createProtocol(packet);
                        // A packet the broker turns into no object stops draining this chunk;
                        // reading goes on with the next chunk.
                        if(cp == null) { break; }
                        string fullname = cp.repository_id();
                        switch(fullname)
                        {
                            case "TBL.X_PreloadRes.Data": Data.Add((TBL.X_PreloadRes.Data.Values) cp); break;
                        }
                    }
                }
                catch(System.Exception e)
                {
                    // Any exception is logged and ends reading by setting size to 0; rows added
                    // before it stay in list and map.
                    Console.WriteLine(e.ToString());
                    size = 0;
                }
            }
            // Closed here, so callers must not reuse the stream afterwards.
            stream.Close();
        }
    }

    public class Data
    {
        [System.Serializable]
        public class Values:ReaL.Protocol 
        {
            public int id;			// ID
            /// <summary>
            /// Starts as string.Empty, and Init resets it to that value.
            /// </summary>
            public string path = string.Empty;			// Path
            public int res_type;			// 类型

            public Values()
            {
            }
            public override ReaL.Protocol Create ()
            {
                return new Values();
            }
            public override string repository_id ()
            {
                return "TBL.X_PreloadRes.Data";
            }
            public override void Init ()
            {
                Data.Values.Init(this);
            }
            public static void Init (Data.Values self)
            {
                self.id = 0;
                self.path = string.Empty;
                self.res_type = 0;
            }
            public override ReaL.ProtocolFactory factoryObject ()
            {
                return Data.Values.Factory.Instance();
            }
            public void CopyFrom (Data.Values arg)
            {
                this.id = arg.id;
                this.path = arg.path;
                this.res_type = arg.res_type;
            }
            /// <summary>
            /// String == compares text, so rows with equal path contents match; all three fields
            /// must be equal for true.
            /// </summary>
            public bool Compare (Data.Values arg)
            {
                bool result = true;
                result &= (this.id == arg.id);
                result &= (this.path == arg.path);
                result &= (this.res_type == arg.res_type);
                return result;
            }

            public override void WritePacket (ReaL.Packet packet)
            {
                ReaL.Protocol.Write (packet, this);
                Write (packet, this);
            }
            public override void ReadPacket (ReaL.Packet packet)
            {
                Values value = this;
                Read (packet, ref value);
            }
            /// <summary>
            /// The order id, path, res_type must match Read, since fields are stored by position
            /// only.
            /// </summary>
            public static void Write (ReaL.Packet packet, Data.Values arg)
            {
                ReaL.Protocol.Write (packet, arg.id);
                ReaL.Protocol.Write (packet, arg.path);
                ReaL.Protocol.Write (packet, arg.res_type);
            }
            public static void Read (ReaL.Packet packet, ref Data.Values arg)
            {
                ReaL.Protocol.Read (packet, ref arg.id);
                ReaL.Protocol.Read (packet, ref arg.path);
                ReaL.Protocol.Read (packet, ref arg.res_type);
            }
            public class Factory:ReaL.ProtocolFactory 
            {
                public static Factory selfInstance = null;

                public Factory ()
                {
                }
                public static void Init ()
                {
                    if(selfInstance!=null)
                        return;
                    selfInstance = (Factory)ReaL.ProtocolBroker.registProtocolFactory("X_PreloadRes", 0, new Factory ());
                }
                public static Factory Instance ()
                {
                    return selfInstance;
                }
                public override string repository_id ()
                {
                    return "TBL.X_PreloadRes.Data";
                }
                public override Protocol Create ()
                {
                    return new Values();
                }
            }
        }

        public static List<Values> list = new List<Values>();
        public static Dictionary<int, Values> map = new Dictionary<int, Values>();
        /// <summary>
        /// A repeated id stays twice in list while map keeps the row added last.
        /// </summary>
        public static void Add(Values item) {
            list.Add(item);
            map[item.id] = item;
        }
        /// <summary>
        /// Rows start at sheet row 4, with column A id, B path and C res_type. E.g. a non-number in
        /// C at rowIndex 7 fails with colIndex 2 and is reported as row:8 col:C.
        /// </summary>
        public static void ExcelLoad(string path) {
            int rowIndex = 0;
            int colIndex = 0;
            ExcelImporter importer = new ExcelImporter();
            try {
                importer.Open(path);
                string[,] strs = importer.GetSheet("Data");
                list.Clear();
                for(rowIndex = 3; rowIndex < strs.GetLength(0); ++rowIndex) {
                    colIndex = 0;
                    Data.Values item = new Data.Values();
                    if(strs[rowIndex,0].ToUpper() == "EOF" || strs[rowIndex,0].Length == 0) break;
                    item.id = System.Convert.ToInt32(strs[rowIndex,0]);
                    ++colIndex;
                    // Convert.ToString returns the cell text unchanged, so path is kept as written
                    // in the sheet.
                    item.path = System.Convert.ToString(strs[rowIndex,1]);
                    ++colIndex;
                    item.res_type = System.Convert.ToInt32(strs[rowIndex,2]);
                    ++colIndex;
                    foreach(Values imported in list) {
                        if(imported.id == item.id)
                            System.Console.WriteLine("Data.id:" + imported.id.ToString() + ") Duplicated!!");
                    }
                    Add(item);
                }
            } catch(System.Exception e) {
                throw new System.Exception(" convert failure : excel(X_PreloadRes).sheet(Data) row:" + (rowIndex+1) + " col:" + System.Convert.ToChar(colIndex+'A') + "\n" + e.ToString());
            } finally {
                importer.Dispose();
            }
        }
        /// <summary>
        /// Produces the packet stream that Loader.ReadFile consumes, one packet per row in list
        /// order.
        /// </summary>
        public static void WriteFile(System.IO.Stream stream) {
            Packet packet = new Packet();
            foreach(Values item in list) {
                packet.clear();
                item.WritePacket(packet);
                packet.setValidPacket(false);
                stream.Write(packet.getPacketBuffer(), 0, packet.getPacketSize());
            }
        }
    }
}
