/*
 * Holds the rows of a spreadsheet table as Data.Values objects and moves them between a worksheet
 * and a packet stream. ExcelLoad reads the sheet named "Data" row by row, parses each cell into a
 * Values field and registers the row through Add, which keeps the static list and the id-keyed map
 * in step. WriteFile then walks the list in load order and serializes each row through
 * Values.WritePacket into one packet per row. Values also carries the reset, copy, compare and
 * packet read/write routines. Its nested Factory must be registered through Factory.Init before
 * factoryObject returns anything but null.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ReaL;

namespace TBL
{
    namespace X_Card
    {
        public class Data
        {
            #region global functions
            /// <summary>
            /// All rows in load or read order. Rows with a repeated id stay here as separate
            /// entries, and WriteFile emits exactly this sequence.
            /// </summary>
            public static List<Data.Values> list = new List<Data.Values>();
            /// <summary>
            /// Lookup by id. Add assigns by index, so a later row with the same id replaces the
            /// earlier one here while both remain in list.
            /// </summary>
            public static Dictionary<int, Data.Values> map = new Dictionary<int, Data.Values>();

            /// <summary>
            /// The single path for registering a row, which keeps list and map consistent. Example:
            /// adding ids 5, 7, 5 leaves three entries in list but two keys in map, with key 5
            /// pointing at the last row added.
            /// </summary>
            public static void Add(Data.Values item)
            {
                list.Add(item);
                map[item.id] = item;
            }
            /// <summary>
            /// Rebuilds list from the worksheet. Rows 0 to 2 are skipped, so the first row read is
            /// index 3. Reading stops at the end of the sheet, or at the first row whose first cell
            /// is empty or equals "EOF" in any letter case. Only list is cleared here, so map keeps
            /// keys from earlier loads unless it is cleared elsewhere.
            /// </summary>
            public static void ExcelLoad(string path)
            {
                // The counters are declared outside the try so the catch block can report where
                // conversion stopped.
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
                        // Cells are read by fixed column index, and columns 1 and 8 are never
                        // read. Convert.ToInt32 throws on an empty or non-numeric cell, and the
                        // catch below turns that into a row-tagged exception.
                        data.id = System.Convert.ToInt32(page[count_row, 0]); ++count_col;
                        data.name_text = System.Convert.ToInt32(page[count_row, 2]); ++count_col;
                        data.unsell = System.Convert.ToInt32(page[count_row, 3]); ++count_col;
                        data.hero_id = System.Convert.ToInt32(page[count_row, 4]); ++count_col;
                        data.skill_id = System.Convert.ToInt32(page[count_row, 5]); ++count_col;
                        data.max_grade = System.Convert.ToInt32(page[count_row, 6]); ++count_col;
                        data.wealth = System.Convert.ToInt32(page[count_row, 7]); ++count_col;
                        data.Cardtext = System.Convert.ToInt32(page[count_row, 9]); ++count_col;
                        data.icon = System.Convert.ToString(page[count_row, 10]); ++count_col;
                        data.auto_get = System.Convert.ToInt32(page[count_row, 11]); ++count_col;
                        // The four effect ids come from the consecutive columns 12 to 15, one per
                        // array slot.
                        data.card_effect_id[0] = System.Convert.ToInt32(page[count_row, 12]); ++count_col;
                        data.card_effect_id[1] = System.Convert.ToInt32(page[count_row, 13]); ++count_col;
                        data.card_effect_id[2] = System.Convert.ToInt32(page[count_row, 14]); ++count_col;
                        data.card_effect_id[3] = System.Convert.ToInt32(page[count_row, 15]); ++count_col;
                        data.repeat_restore_item = System.Convert.ToInt32(page[count_row, 16]); ++count_col;
                        data.repeat_restore_num = System.Convert.ToInt32(page[count_row, 17]); ++count_col;
                        data.passive_cd = System.Convert.ToString(page[count_row, 18]); ++count_col;
                        // A linear scan for an earlier row with the same id. A match only prints a
                        // warning, and the row is still added below.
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
                    // The row is reported 1-based (count_row + 1), so a failure on index 3 is
                    // reported as row 4. Adding 65, the character code of 'A', turns count_col
                    // into a letter. The original exception text is appended to the message.
                    throw new Exception(" convert failure : excel(X_Card).sheet(Data) row:" + (count_row + 1).ToString() + " col:" + System.Convert.ToChar(count_col + 65) + "\n" + e.ToString());
                }
                finally
                {
                    // Runs on success and failure alike, so the workbook is released even when a
                    // cell fails to parse.
                    excel.Dispose();
                }
            }
            /// <summary>
            /// Serializes the rows in list order, reusing one Packet. The packet is cleared before
            /// each row so bytes from the previous row are not carried over. Only getPacketSize
            /// bytes of the packet buffer are written for each row.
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
            /// One table row. Because it derives from Protocol, the registered factory can create
            /// it and it can be written to and read from packets.
            /// </summary>
            [Serializable]
            public class Values : Protocol
            {
                #region source code
                public int id = 0;
                public int name_text = 0;
                public int unsell = 0;
                public int hero_id = 0;
                public int skill_id = 0;
                public int max_grade = 0;
                public int wealth = 0;
                public int Cardtext = 0;
                public string icon = string.Empty;
                public int auto_get = 0;
                /// <summary>
                /// Always four slots. CopyFrom, Compare and Read all index into this existing array
                /// rather than resizing it.
                /// </summary>
                public int[] card_effect_id = new int[4];
                public int repeat_restore_item = 0;
                public int repeat_restore_num = 0;
                public string passive_cd = string.Empty;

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
                    return "TBL.X_Card.Data";
                }

                public override void Init()
                {
                    Init(this);
                }

                /// <summary>
                /// Restores the same defaults as the field initializers, replacing card_effect_id
                /// with a fresh zeroed four-slot array.
                /// </summary>
                public static void Init(Data.Values self)
                {
                    self.id = 0;
                    self.name_text = 0;
                    self.unsell = 0;
                    self.hero_id = 0;
                    self.skill_id = 0;
                    self.max_grade = 0;
                    self.wealth = 0;
                    self.Cardtext = 0;
                    self.icon = string.Empty;
                    self.auto_get = 0;
                    self.card_effect_id = new int[4];
                    self.repeat_restore_item = 0;
                    self.repeat_restore_num = 0;
                    self.passive_cd = string.Empty;
                }

                public override ProtocolFactory factoryObject()
                {
                    return Data.Values.Factory.Instance();
                }

                /// <summary>
                /// The array is copied element by element into this object's own array, so
                /// afterwards the two objects do not share it. Strings are assigned by reference,
                /// which is harmless because .NET strings are immutable.
                /// </summary>
                public void CopyFrom(Data.Values arg)
                {
                    this.id = arg.id;
                    this.name_text = arg.name_text;
                    this.unsell = arg.unsell;
                    this.hero_id = arg.hero_id;
                    this.skill_id = arg.skill_id;
                    this.max_grade = arg.max_grade;
                    this.wealth = arg.wealth;
                    this.Cardtext = arg.Cardtext;
                    this.icon = arg.icon;
                    this.auto_get = arg.auto_get;
                    this.card_effect_id[0] = arg.card_effect_id[0];
                    this.card_effect_id[1] = arg.card_effect_id[1];
                    this.card_effect_id[2] = arg.card_effect_id[2];
                    this.card_effect_id[3] = arg.card_effect_id[3];
                    this.repeat_restore_item = arg.repeat_restore_item;
                    this.repeat_restore_num = arg.repeat_restore_num;
                    this.passive_cd = arg.passive_cd;
                }

                /// <summary>
                /// Field-by-field equality. &amp;= evaluates every comparison instead of stopping
                /// at the first mismatch, and strings are compared by value through ==.
                /// </summary>
                public bool Compare(Data.Values arg)
                {
                    bool match = true;
                    match &= (this.id == arg.id);
                    match &= (this.name_text == arg.name_text);
                    match &= (this.unsell == arg.unsell);
                    match &= (this.hero_id == arg.hero_id);
                    match &= (this.skill_id == arg.skill_id);
                    match &= (this.max_grade == arg.max_grade);
                    match &= (this.wealth == arg.wealth);
                    match &= (this.Cardtext == arg.Cardtext);
                    match &= (this.icon == arg.icon);
                    match &= (this.auto_get == arg.auto_get);
                    match &= (this.card_effect_id[0] == arg.card_effect_id[0]);
                    match &= (this.card_effect_id[1] == arg.card_effect_id[1]);
                    match &= (this.card_effect_id[2] == arg.card_effect_id[2]);
                    match &= (this.card_effect_id[3] == arg.card_effect_id[3]);
                    match &= (this.repeat_restore_item == arg.repeat_restore_item);
                    match &= (this.repeat_restore_num == arg.repeat_restore_num);
                    match &= (this.passive_cd == arg.passive_cd);
                    return match;
                }

                /// <summary>
                /// Writes the base Protocol part first, through the overload taking ReaL.Protocol,
                /// and then the row fields through Write.
                /// </summary>
                public override void WritePacket(Packet packet)
                {
                    Protocol.Write(packet, (ReaL.Protocol)this);
                    Write(packet, this);
                }

                /// <summary>
                /// The field order here defines the packet layout and must match Read exactly. The
                /// array is written as its length followed by each element, so a four-slot array
                /// produces the count 4 and then four ints.
                /// </summary>
                public static void Write(Packet packet, Data.Values arg)
                {
                    Protocol.Write(packet, arg.id);
                    Protocol.Write(packet, arg.name_text);
                    Protocol.Write(packet, arg.unsell);
                    Protocol.Write(packet, arg.hero_id);
                    Protocol.Write(packet, arg.skill_id);
                    Protocol.Write(packet, arg.max_grade);
                    Protocol.Write(packet, arg.wealth);
                    Protocol.Write(packet, arg.Cardtext);
                    Protocol.Write(packet, arg.icon);
                    Protocol.Write(packet, arg.auto_get);
                    Protocol.Write(packet, arg.card_effect_id.Length);
                    foreach (int item_value in arg.card_effect_id)
                    {
                        Protocol.Write(packet, item_value);
                    }
                    Protocol.Write(packet, arg.repeat_restore_item);
                    Protocol.Write(packet, arg.repeat_restore_num);
                    Protocol.Write(packet, arg.passive_cd);
                }

                /// <summary>
                /// This copies this into a local because this cannot be passed by ref inside a
                /// class. The local refers to the same object, so Read fills this instance in
                /// place. Only the fields written by Write are read, not the base part that
                /// WritePacket writes first.
                /// </summary>
                public override void ReadPacket(Packet packet)
                {
                    Data.Values self = this;
                    Read(packet, ref self);
                }

                /// <summary>
                /// Reads the stored count and then that many ints into the existing array without
                /// allocating. A count above the array's length (4 after construction or Init)
                /// raises IndexOutOfRangeException. A smaller count leaves the remaining slots
                /// unchanged.
                /// </summary>
                public static void Read(Packet packet, ref Data.Values arg)
                {
                    Protocol.Read(packet, ref arg.id);
                    Protocol.Read(packet, ref arg.name_text);
                    Protocol.Read(packet, ref arg.unsell);
                    Protocol.Read(packet, ref arg.hero_id);
                    Protocol.Read(packet, ref arg.skill_id);
                    Protocol.Read(packet, ref arg.max_grade);
                    Protocol.Read(packet, ref arg.wealth);
                    Protocol.Read(packet, ref arg.Cardtext);
                    Protocol.Read(packet, ref arg.icon);
                    Protocol.Read(packet, ref arg.auto_get);
                    int card_effect_id_size = 0;
                    Protocol.Read(packet, ref card_effect_id_size);
                    for (int i = 0; i < card_effect_id_size; ++i) Protocol.Read(packet, ref arg.card_effect_id[i]);
                    Protocol.Read(packet, ref arg.repeat_restore_item);
                    Protocol.Read(packet, ref arg.repeat_restore_num);
                    Protocol.Read(packet, ref arg.passive_cd);
                }

                /// <summary>
                /// Registered with ProtocolBroker under the name "X_Card". Its repository_id is the
                /// same string that Values returns.
                /// </summary>
                public class Factory : ProtocolFactory
                {
                    static public Data.Values.Factory selfInstance = null;

                    /// <summary>
                    /// A second call returns early, so registration happens once. The broker's
                    /// return value is cast back to this type and kept as the shared instance.
                    /// </summary>
                    public static void Init()
                    {
                        if (selfInstance != null)
                            return;
                        selfInstance = (Data.Values.Factory)ProtocolBroker.registProtocolFactory("X_Card", 0, new Data.Values.Factory());
                    }

                    /// <summary>
                    /// Returns null until Init has run, and factoryObject passes that null on.
                    /// </summary>
                    public static Data.Values.Factory Instance()
                    {
                        return selfInstance;
                    }

                    public override string repository_id()
                    {
                        return "TBL.X_Card.Data";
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
