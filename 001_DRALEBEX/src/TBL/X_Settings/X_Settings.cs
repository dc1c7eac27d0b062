/*
 * Keeps the settings table, rows of id, desc, type and init, in a static list and a map keyed by
 * id. It fills the table from a workbook's "Data" sheet or from a packet stream, and can write it
 * back out as packets. Data converts and stores rows, and Values carries one row and serializes
 * its four fields. Loader ties the steps together: Init registers the Values factory and clears
 * both collections. WriteFile produces X_Settings.bytes through a temporary file that replaces the
 * target only when its bytes differ. ReadFile adds every decoded settings record through Data.Add.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Schema;
using ReaL;

namespace TBL.X_Settings
{
    public class Data
    {
        /// <summary>
        /// Insertion-ordered rows. Duplicated ids are all kept here and all written out.
        /// </summary>
        public static List<Values> list = new List<Values>();
        /// <summary>
        /// Indexed by id. When an id repeats, the last row added wins.
        /// </summary>
        public static Dictionary<int, Values> map = new Dictionary<int, Values>();
        public Data()
        {
        }

        /// <summary>
        /// Routes each row into both collections. Assigning through the indexer lets a repeated id
        /// replace the old entry without an exception.
        /// </summary>
        public static void Add(Values item)
        {
            Data.list.Add(item);
            Data.map[item.id] = item;
        }

        public static void ExcelLoad(string path)
        {
            // Kept outside the try so the error message can name the failing row. The reported row
            // is row + 1, for example index 5 is reported as row 6.
            int row = 0;
            int col = 0;
            ExcelImporter ei = new ExcelImporter();
            try
            {
                ei.Open(path);
                string[,] cell = ei.GetSheet("Data");
                Data.list.Clear();
                // Rows before index 3 are not read. A row whose first cell is empty or EOF in any
                // case ends the table.
                for (row = 3; row < cell.GetLength(0); ++row)
                {
                    Values item = new Values();
                    if (cell[row, 0].ToUpper() == "EOF" || cell[row, 0].Length == 0)
                    {
                        break;
                    }
                    // id, type and init must be integer text, or Convert.ToInt32 throws. desc is
                    // taken as text, so the four columns must stay in this order.
                    item.id = Convert.ToInt32(cell[row, 0]);
                    ++col;
                    item.desc = Convert.ToString(cell[row, 1]);
                    ++col;
                    item.type = Convert.ToInt32(cell[row, 2]);
                    ++col;
                    item.init = Convert.ToInt32(cell[row, 3]);
                    ++col;
                    // A duplicate id is written to the console but not rejected.
                    foreach (Values checkItem in Data.list)
                    {
                        if (checkItem.id == item.id)
                        {
                            Console.WriteLine("Data.id:" + checkItem.id + ") Duplicated!!");
                        }
                    }
                    Data.Add(item);
                }
            }
            catch (System.Exception e)
            {
                // Adds workbook, sheet and row to the message and appends the original exception
                // text.
                throw new System.Exception(" convert failure : excel(X_Settings).sheet(Data) row:" + (row + 1) + " col:" + Convert.ToChar(col + 65) + "\n" + e.ToString());
            }
            finally
            {
                // The importer is disposed whether the load succeeds or throws.
                ei.Dispose();
            }
        }

        public static void WriteFile(Stream stream)
        {
            // A single Packet is cleared and refilled for each row, and only its used size is
            // written to the stream.
            Packet packet = new Packet();
            foreach (Values p in Data.list)
            {
                packet.clear();
                p.WritePacket(packet);
                packet.setValidPacket(false);
                stream.Write(packet.getPacketBuffer(), 0, packet.getPacketSize());
            }
        }

        /// <summary>
        /// One settings row. desc starts as empty rather than null. Write and Read share one field
        /// order, which is the byte layout of a record.
        /// </summary>
        [System.Serializable]
        public class Values : Protocol
        {
            public int id;
            public string desc = string.Empty;
            public int type;
            public int init;

            public Values()
            {
            }

            public override Protocol Create()
            {
                return new Values();
            }

            public override string repository_id()
            {
                return "TBL.X_Settings.Data";
            }

            public override void Init()
            {
                Values.Init(this);
            }

            public static void Init(Values self)
            {
                self.id = 0;
                self.desc = string.Empty;
                self.type = 0;
                self.init = 0;
            }

            public override ProtocolFactory factoryObject()
            {
                return Values.Factory.Instance();
            }

            public void CopyFrom(Values arg)
            {
                this.id = arg.id;
                this.desc = arg.desc;
                this.type = arg.type;
                this.init = arg.init;
            }

            /// <summary>
            /// Checks all four fields with no early exit. desc is compared by content.
            /// </summary>
            public bool Compare(Values arg)
            {
                bool ret = true;
                ret &= this.id == arg.id;
                ret &= this.desc == arg.desc;
                ret &= this.type == arg.type;
                ret &= this.init == arg.init;
                return ret;
            }

            /// <summary>
            /// The Protocol-level part is written before the four fields. ReadPacket reads back the
            /// fields only.
            /// </summary>
            public override void WritePacket(Packet packet)
            {
                Protocol.Write(packet, this);
                Values.Write(packet, this);
            }

            public override void ReadPacket(Packet packet)
            {
                Values arg = this;
                Values.Read(packet, ref arg);
            }

            public class Factory : ProtocolFactory
            {
                public static Values.Factory selfInstance = null;

                public Factory()
                {
                }

                /// <summary>
                /// Registers under X_Settings with ProtocolBroker on the first call only. Until
                /// then, factoryObject returns null.
                /// </summary>
                public static void Init()
                {
                    if (Values.Factory.selfInstance != null)
                    {
                        return;
                    }
                    Values.Factory.selfInstance = (Values.Factory)ProtocolBroker.registProtocolFactory("X_Settings", 0, new Values.Factory());
                }

                public static Values.Factory Instance()
                {
                    return Values.Factory.selfInstance;
                }

                public override string repository_id()
                {
                    return "TBL.X_Settings.Data";
                }

                public override Protocol Create()
                {
                    return new Values();
                }
            }

            public static void Write(Packet packet, Values arg)
            {
                Protocol.Write(packet, arg.id);
                Protocol.Write(packet, arg.desc);
                Protocol.Write(packet, arg.type);
                Protocol.Write(packet, arg.init);
            }

            /// <summary>
            /// Must read in Write's order, id, desc, type, init, or later fields pick up the wrong
            /// bytes.
            /// </summary>
            public static void Read(Packet packet, ref Values arg)
            {
                Protocol.Read(packet, ref arg.id);
                Protocol.Read(packet, ref arg.desc);
                Protocol.Read(packet, ref arg.type);
                Protocol.Read(packet, ref arg.init);
            }
        }
    }
}
namespace TBL.X_Settings
{
    /// <summary>
    /// Init has to run before a load, since it registers the factory and clears the collections
    /// that ReadFile and ExcelLoad fill.
    /// </summary>
    public class Loader : ILoader
    {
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
        /// Overwrites fileName only if it is absent or its bytes differ from tempFileName. A size
        /// mismatch skips the byte scan entirely.
        /// </summary>
        public void CheckReplaceFile(string tempFileName, string fileName)
        {
            if (File.Exists(fileName))
            {
                bool isIdentity = true;
                BinaryReader sourceStream = new BinaryReader(File.OpenRead(fileName));
                BinaryReader targetStream = new BinaryReader(File.OpenRead(tempFileName));

                if (sourceStream.BaseStream.Length != targetStream.BaseStream.Length)
                {
                    isIdentity = false;
                }

                // Scans until the end of fileName. The equal-length check above keeps the other
                // reader from running past its end.
                while (isIdentity && sourceStream.BaseStream.Length > sourceStream.BaseStream.Position)
                {
                    if (sourceStream.ReadByte() != targetStream.ReadByte())
                    {
                        isIdentity = false;
                        break;
                    }
                }

                // Handles are closed before File.Copy so the target can be replaced.
                sourceStream.BaseStream.Close();
                targetStream.BaseStream.Close();
                if (!isIdentity)
                {
                    File.Copy(tempFileName, fileName, true);
                }
            }
            else
            {
                File.Copy(tempFileName, fileName, true);
            }
        }
        /// <summary>
        /// Writes to a temporary file, compares it with the .bytes file in the directory given by
        /// path, and then removes the temporary file. For a path of "D:\tbl", the target is
        /// "D:\tbl\X_Settings.bytes".
        /// </summary>
        public void WriteFile(string path)
        {
            string fileName = Path.GetTempFileName();
            FileStream stream = new FileStream(fileName, FileMode.Create);
            Data.WriteFile(stream);
            stream.Close();

            CheckReplaceFile(fileName, Path.GetDirectoryName(path + "\\") + "\\X_Settings.bytes");
            File.Delete(fileName);
        }
        public string GetFileName()
        {
            return "X_Settings";
        }
        /// <summary>
        /// The language argument has no effect. Data arrives in chunks of up to 1024 bytes, and
        /// each complete packet is turned into an object. Only TBL.X_Settings.Data records are
        /// stored. The stream is closed here.
        /// </summary>
        public void ReadFile(Stream stream, string language)
        {
            if (language.Length > 0)
            {
            }
            byte[] packet = new byte[1024];
            Packet packetStorage = new Packet();
            PacketBuffer packetBuffer = new PacketBuffer();
            packetBuffer.Init();
            // Seeded with 1 so the first read happens. A Read of 0 at end of stream stops the
            // loop.
            int readSize = 1;
            while (readSize > 0)
            {
                try
                {
                    readSize = stream.Read(packet, 0, packet.GetLength(0));
                    packetBuffer.addBuffer(packet, readSize);
                    while (packetBuffer.readPacket(ref packetStorage))
                    {
                        Protocol factory = ProtocolBroker.createProtocol(packetStorage);
                        if (factory == null)
                        {
                            break;
                        }

                        switch (factory.repository_id())
                        {
                            case "TBL.X_Settings.Data":
                                Data.Add((Data.Values)factory);
                                break;
                            default:
                                break;
                        }
                    }
                }
                catch (Exception e)
                {
                    // The error is printed and reading stops. Records already added are kept.
                    Console.WriteLine(e.ToString());
                    readSize = 0;
                }
            }
            stream.Close();
        }
    }
}
