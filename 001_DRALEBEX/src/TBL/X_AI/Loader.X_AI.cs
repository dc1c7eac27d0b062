/*
 * Holds the X_AI table as records in memory and moves them between a spreadsheet sheet named
 * "Data" and a packet byte stream. ExcelLoad turns each sheet row into a Data.Values object and
 * passes it to Add, which appends it to the static list and indexes it by id in the static map.
 * WriteFile later serialises the records in list order, one packet per record, through
 * Values.WritePacket. Values holds the row fields along with the read, write, copy and compare
 * logic. Its nested Factory registers once with ReaL.ProtocolBroker under "X_AI", and
 * factoryObject returns null until Factory.Init has run.
 */
using System;
using System.Collections.Generic;

namespace TBL.X_AI
{
    public class Data
    {
        /// <summary>
        /// Static, so one table is shared by the whole process; list keeps sheet order and every
        /// added row, including rows whose id repeats.
        /// </summary>
        public static List<Data.Values> list = new List<Values>();
        /// <summary>
        /// Lookup by id. With a repeated id, the indexer assignment in Add leaves the last added
        /// row here: two rows with id 7 give list two entries, and map[7] is the second one.
        /// </summary>
        public static Dictionary<int, Data.Values> map = new Dictionary<int,Data.Values>();

        public static void Add(Data.Values item)
        {
            list.Add(item);
            map[item.id] = item;
        }

