/*
 * Turns a spreadsheet table of animation entries, each an id, a name and a duration, into a binary
 * packet file and reads that file back. Loader.Init registers the Values factory and clears the
 * shared list and map. ExcelLoad or ReadFile then fill them through Data.Add. WriteFile serializes
 * the list to a temporary file, which overwrites X_CarmaAnimation.bytes only when the bytes
 * differ. Values holds one row and defines the packet layout, which is written and read in the
 * same field order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ReaL;

namespace TBL
{
    namespace X_CarmaAnimation
    {
        /// <summary>
        /// Exposes the X_CarmaAnimation table through the ILoader members by delegating to the
        /// static Data store.
        /// </summary>
        public class Loader : ReaL.ILoader
        {
            #region Interfaces
            /// <summary>
            /// The factory is registered first so ReadFile can create rows from packets. map is
            /// cleared only here, since ExcelLoad clears just list.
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
            /// Copies the temporary file over the target only when the target is missing, has a
            /// different length, or differs in some byte, so an identical file is not rewritten.
            /// </summary>
            public void CheckReplaceFile(string tempFileName, string fileName)
            {
                if (File.Exists(fileName))
                {
                    bool bMatch = true;
                    BinaryReader rout = new BinaryReader(File.OpenRead(fileName));
                    BinaryReader rin = new BinaryReader(File.OpenRead(tempFileName));
                    if (rout.BaseStream.Length != rin.BaseStream.Length)
                        bMatch = false;

                    // The loop runs only when the lengths match, so checking rout's position alone
                    // keeps both readers in step.
                    while (bMatch && rout.BaseStream.Length > rout.BaseStream.Position)
                    {
                        if (rout.ReadByte() != rin.ReadByte())
                        {
                            bMatch = false;
                            break;
                        }
                    }
                    rout.BaseStream.Close();
                    rin.BaseStream.Close();
                    if (!bMatch) File.Copy(tempFileName, fileName, true);
                }
                else
                    File.Copy(tempFileName, fileName, true);
            }

            /// <summary>
            /// Serializes to a temporary file, closes it so the bytes are complete, and compares it
            /// with "&lt;dir&gt;\X_CarmaAnimation.bytes". The temporary file is then removed. With
            /// path "anim", the appended backslash makes GetDirectoryName return "anim".
            /// </summary>
            public void WriteFile(string path)
            {
                string tempfileName = System.IO.Path.GetTempFileName();
                var tempWritter = new FileStream(tempfileName, FileMode.Create);
                Data.WriteFile(tempWritter);
                tempWritter.Close();
                CheckReplaceFile(tempfileName, System.IO.Path.GetDirectoryName(path + "\\") + "\\X_CarmaAnimation.bytes");
                File.Delete(tempfileName);
            }

            public string GetFileName()
            {
                return "X_CarmaAnimation";
            }

            /// <summary>
            /// Reads the stream in chunks of up to 1024 bytes, takes complete packets out of the
            /// PacketBuffer, and adds those whose repository_id is "TBL.X_CarmaAnimation.Data".
            /// Rows are appended to the current list and map without clearing them.
            /// </summary>
            public void ReadFile(System.IO.Stream stream, string language)
            {
                if (language.Length > 0)
                {
                }
                byte[] buffer = new byte[1024];
                var packet = new Packet();
                var packetBuffer = new PacketBuffer();
                packetBuffer.Init();
                // Set to 1 so the first Read happens. A Read of 0 at the end of the stream ends
                // the loop.
                int read = 1;
                while (read > 0)
                {
                    try
                    {
                        read = stream.Read(buffer, 0, buffer.GetLength(0));
                        packetBuffer.addBuffer(buffer, read);
                        while (packetBuffer.readPacket(ref packet))
                        {
                            var proto = ProtocolBroker.createProtocol(packet);
                            // A packet the broker cannot turn into a Protocol stops extraction for
                            // the current chunk only.
                            if (proto == null) break;
                            switch (proto.repository_id())
                            {

                                case "TBL.X_CarmaAnimation.Data":
                                    {
                                        Data.Add((TBL.X_CarmaAnimation.Data.Values)proto);
                                        break;
                                    }
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        // Prints the failure and forces the loop to end. Rows added before the
                        // failure remain in Data.
                        System.Console.WriteLine(e.ToString());
                        read = 0;
                    }
                }
                // Closes the stream once the loop ends by either route.
                stream.Close();
            }
            #endregion
        }

        /// <summary>
        /// Static store for the animation rows. list keeps order and duplicates, and map keeps the
        /// last row per id.
        /// </summary>
        public class Data
        {
            #region global functions
            public static List<Data.Values> list = new List<Data.Values>();
            public static Dictionary<int, Data.Values> map = new Dictionary<int, Data.Values>();

            /// <summary>
            /// Example: ids 3, 3 give two list entries and one map key, which holds the second row.
            /// </summary>
            public static void Add(Data.Values item)
            {
                list.Add(item);
                map[item.id] = item;
            }
            /// <summary>
            /// Rebuilds list from the sheet "Data", starting at row index 3 and stopping at the
            /// sheet's end or at a first cell that is empty or "EOF". Columns 0 to 2 are read in
            /// order, with none skipped.
            /// </summary>
            public static void ExcelLoad(string path)
            {
                int count_row = 0;
                int count_col = 0;
                ExcelImporter excel = new ExcelImporter();
                try
                {
                    excel.Open(path);
                    string[,] page = excel.GetSheet("Data");
                    Data.list.Clear();
                    for (count_row = 3; count_row < page.GetLength(0); ++count_row)
                    {
                        Data.Values data = new Data.Values();
                        if (page[count_row, 0].ToUpper() == "EOF" || page[count_row, 0].Length == 0)
                            break;
                        data.id = System.Convert.ToInt32(page[count_row, 0]); ++count_col;
                        data.AnimName = System.Convert.ToString(page[count_row, 1]); ++count_col;
                        // Convert.ToSingle parses with the current culture's number format, so the
                        // same cell can give different values under different cultures. A cell
                        // that does not parse throws, and the catch below reports the row.
                        data.During = System.Convert.ToSingle(page[count_row, 2]); ++count_col;
                        // A repeated id is only reported on the console, and the row is still
                        // added.
                        foreach (Data.Values item in Data.list)
                        {
                            if (item.id == data.id)
                                System.Console.WriteLine("Data.id:" + item.id.ToString() + ") Duplicated!!");
                        }
                        Add(data);
                    }
                }
                catch (Exception e)
                {
                    // The row number is 1-based (index 3 is reported as row 4), and 65, the code
                    // of 'A', turns count_col into a letter.
                    throw new Exception(" convert failure : excel(X_CarmaAnimation).sheet(Data) row:" + (count_row + 1).ToString() + " col:" + System.Convert.ToChar(count_col + 65) + "\n" + e.ToString());
                }
                finally
                {
                    // Releases the workbook on both success and failure.
                    excel.Dispose();
                }
            }
            /// <summary>
            /// One packet per row in list order. The single Packet is cleared before each row.
            /// </summary>
            public static void WriteFile(Stream stream)
            {
                Packet packet = new Packet();
                foreach (Data.Values data in Data.list)
                {
                    packet.clear();
                    data.WritePacket(packet);
                    packet.setValidPacket(false);
                    stream.Write(packet.getPacketBuffer(), 0, packet.getPacketSize());
                }
            }
            #endregion
            [Serializable]
            public class Values : Protocol
            {
                #region source code
                public int id = 0;
                public string AnimName = string.Empty;
                /// <summary>
                /// Duration value read from column 2 and written to packets as a float.
                /// </summary>
                public float During = 0.0f;

                public Values()
                {
                }
                #endregion
                #region auto generate function(protocol)
                public override Protocol Create()
                {
                    return new Data.Values();
                }

                public override string repository_id()
                {
                    return "TBL.X_CarmaAnimation.Data";
                }

                public override void Init()
                {
                    Init(this);
                }

                /// <summary>
                /// Restores the field-initializer defaults: zero id, empty name and zero duration.
                /// </summary>
                public static void Init(Data.Values self)
                {
                    self.id = 0;
                    self.AnimName = string.Empty;
                    self.During = 0.0f;
                }

                public override ProtocolFactory factoryObject()
                {
                    return Data.Values.Factory.Instance();
                }

                public void CopyFrom(Data.Values arg)
                {
                    this.id = arg.id;
                    this.AnimName = arg.AnimName;
                    this.During = arg.During;
                }

                /// <summary>
                /// During is compared with exact float equality, so values that differ only by
                /// rounding do not match.
                /// </summary>
                public bool Compare(Data.Values arg)
                {
                    bool match = true;
                    match &= (this.id == arg.id);
                    match &= (this.AnimName == arg.AnimName);
                    match &= (this.During == arg.During);
                    return match;
                }

                public override void WritePacket(Packet packet)
                {
                    Protocol.Write(packet, (ReaL.Protocol)this);
                    Write(packet, this);
                }

                /// <summary>
                /// Field order id, AnimName, During defines the packet layout and must match Read.
                /// </summary>
                public static void Write(Packet packet, Data.Values arg)
                {
                    Protocol.Write(packet, arg.id);
                    Protocol.Write(packet, arg.AnimName);
                    Protocol.Write(packet, arg.During);
                }

                /// <summary>
                /// Uses a local alias because this cannot be passed by ref. Because the alias
                /// refers to the same object, Read fills this object's fields.
                /// </summary>
                public override void ReadPacket(Packet packet)
                {
                    Data.Values self = this;
                    Read(packet, ref self);
                }

                /// <summary>
                /// Reads in the same order Write uses. Any other order would assign values to the
                /// wrong fields.
                /// </summary>
                public static void Read(Packet packet, ref Data.Values arg)
                {
                    Protocol.Read(packet, ref arg.id);
                    Protocol.Read(packet, ref arg.AnimName);
                    Protocol.Read(packet, ref arg.During);
                }

                /// <summary>
                /// Registered with ProtocolBroker under "X_CarmaAnimation". Its repository_id
                /// matches the case label in Loader.ReadFile.
                /// </summary>
                public class Factory : ProtocolFactory
                {
                    static public Data.Values.Factory selfInstance = null;

                    /// <summary>
                    /// The early return makes repeated calls harmless, and only the first call
                    /// registers the factory.
                    /// </summary>
                    public static void Init()
                    {
                        if (selfInstance != null)
                            return;
                        selfInstance = (Data.Values.Factory)ProtocolBroker.registProtocolFactory("X_CarmaAnimation", 0, new Data.Values.Factory());
                    }

                    /// <summary>
                    /// Returns null until Init has been called.
                    /// </summary>
                    public static Data.Values.Factory Instance()
                    {
                        return selfInstance;
                    }

                    public override string repository_id()
                    {
                        return "TBL.X_CarmaAnimation.Data";
                    }

                    public override Protocol Create()
                    {
                        return new Data.Values();
                    }
                }
                #endregion
            }
        }
    }
}
