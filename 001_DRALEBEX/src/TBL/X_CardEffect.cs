/*
 * Turns a spreadsheet table of card effects into a binary packet file and reads that file back
 * into memory. Loader ties the steps together: Init registers the Values factory with
 * ProtocolBroker and empties the shared list and map, and ExcelLoad and ReadFile then fill them.
 * WriteFile serializes the rows to a temporary file, and that file replaces the target .bytes file
 * only when the content differs. Data keeps the rows in a static list and an id-keyed map, and
 * Values holds one row together with its packet read/write code. ReadFile expects Factory.Init to
 * have run, since it sorts created protocols by the repository id that Values reports.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ReaL;

namespace TBL
{
    namespace X_CardEffect
    {
        /// <summary>
        /// Exposes the X_CardEffect table through the ILoader members by delegating to the static
        /// Data store.
        /// </summary>
        public class Loader : ReaL.ILoader
        {
            #region Interfaces
            /// <summary>
            /// Registers the factory before the stores are cleared, so packets for this table can
            /// be created during a later ReadFile. Clearing map here matters because Data.ExcelLoad
            /// clears only list.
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
            /// Overwrites fileName with tempFileName only if the target is missing or its bytes
            /// differ, and leaves an identical file untouched. A length mismatch sets bMatch before
            /// the loop, so the byte loop never runs. Otherwise both streams have the same length
            /// and are read in step until the first differing byte.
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

                    // Checking only rout's position is enough, because the loop runs only when
                    // both lengths are equal.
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
            /// Writes every row to a fresh temporary file and closes it, so its bytes are flushed
            /// before the comparison. It then compares that file with the target and deletes it.
            /// GetTempFileName already creates an empty file, which FileMode.Create truncates and
            /// reuses.
            /// </summary>
            public void WriteFile(string path)
            {
                string tempfileName = System.IO.Path.GetTempFileName();
                var tempWritter = new FileStream(tempfileName, FileMode.Create);
                Data.WriteFile(tempWritter);
                tempWritter.Close();
                // Appending a backslash makes GetDirectoryName return the directory path itself.
                // Example: "out" becomes "out\", whose directory name is "out", so the target is
                // "out\X_CardEffect.bytes".
                CheckReplaceFile(tempfileName, System.IO.Path.GetDirectoryName(path + "\\") + "\\X_CardEffect.bytes");
                File.Delete(tempfileName);
            }

            /// <summary>
            /// The same base name that WriteFile uses for its .bytes file.
            /// </summary>
            public string GetFileName()
            {
                return "X_CardEffect";
            }

            /// <summary>
            /// Reads the stream in chunks of up to 1024 bytes into a PacketBuffer and turns each
            /// packet it yields into a Protocol through ProtocolBroker. Only objects whose
            /// repository_id is "TBL.X_CardEffect.Data" are added to Data, and any other id falls
            /// through the switch. Rows are appended to whatever list and map already hold.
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
                // Starting at 1 makes the loop body run at least once. When Read returns 0 at the
                // end of the stream, that empty chunk is still passed to the buffer, and then the
                // loop ends.
                int read = 1;
                while (read > 0)
                {
                    try
                    {
                        read = stream.Read(buffer, 0, buffer.GetLength(0));
                        packetBuffer.addBuffer(buffer, read);
                        // Takes every packet the buffer can yield from the bytes so far before the
                        // next chunk is read.
                        while (packetBuffer.readPacket(ref packet))
                        {
                            var proto = ProtocolBroker.createProtocol(packet);
                            // A packet the broker cannot turn into a Protocol ends extraction for
                            // this chunk, but reading further chunks continues.
                            if (proto == null) break;
                            switch (proto.repository_id())
                            {

                                case "TBL.X_CardEffect.Data":
                                    {
                                        Data.Add((TBL.X_CardEffect.Data.Values)proto);
                                        break;
                                    }
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        // Any exception while reading is printed and ends the outer loop by
                        // forcing read to 0. Rows added before the failure stay loaded.
                        System.Console.WriteLine(e.ToString());
                        read = 0;
                    }
                }
                // The caller's stream is closed here after the loop, whether the loop ended at the
                // end of the stream or after a caught exception.
                stream.Close();
            }
            #endregion
        }

        /// <summary>
        /// Static store for the card-effect rows. list keeps order and duplicates, and map keeps
        /// the last row added for each id.
        /// </summary>
        public class Data
        {
            #region global functions
            /// <summary>
            /// Both the ExcelLoad and ReadFile paths append here, and WriteFile serializes this
            /// list in order.
            /// </summary>
            public static List<Data.Values> list = new List<Data.Values>();
            public static Dictionary<int, Data.Values> map = new Dictionary<int, Data.Values>();

            /// <summary>
            /// Example: adding ids 1, 2, 1 gives three list entries and two map keys, and key 1
            /// holds the later row.
            /// </summary>
            public static void Add(Data.Values item)
            {
                list.Add(item);
                map[item.id] = item;
            }
            /// <summary>
            /// Fills list from the sheet "Data", starting at row index 3 and stopping at the end of
            /// the sheet or at the first row whose first cell is empty or "EOF" in any case. Column
            /// 1 is never read. map is not cleared here.
            /// </summary>
            public static void ExcelLoad(string path)
            {
                // Declared outside the try so the catch can report how far conversion got.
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
                        data.fn_type = System.Convert.ToInt32(page[count_row, 2]); ++count_col;
                        // The ten level values come from the consecutive columns 3 to 12, one per
                        // array index.
                        data.card_level_effect[0] = System.Convert.ToInt32(page[count_row, 3]); ++count_col;
                        data.card_level_effect[1] = System.Convert.ToInt32(page[count_row, 4]); ++count_col;
                        data.card_level_effect[2] = System.Convert.ToInt32(page[count_row, 5]); ++count_col;
                        data.card_level_effect[3] = System.Convert.ToInt32(page[count_row, 6]); ++count_col;
                        data.card_level_effect[4] = System.Convert.ToInt32(page[count_row, 7]); ++count_col;
                        data.card_level_effect[5] = System.Convert.ToInt32(page[count_row, 8]); ++count_col;
                        data.card_level_effect[6] = System.Convert.ToInt32(page[count_row, 9]); ++count_col;
                        data.card_level_effect[7] = System.Convert.ToInt32(page[count_row, 10]); ++count_col;
                        data.card_level_effect[8] = System.Convert.ToInt32(page[count_row, 11]); ++count_col;
                        data.card_level_effect[9] = System.Convert.ToInt32(page[count_row, 12]); ++count_col;
                        data.remove_buff = System.Convert.ToInt32(page[count_row, 13]); ++count_col;
                        data.add_buff = System.Convert.ToInt32(page[count_row, 14]); ++count_col;
                        data.change_buff = System.Convert.ToInt32(page[count_row, 15]); ++count_col;
                        data.finished_remove_buff = System.Convert.ToInt32(page[count_row, 16]); ++count_col;
                        data.power_id = System.Convert.ToInt32(page[count_row, 17]); ++count_col;
                        data.skill_id = System.Convert.ToInt32(page[count_row, 18]); ++count_col;
                        // This text column is read with Convert.ToString, so unlike the integer
                        // columns it cannot fail to parse.
                        data.card_effect_for_string = System.Convert.ToString(page[count_row, 19]); ++count_col;
                        // A repeated id only produces a console warning. The row is still added,
                        // and in map it replaces the earlier row.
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
                    // The row is reported 1-based, so a failure on index 3 reads as row 4. Adding
                    // 65, the code of 'A', turns count_col into a letter, and the inner exception
                    // text is appended.
                    throw new Exception(" convert failure : excel(X_CardEffect).sheet(Data) row:" + (count_row + 1).ToString() + " col:" + System.Convert.ToChar(count_col + 65) + "\n" + e.ToString());
                }
                finally
                {
                    // Releases the workbook whether parsing succeeded or threw.
                    excel.Dispose();
                }
            }
            /// <summary>
            /// Writes one packet per row in list order, clearing the shared Packet before each row
            /// so no bytes from the previous row remain.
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
            /// <summary>
            /// One card-effect row. Because it is a Protocol, the registered factory can create it
            /// from a packet during ReadFile.
            /// </summary>
            [Serializable]
            public class Values : Protocol
            {
                #region source code
                public int id = 0;
                public int fn_type = 0;
                /// <summary>
                /// Always ten slots. Init reallocates ten, and CopyFrom, Compare and Read index
                /// into the existing array.
                /// </summary>
                public int[] card_level_effect = new int[10];
                public int remove_buff = 0;
                public int add_buff = 0;
                public int change_buff = 0;
                public int finished_remove_buff = 0;
                public int power_id = 0;
                public int skill_id = 0;
                public string card_effect_for_string = string.Empty;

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
                    return "TBL.X_CardEffect.Data";
                }

                public override void Init()
                {
                    Init(this);
                }

                /// <summary>
                /// Restores the field-initializer defaults, including a fresh zeroed ten-slot
                /// card_level_effect array.
                /// </summary>
                public static void Init(Data.Values self)
                {
                    self.id = 0;
                    self.fn_type = 0;
                    self.card_level_effect = new int[10];
                    self.remove_buff = 0;
                    self.add_buff = 0;
                    self.change_buff = 0;
                    self.finished_remove_buff = 0;
                    self.power_id = 0;
                    self.skill_id = 0;
                    self.card_effect_for_string = string.Empty;
                }

                public override ProtocolFactory factoryObject()
                {
                    return Data.Values.Factory.Instance();
                }

                /// <summary>
                /// Copies the ten level values element by element into this object's own array, so
                /// the two objects never share it afterwards.
                /// </summary>
                public void CopyFrom(Data.Values arg)
                {
                    this.id = arg.id;
                    this.fn_type = arg.fn_type;
                    this.card_level_effect[0] = arg.card_level_effect[0];
                    this.card_level_effect[1] = arg.card_level_effect[1];
                    this.card_level_effect[2] = arg.card_level_effect[2];
                    this.card_level_effect[3] = arg.card_level_effect[3];
                    this.card_level_effect[4] = arg.card_level_effect[4];
                    this.card_level_effect[5] = arg.card_level_effect[5];
                    this.card_level_effect[6] = arg.card_level_effect[6];
                    this.card_level_effect[7] = arg.card_level_effect[7];
                    this.card_level_effect[8] = arg.card_level_effect[8];
                    this.card_level_effect[9] = arg.card_level_effect[9];
                    this.remove_buff = arg.remove_buff;
                    this.add_buff = arg.add_buff;
                    this.change_buff = arg.change_buff;
                    this.finished_remove_buff = arg.finished_remove_buff;
                    this.power_id = arg.power_id;
                    this.skill_id = arg.skill_id;
                    this.card_effect_for_string = arg.card_effect_for_string;
                }

                /// <summary>
                /// Every comparison runs because &amp;= does not short-circuit. The string is
                /// compared by value, and all ten array slots are checked by index.
                /// </summary>
                public bool Compare(Data.Values arg)
                {
                    bool match = true;
                    match &= (this.id == arg.id);
                    match &= (this.fn_type == arg.fn_type);
                    match &= (this.card_level_effect[0] == arg.card_level_effect[0]);
                    match &= (this.card_level_effect[1] == arg.card_level_effect[1]);
                    match &= (this.card_level_effect[2] == arg.card_level_effect[2]);
                    match &= (this.card_level_effect[3] == arg.card_level_effect[3]);
                    match &= (this.card_level_effect[4] == arg.card_level_effect[4]);
                    match &= (this.card_level_effect[5] == arg.card_level_effect[5]);
                    match &= (this.card_level_effect[6] == arg.card_level_effect[6]);
                    match &= (this.card_level_effect[7] == arg.card_level_effect[7]);
                    match &= (this.card_level_effect[8] == arg.card_level_effect[8]);
                    match &= (this.card_level_effect[9] == arg.card_level_effect[9]);
                    match &= (this.remove_buff == arg.remove_buff);
                    match &= (this.add_buff == arg.add_buff);
                    match &= (this.change_buff == arg.change_buff);
                    match &= (this.finished_remove_buff == arg.finished_remove_buff);
                    match &= (this.power_id == arg.power_id);
                    match &= (this.skill_id == arg.skill_id);
                    match &= (this.card_effect_for_string == arg.card_effect_for_string);
                    return match;
                }

                /// <summary>
                /// Writes the base Protocol part through the overload taking ReaL.Protocol, and
                /// then the row fields in Write's order.
                /// </summary>
                public override void WritePacket(Packet packet)
                {
                    Protocol.Write(packet, (ReaL.Protocol)this);
                    Write(packet, this);
                }

                /// <summary>
                /// The order must mirror Read: id, fn_type, the array as the count 10 followed by
                /// ten ints, then the six remaining ints and finally the string.
                /// </summary>
                public static void Write(Packet packet, Data.Values arg)
                {
                    Protocol.Write(packet, arg.id);
                    Protocol.Write(packet, arg.fn_type);
                    Protocol.Write(packet, arg.card_level_effect.Length);
                    foreach (int item_value in arg.card_level_effect)
                    {
                        Protocol.Write(packet, item_value);
                    }
                    Protocol.Write(packet, arg.remove_buff);
                    Protocol.Write(packet, arg.add_buff);
                    Protocol.Write(packet, arg.change_buff);
                    Protocol.Write(packet, arg.finished_remove_buff);
                    Protocol.Write(packet, arg.power_id);
                    Protocol.Write(packet, arg.skill_id);
                    Protocol.Write(packet, arg.card_effect_for_string);
                }

                /// <summary>
                /// Passes a local alias because this cannot be passed by ref. Because the alias
                /// refers to the same object, the fields are filled in place.
                /// </summary>
                public override void ReadPacket(Packet packet)
                {
                    Data.Values self = this;
                    Read(packet, ref self);
                }

                /// <summary>
                /// Reads the stored count and then that many ints into the existing array. A count
                /// above 10 raises IndexOutOfRangeException, and a smaller count leaves the later
                /// slots unchanged.
                /// </summary>
                public static void Read(Packet packet, ref Data.Values arg)
                {
                    Protocol.Read(packet, ref arg.id);
                    Protocol.Read(packet, ref arg.fn_type);
                    int card_level_effect_size = 0;
                    Protocol.Read(packet, ref card_level_effect_size);
                    for (int i = 0; i < card_level_effect_size; ++i) Protocol.Read(packet, ref arg.card_level_effect[i]);
                    Protocol.Read(packet, ref arg.remove_buff);
                    Protocol.Read(packet, ref arg.add_buff);
                    Protocol.Read(packet, ref arg.change_buff);
                    Protocol.Read(packet, ref arg.finished_remove_buff);
                    Protocol.Read(packet, ref arg.power_id);
                    Protocol.Read(packet, ref arg.skill_id);
                    Protocol.Read(packet, ref arg.card_effect_for_string);
                }

                /// <summary>
                /// Registered with ProtocolBroker under "X_CardEffect". Its repository_id matches
                /// the case label that ReadFile switches on.
                /// </summary>
                public class Factory : ProtocolFactory
                {
                    static public Data.Values.Factory selfInstance = null;

                    /// <summary>
                    /// Only the first call registers, and later calls return at once. The broker's
                    /// result is cast and stored as the shared instance.
                    /// </summary>
                    public static void Init()
                    {
                        if (selfInstance != null)
                            return;
                        selfInstance = (Data.Values.Factory)ProtocolBroker.registProtocolFactory("X_CardEffect", 0, new Data.Values.Factory());
                    }

                    /// <summary>
                    /// Null until Init has run, so factoryObject returns null before then.
                    /// </summary>
                    public static Data.Values.Factory Instance()
                    {
                        return selfInstance;
                    }

                    public override string repository_id()
                    {
                        return "TBL.X_CardEffect.Data";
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
