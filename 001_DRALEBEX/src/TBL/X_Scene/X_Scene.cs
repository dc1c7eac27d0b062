/*
 * Loads the scene table from the "Data" sheet of a workbook, keeps it in a static list and a map
 * keyed by Mode, and writes or reads it as a stream of packets. Data.ExcelLoad converts rows into
 * Values and stores them through Data.Add, and Data.WriteFile emits one packet per list entry.
 * Loader drives these steps. Its Init registers the Values factory with ProtocolBroker and empties
 * both collections. Its WriteFile builds a temporary file and copies it over X_Scene.bytes only
 * when the bytes differ. Its ReadFile rebuilds the collections from such a stream.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Schema;
using ReaL;

namespace TBL.X_Scene
{
    public class Data
    {
        /// <summary>
        /// Scenes in insertion order. WriteFile writes them in this order, and two rows with the
        /// same Mode both stay here.
        /// </summary>
        public static List<Values> list = new List<Values>();
        /// <summary>
        /// Keyed by Mode rather than by an ID column. When a Mode repeats, the later row replaces
        /// the earlier one.
        /// </summary>
        public static Dictionary<int, Values> map = new Dictionary<int, Values>();
        public Data()
        {
        }

        /// <summary>
        /// Keeps list and map in step. The indexer overwrites an existing Mode instead of throwing.
        /// </summary>
        public static void Add(Values item)
        {
            Data.list.Add(item);
            Data.map[item.Mode] = item;
        }

        public static void ExcelLoad(string path)
        {
            // Declared before the try so the catch message can use them. row + 1 turns the
            // zero-based index into the row number a spreadsheet shows.
            int row = 0;
            int col = 0;
            ExcelImporter ei = new ExcelImporter();
            try
            {
                ei.Open(path);
                string[,] cell = ei.GetSheet("Data");
                Data.list.Clear();
                // The first data row is index 3. An empty first cell or EOF in any case stops the
                // scan before the sheet runs out.
                for (row = 3; row < cell.GetLength(0); ++row)
                {
                    Values item = new Values();
                    if (cell[row, 0].ToUpper() == "EOF" || cell[row, 0].Length == 0)
                    {
                        break;
                    }
                    // Nine cells are read by position, 0 to 8, so the sheet columns must stay in
                    // this order. Any integer cell that does not parse throws into the catch
                    // block.
                    item.Mode = Convert.ToInt32(cell[row, 0]);
                    ++col;
                    // Convert.ToString returns the cell text unchanged, so MapName keeps whatever
                    // the cell holds, including an empty string.
                    item.MapName = Convert.ToString(cell[row, 1]);
                    ++col;
                    item.ReadyTime = Convert.ToInt32(cell[row, 2]);
                    ++col;
                    item.EnemyReadyTiem = Convert.ToInt32(cell[row, 3]);
                    ++col;
                    item.GameTime = Convert.ToInt32(cell[row, 4]);
                    ++col;
                    item.description = Convert.ToInt32(cell[row, 5]);
                    ++col;
                    item.BackMusicId = Convert.ToInt32(cell[row, 6]);
                    ++col;
                    item.Mirrored = Convert.ToInt32(cell[row, 7]);
                    ++col;
                    item.PromoteRegular = Convert.ToString(cell[row, 8]);
                    ++col;
                    // A repeated Mode is only logged, and the row is still stored.
                    foreach (Values checkItem in Data.list)
                    {
                        if (checkItem.Mode == item.Mode)
                        {
                            Console.WriteLine("Data.Mode:" + checkItem.Mode + ") Duplicated!!");
                        }
                    }
                    Data.Add(item);
                }
            }
            catch (System.Exception e)
            {
                // Rethrows with workbook, sheet and row added, and the inner exception's text
                // follows a line break.
                throw new System.Exception(" convert failure : excel(X_Scene).sheet(Data) row:" + (row + 1) + " col:" + Convert.ToChar(col + 65) + "\n" + e.ToString());
            }
            finally
            {
                // Releases the importer on both the success path and the failure path.
                ei.Dispose();
            }
        }

        public static void WriteFile(Stream stream)
        {
            // One Packet is reused for every scene. clear() resets it first so each write holds a
            // single record.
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
        /// One scene row. The two strings start as empty rather than null, and Init restores them
        /// to empty. Write and Read must keep the same nine-field order, because that order is the
        /// byte layout.
        /// </summary>
        [System.Serializable]
        public class Values : Protocol
        {
            public int Mode;
            public string MapName = string.Empty;
            public int ReadyTime;
            public int EnemyReadyTiem;
            public int GameTime;
            public int description;
            public int BackMusicId;
            public int Mirrored;
            public string PromoteRegular = string.Empty;

            public Values()
            {
            }

            public override Protocol Create()
            {
                return new Values();
            }

            public override string repository_id()
            {
                return "TBL.X_Scene.Data";
            }

            public override void Init()
            {
                Values.Init(this);
            }

            public static void Init(Values self)
            {
                self.Mode = 0;
                self.MapName = string.Empty;
                self.ReadyTime = 0;
                self.EnemyReadyTiem = 0;
                self.GameTime = 0;
                self.description = 0;
                self.BackMusicId = 0;
                self.Mirrored = 0;
                self.PromoteRegular = string.Empty;
            }

            public override ProtocolFactory factoryObject()
            {
                return Values.Factory.Instance();
            }

            /// <summary>
            /// Strings are assigned by reference, which is harmless because .NET strings cannot be
            /// changed in place.
            /// </summary>
            public void CopyFrom(Values arg)
            {
                this.Mode = arg.Mode;
                this.MapName = arg.MapName;
                this.ReadyTime = arg.ReadyTime;
                this.EnemyReadyTiem = arg.EnemyReadyTiem;
                this.GameTime = arg.GameTime;
                this.description = arg.description;
                this.BackMusicId = arg.BackMusicId;
                this.Mirrored = arg.Mirrored;
                this.PromoteRegular = arg.PromoteRegular;
            }

            /// <summary>
            /// Every field is checked because &amp;= does not short-circuit. The string fields use
            /// ==, which compares content, not identity.
            /// </summary>
            public bool Compare(Values arg)
            {
                bool ret = true;
                ret &= this.Mode == arg.Mode;
                ret &= this.MapName == arg.MapName;
                ret &= this.ReadyTime == arg.ReadyTime;
                ret &= this.EnemyReadyTiem == arg.EnemyReadyTiem;
                ret &= this.GameTime == arg.GameTime;
                ret &= this.description == arg.description;
                ret &= this.BackMusicId == arg.BackMusicId;
                ret &= this.Mirrored == arg.Mirrored;
                ret &= this.PromoteRegular == arg.PromoteRegular;
                return ret;
            }

            /// <summary>
            /// Writes the Protocol part of the object first, then the nine fields through Write.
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
                /// Registers the factory with ProtocolBroker under X_Scene once. A second call
                /// returns without registering again. Until then, Instance returns null.
                /// </summary>
                public static void Init()
                {
                    if (Values.Factory.selfInstance != null)
                    {
                        return;
                    }
                    Values.Factory.selfInstance = (Values.Factory)ProtocolBroker.registProtocolFactory("X_Scene", 0, new Values.Factory());
                }

                public static Values.Factory Instance()
                {
                    return Values.Factory.selfInstance;
                }

                public override string repository_id()
                {
                    return "TBL.X_Scene.Data";
                }

                public override Protocol Create()
                {
                    return new Values();
                }
            }

            public static void Write(Packet packet, Values arg)
            {
                Protocol.Write(packet, arg.Mode);
                Protocol.Write(packet, arg.MapName);
                Protocol.Write(packet, arg.ReadyTime);
                Protocol.Write(packet, arg.EnemyReadyTiem);
                Protocol.Write(packet, arg.GameTime);
                Protocol.Write(packet, arg.description);
                Protocol.Write(packet, arg.BackMusicId);
                Protocol.Write(packet, arg.Mirrored);
                Protocol.Write(packet, arg.PromoteRegular);
            }

            /// <summary>
            /// Reads the fields back in exactly Write's order. A mismatch would shift every later
            /// field.
            /// </summary>
            public static void Read(Packet packet, ref Values arg)
            {
                Protocol.Read(packet, ref arg.Mode);
                Protocol.Read(packet, ref arg.MapName);
                Protocol.Read(packet, ref arg.ReadyTime);
                Protocol.Read(packet, ref arg.EnemyReadyTiem);
                Protocol.Read(packet, ref arg.GameTime);
                Protocol.Read(packet, ref arg.description);
                Protocol.Read(packet, ref arg.BackMusicId);
                Protocol.Read(packet, ref arg.Mirrored);
                Protocol.Read(packet, ref arg.PromoteRegular);
            }
        }
    }
}
namespace TBL.X_Scene
{
    /// <summary>
    /// Call Init before ExcelLoad or ReadFile. Init registers the factory and empties list and map,
    /// and ReadFile only appends through Data.Add.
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
        /// Copies tempFileName over fileName only when fileName is missing or differs, so an
        /// unchanged table leaves the existing file untouched. Lengths are compared first, and the
        /// byte loop runs only when they match. Two empty files count as identical.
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
                    // Both readers advance one byte per pass so their positions stay aligned. The
                    // first mismatch ends the scan.
                    if (sourceStream.ReadByte() != targetStream.ReadByte())
                    {
                        isIdentity = false;
                        break;
                    }
                }

                // Both handles are closed before the copy, so fileName is no longer held open when
                // it is overwritten.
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
        /// The table goes to a temporary file first and is then compared with the target. Appending
        /// a backslash makes GetDirectoryName return path itself, so "C:\out" gives
        /// "C:\out\X_Scene.bytes". The temporary file is deleted after the compare, whether or not
        /// it was copied.
        /// </summary>
        public void WriteFile(string path)
        {
            string fileName = Path.GetTempFileName();
            FileStream stream = new FileStream(fileName, FileMode.Create);
            Data.WriteFile(stream);
            stream.Close();

            CheckReplaceFile(fileName, Path.GetDirectoryName(path + "\\") + "\\X_Scene.bytes");
            File.Delete(fileName);
        }
        public string GetFileName()
        {
            return "X_Scene";
        }
        /// <summary>
        /// language is not used. The stream is read in 1024-byte chunks into a PacketBuffer. Only
        /// objects that report TBL.X_Scene.Data are added, and others are skipped. This method
        /// closes stream itself.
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
            // Starts at 1 so the loop runs at least once. Read returns 0 at end of stream, and
            // that final empty chunk is still passed to addBuffer before the loop ends.
            int readSize = 1;
            while (readSize > 0)
            {
                try
                {
                    readSize = stream.Read(packet, 0, packet.GetLength(0));
                    packetBuffer.addBuffer(packet, readSize);
                    // Takes every packet the buffer can complete before the next chunk is read.
                    while (packetBuffer.readPacket(ref packetStorage))
                    {
                        Protocol factory = ProtocolBroker.createProtocol(packetStorage);
                        if (factory == null)
                        {
                            break;
                        }

                        switch (factory.repository_id())
                        {
                            case "TBL.X_Scene.Data":
                                Data.Add((Data.Values)factory);
                                break;
                            default:
                                break;
                        }
                    }
                }
                catch (Exception e)
                {
                    // Any exception is printed and ends reading. Scenes added before it stay in
                    // the collections.
                    Console.WriteLine(e.ToString());
                    readSize = 0;
                }
            }
            stream.Close();
        }
    }
}
