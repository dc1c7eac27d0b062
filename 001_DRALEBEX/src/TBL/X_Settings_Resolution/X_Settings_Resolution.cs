/*
 * Stores the table of resolution pairs, each an id with resolution_L and resolution_H, in a static
 * list and a map keyed by id. It converts that table between a workbook's "Data" sheet and a
 * packet stream. Data.ExcelLoad parses rows and Data.WriteFile emits one packet per row. Values
 * holds a row and serializes its three integers. Loader.Init registers the Values factory and
 * clears the table. Loader.WriteFile refreshes X_Settings_Resolution.bytes only when the new bytes
 * differ. Loader.ReadFile rebuilds the table from a packet stream.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Schema;
using ReaL;

namespace TBL.X_Settings_Resolution
{
    public class Data
    {
        /// <summary>
        /// Resolution rows in the order added. Rows that share an id are all kept.
        /// </summary>
        public static List<Values> list = new List<Values>();
        /// <summary>
        /// Maps id to the last row added with that id.
        /// </summary>
        public static Dictionary<int, Values> map = new Dictionary<int, Values>();
        public Data()
        {
        }

        /// <summary>
        /// Both collections are updated together. A repeated id overwrites the map entry without an
        /// exception.
        /// </summary>
        public static void Add(Values item)
        {
            Data.list.Add(item);
            Data.map[item.id] = item;
        }

        public static void ExcelLoad(string path)
        {
            // Live outside the try so the catch can report the row, as row + 1 in spreadsheet
            // numbering.
            int row = 0;
            int col = 0;
            ExcelImporter ei = new ExcelImporter();
            try
            {
                ei.Open(path);
                string[,] cell = ei.GetSheet("Data");
                Data.list.Clear();
                // Begins at the fourth sheet row and stops at an empty or EOF first cell, in any
                // letter case.
                for (row = 3; row < cell.GetLength(0); ++row)
                {
                    Values item = new Values();
                    if (cell[row, 0].ToUpper() == "EOF" || cell[row, 0].Length == 0)
                    {
                        break;
                    }
                    // All three cells must be integer text in this column order. A non-numeric
                    // cell throws and is reported by the catch.
                    item.id = Convert.ToInt32(cell[row, 0]);
                    ++col;
                    item.resolution_L = Convert.ToInt32(cell[row, 1]);
                    ++col;
                    item.resolution_H = Convert.ToInt32(cell[row, 2]);
                    ++col;
                    // Duplicate ids are only logged, and the row is kept.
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
                // Rethrows with workbook, sheet and row, followed by the original exception's
                // text.
                throw new System.Exception(" convert failure : excel(X_Settings_Resolution).sheet(Data) row:" + (row + 1) + " col:" + Convert.ToChar(col + 65) + "\n" + e.ToString());
            }
            finally
            {
                // Disposes the importer even when a conversion fails.
                ei.Dispose();
            }
        }

        /// <summary>
        /// Writes one packet per row in list order. Clearing the reused Packet first keeps the rows
        /// from running together.
        /// </summary>
        public static void WriteFile(Stream stream)
        {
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
        /// One resolution row. Write and Read must keep the order id, resolution_L, resolution_H,
        /// because that order is the record's byte layout.
        /// </summary>
        [System.Serializable]
        public class Values : Protocol
        {
            public int id;
            public int resolution_L;
            public int resolution_H;

            public Values()
            {
            }

            public override Protocol Create()
            {
                return new Values();
            }

            public override string repository_id()
            {
                return "TBL.X_Settings_Resolution.Data";
            }

            public override void Init()
            {
                Values.Init(this);
            }

            public static void Init(Values self)
            {
                self.id = 0;
                self.resolution_L = 0;
                self.resolution_H = 0;
            }

            public override ProtocolFactory factoryObject()
            {
                return Values.Factory.Instance();
            }

            public void CopyFrom(Values arg)
            {
                this.id = arg.id;
                this.resolution_L = arg.resolution_L;
                this.resolution_H = arg.resolution_H;
            }

            /// <summary>
            /// All three fields must match. &amp;= evaluates each comparison.
            /// </summary>
            public bool Compare(Values arg)
            {
                bool ret = true;
                ret &= this.id == arg.id;
                ret &= this.resolution_L == arg.resolution_L;
                ret &= this.resolution_H == arg.resolution_H;
                return ret;
            }

            /// <summary>
            /// The Protocol part of the object goes first, then the three integers.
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
                /// Registers the factory under X_Settings_Resolution on the first call only. Later
                /// calls keep the existing instance.
                /// </summary>
                public static void Init()
                {
                    if (Values.Factory.selfInstance != null)
                    {
                        return;
                    }
                    Values.Factory.selfInstance = (Values.Factory)ProtocolBroker.registProtocolFactory("X_Settings_Resolution", 0, new Values.Factory());
                }

                public static Values.Factory Instance()
                {
                    return Values.Factory.selfInstance;
                }

                public override string repository_id()
                {
                    return "TBL.X_Settings_Resolution.Data";
                }

                public override Protocol Create()
                {
                    return new Values();
                }
            }

            public static void Write(Packet packet, Values arg)
            {
                Protocol.Write(packet, arg.id);
                Protocol.Write(packet, arg.resolution_L);
                Protocol.Write(packet, arg.resolution_H);
            }

            /// <summary>
            /// Reads the three integers in the order Write wrote them.
            /// </summary>
            public static void Read(Packet packet, ref Values arg)
            {
                Protocol.Read(packet, ref arg.id);
                Protocol.Read(packet, ref arg.resolution_L);
                Protocol.Read(packet, ref arg.resolution_H);
            }
        }
    }
}
namespace TBL.X_Settings_Resolution
{
    /// <summary>
    /// Init should precede ExcelLoad or ReadFile, because it registers the factory and empties list
    /// and map before they are refilled.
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
        /// Replaces fileName with tempFileName unless both exist with identical bytes, so identical
        /// output leaves the existing file as it is. Different lengths decide the result without
        /// reading any bytes.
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

                while (isIdentity && sourceStream.BaseStream.Length > sourceStream.BaseStream.Position)
                {
                    // Compares one byte from each file per pass and stops at the first difference.
                    if (sourceStream.ReadByte() != targetStream.ReadByte())
                    {
                        isIdentity = false;
                        break;
                    }
                }

                // Both files are closed before any copy, so the target is not still open while it
                // is overwritten.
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
        /// Writes to a temporary file, copies it to X_Settings_Resolution.bytes in the directory
        /// path names only if the content changed, then deletes the temporary file. For "C:\out",
        /// the target is "C:\out\X_Settings_Resolution.bytes".
        /// </summary>
        public void WriteFile(string path)
        {
            string fileName = Path.GetTempFileName();
            FileStream stream = new FileStream(fileName, FileMode.Create);
            Data.WriteFile(stream);
            stream.Close();

            CheckReplaceFile(fileName, Path.GetDirectoryName(path + "\\") + "\\X_Settings_Resolution.bytes");
            File.Delete(fileName);
        }
        public string GetFileName()
        {
            return "X_Settings_Resolution";
        }
        /// <summary>
        /// language is ignored. Chunks of up to 1024 bytes feed the PacketBuffer. Only decoded
        /// objects reporting TBL.X_Settings_Resolution.Data are added, and this method closes
        /// stream when done.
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
            // Set to 1 only to enter the loop. End of stream makes Read return 0, which ends it.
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
                            case "TBL.X_Settings_Resolution.Data":
                                Data.Add((Data.Values)factory);
                                break;
                            default:
                                break;
                        }
                    }
                }
                catch (Exception e)
                {
                    // Logs the exception and stops reading. Rows read before the failure remain.
                    Console.WriteLine(e.ToString());
                    readSize = 0;
                }
            }
            stream.Close();
        }
    }
}