        /// <summary>
        /// Throws on the first bad cell, wrapping the cause with the row as a 1-based number and
        /// the column as a letter built from col + 65, so row index 3 with col 0 is reported as
        /// "row:4 col:A".
        /// </summary>
        public static void ExcelLoad(string path)
        {
            // convert excel table format
            int row = 0;
            int col = 0;

            ExcelImporter excel = new ExcelImporter();
            try
            {
                excel.Open(path);

                string[,] sheet = excel.GetSheet("Data");

                // Only list is emptied here, so rows from an earlier load are dropped from list
                // before the new ones are added.
                list.Clear();
                
                // Data starts at row index 3, so the first three rows are never read as records.
                for (row = 3; row < sheet.GetLength(0); ++row)
                {
                    Data.Values item = new Data.Values();
                    col = 0;

                    // A first cell of "EOF" in any letter case, or an empty first cell, ends the
                    // table; rows after it are ignored even if they hold data.
                    if (sheet[row, 0].ToUpper() == "EOF" || sheet[row, 0].Length == 0)
                        break;

                    // Convert.ToInt32 throws FormatException on text that is not an integer, and
                    // the catch below turns that into the row and column report; col counts the
                    // fields read so far for that report.
                    item.id = Convert.ToInt32(sheet[row, 0]); col++;
                    item.heroID = Convert.ToInt32(sheet[row, 1]); col++;
                    // sheet[row, 2]; Memo
                    item.actionID = Convert.ToInt32(sheet[row, 3]); col++;
                    item.type = Convert.ToInt32(sheet[row, 4]); col++;
                    // Text cells are taken as they are, with no parsing, so they raise no
                    // conversion error.
                    item.condition = Convert.ToString(sheet[row, 5]); col++;
                    item.actionType = Convert.ToInt32(sheet[row, 6]); col++;
                    item.actionParam = Convert.ToString(sheet[row, 7]); col++;
                    item.succedHandler = Convert.ToInt32(sheet[row, 8]); col++;
                    item.failedHandler = Convert.ToInt32(sheet[row, 9]); col++;

                    // A repeated id only prints one console warning per earlier match; the row is
                    // still added.
                    foreach (Data.Values existing in list)
                    {
                        if (existing.id == item.id)
                            Console.WriteLine("Data.id:" + existing.id.ToString() + ") Duplicated!!");
                    }

                    Add(item);
                }
            }
            catch (Exception e)
            {
                throw new Exception(" convert failure : excel(X_AI).sheet(Data)"
                    + " row:" + (row + 1).ToString() + " col:" + Convert.ToChar(col + 65)
                    + "\n" + e.ToString());
            }
            finally
            {
                // Runs on success and on failure, so the importer is disposed even when the
                // wrapped exception is thrown.
                excel.Dispose();
            }
        }
        // write data table
        public static void WriteFile(System.IO.Stream stream)
        {
            // One packet object is reused and cleared before each record, so each record goes out
            // as its own packet of getPacketSize bytes; an empty list writes nothing to the
            // stream.
            ReaL.Packet packet = new ReaL.Packet();

            foreach (Data.Values protocol in list)
            {
                packet.clear();
                protocol.WritePacket(packet);
                packet.setValidPacket(false);
                stream.Write(packet.getPacketBuffer(), 0, packet.getPacketSize());
            }
        }
        #region class Values
        /// <summary>
        /// One table row as a ReaL.Protocol. Its repository_id "TBL.X_AI.Data" is the tag a reader
        /// matches to recognise these records, and Create returns a blank instance with zero
        /// numbers and empty strings.
        /// </summary>
        [System.Serializable] public class Values : ReaL.Protocol {
            public int id;
            public int heroID;
            // Memo
            public int actionID;
            public int type;
            public string condition = string.Empty;
            public int actionType;
            public string actionParam = string.Empty;
            public int succedHandler;
            public int failedHandler;
             public override ReaL.Protocol Create()
            {
                return new Data.Values();
            }
            public override string repository_id()
            {
                return "TBL.X_AI.Data";
            }
            public override void Init()
            {
                Init(this);
            }
            /// <summary>
            /// Resets every field to the same defaults the field initialisers give: zero for
            /// numbers and empty strings for text.
            /// </summary>
            public static void Init(Data.Values self)
            {
                self.id = 0;
                self.heroID = 0;
                self.actionID = 0;
                self.type = 0;
                self.condition = string.Empty;
                self.actionType = 0;
                self.actionParam = string.Empty;
                self.succedHandler = 0;
                self.failedHandler = 0;
            }
            /// <summary>
            /// Returns null until Factory.Init has run.
            /// </summary>
            public override ReaL.ProtocolFactory factoryObject()
            {
                return Data.Values.Factory.Instance();
            }

            // copy
            public void CopyFrom(Data.Values arg)
            {
                // Copies every field read from the sheet; the two strings become shared
                // references, and strings cannot be changed in place.
                this.id               = arg.id;
                this.heroID           = arg.heroID;
                // Memo
                this.actionID         = arg.actionID;
                this.type             = arg.type;
                this.condition        = arg.condition;
                this.actionType       = arg.actionType;
                this.actionParam      = arg.actionParam;
                this.succedHandler    = arg.succedHandler;
                this.failedHandler    = arg.failedHandler;
            }
            // compare
            public bool Compare(Data.Values arg)
            {
                // In C#, == compares strings by content, so two records loaded separately from the
                // same row compare equal.
                bool equals = true;
                equals = equals && (this.id               == arg.id);
                equals = equals && (this.heroID           == arg.heroID);
                // Memo
                equals = equals && (this.actionID         == arg.actionID);
                equals = equals && (this.type             == arg.type);
                equals = equals && (this.condition        == arg.condition);
                equals = equals && (this.actionType       == arg.actionType);
                equals = equals && (this.actionParam      == arg.actionParam);
                equals = equals && (this.succedHandler    == arg.succedHandler);
                equals = equals && (this.failedHandler    == arg.failedHandler);
                return equals;
            }
            // read/write
            public override void WritePacket(ReaL.Packet packet)
            {
                // super
                ReaL.Protocol.Write(packet, (ReaL.Protocol)this);
                // The fields follow the base Protocol data written just above; Read must take them
                // in the same order: int, int, int, int, string, int, string, int, int.
                Write(packet, this);
            }
            public override void ReadPacket(ReaL.Packet packet)
            {
                Values self = this;
                // In a class, this cannot be passed by ref, so a local holding the same reference
                // is passed instead; the fields are filled on this same object.
                Read(packet, ref self);
            }
            public static void Write(ReaL.Packet packet, Data.Values arg)
            {
                // self
                ReaL.Protocol.Write(packet, arg.id);
                ReaL.Protocol.Write(packet, arg.heroID);
                // Memo
                ReaL.Protocol.Write(packet, arg.actionID);
                ReaL.Protocol.Write(packet, arg.type);
                ReaL.Protocol.Write(packet, arg.condition);
                ReaL.Protocol.Write(packet, arg.actionType);
                ReaL.Protocol.Write(packet, arg.actionParam);
                ReaL.Protocol.Write(packet, arg.succedHandler);
                ReaL.Protocol.Write(packet, arg.failedHandler);
            }
            public static void Read(ReaL.Packet packet, ref Data.Values arg)
            {
                // self
                ReaL.Protocol.Read(packet, ref arg.id);
                ReaL.Protocol.Read(packet, ref arg.heroID);
                // Memo
                ReaL.Protocol.Read(packet, ref arg.actionID);
                ReaL.Protocol.Read(packet, ref arg.type);
                ReaL.Protocol.Read(packet, ref arg.condition);
                ReaL.Protocol.Read(packet, ref arg.actionType);
                ReaL.Protocol.Read(packet, ref arg.actionParam);
                ReaL.Protocol.Read(packet, ref arg.succedHandler);
                ReaL.Protocol.Read(packet, ref arg.failedHandler);
            }

#region class Factory
            public class Factory : ReaL.ProtocolFactory {
                /// <summary>
                /// Stays null until Init runs; Instance and factoryObject hand out this value.
                /// </summary>
                public static Factory selfInstance = null;
                public static void Init()
                {
                    // Makes Init idempotent, so repeated calls register the factory only once.
                    if (Data.Values.Factory.selfInstance != null)
                        return;
                    Data.Values.Factory.selfInstance = (Factory)ReaL.ProtocolBroker.registProtocolFactory("X_AI", 0, new Data.Values.Factory());
                }
                public static Factory Instance()
                {
                    return Factory.selfInstance;
                }
                public override string repository_id()
                {
                    return "TBL.X_AI.Data";
                }
                public override ReaL.Protocol Create()
                {
                    return new Data.Values();
                }
            }
#endregion
        }
        #endregion
    }
}
