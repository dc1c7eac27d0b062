/*
 * Holds one table of integer rows, fills it from the "Data" sheet of a spreadsheet, and writes it
 * out as packets. Values is one row, and its nested Factory registers a creator with
 * ReaL.ProtocolBroker under the name "X_Power". ExcelLoad parses each sheet row and passes it to
 * Add, which fills the shared static list and the id-keyed map. WriteFile then serializes list in
 * order. Factory.Init must run before factoryObject can return anything but null.
 */
using System;
using System.Collections.Generic;
using ReaL;

namespace TBL.X_Power
{
    public class Data
    {
        /// <summary>
        /// One row of seven int fields; each starts at 0, and Init sets them all back to 0.
        /// </summary>
        [System.Serializable]
        public class Values:ReaL.Protocol 
        {
            public int id;
            public int hero_id;			// 职业
            public int powerID;
            public int skill_id;			// 技能
            public int type;			// 威能种类
            public int A;
            public int B;

            public Values()
            {
            }
            public override ReaL.Protocol Create ()
            {
                return new Values();
            }
            public override string repository_id ()
            {
                return "TBL.X_Power.Data";
            }
            public override void Init ()
            {
                Data.Values.Init(this);
            }
            public static void Init (Data.Values self)
            {
                self.id = 0;
                self.hero_id = 0;
                self.powerID = 0;
                self.skill_id = 0;
                self.type = 0;
                self.A = 0;
                self.B = 0;
            }
            public override ReaL.ProtocolFactory factoryObject ()
            {
                return Data.Values.Factory.Instance();
            }
            public void CopyFrom (Data.Values arg)
            {
                this.id = arg.id;
                this.hero_id = arg.hero_id;
                this.powerID = arg.powerID;
                this.skill_id = arg.skill_id;
                this.type = arg.type;
                this.A = arg.A;
                this.B = arg.B;
            }
            /// <summary>
            /// Uses non-short-circuit &amp;= so all seven fields are checked; the result is true
            /// only when every one matches, e.g. two rows that differ only in B give false.
            /// </summary>
            public bool Compare (Data.Values arg)
            {
                bool result = true;
                result &= (this.id == arg.id);
                result &= (this.hero_id == arg.hero_id);
                result &= (this.powerID == arg.powerID);
                result &= (this.skill_id == arg.skill_id);
                result &= (this.type == arg.type);
                result &= (this.A == arg.A);
                result &= (this.B == arg.B);
                return result;
            }

            /// <summary>
            /// Writes the base protocol data first, then the seven fields through the static Write.
            /// </summary>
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
            /// The field order here must stay the same as in Read, since values are stored one
            /// after another with no names; swapping two lines would load one field's value into
            /// another.
            /// </summary>
            public static void Write (ReaL.Packet packet, Data.Values arg)
            {
                ReaL.Protocol.Write (packet, arg.id);
                ReaL.Protocol.Write (packet, arg.hero_id);
                ReaL.Protocol.Write (packet, arg.powerID);
                ReaL.Protocol.Write (packet, arg.skill_id);
                ReaL.Protocol.Write (packet, arg.type);
                ReaL.Protocol.Write (packet, arg.A);
                ReaL.Protocol.Write (packet, arg.B);
            }
            public static void Read (ReaL.Packet packet, ref Data.Values arg)
            {
                ReaL.Protocol.Read (packet, ref arg.id);
                ReaL.Protocol.Read (packet, ref arg.hero_id);
                ReaL.Protocol.Read (packet, ref arg.powerID);
                ReaL.Protocol.Read (packet, ref arg.skill_id);
                ReaL.Protocol.Read (packet, ref arg.type);
                ReaL.Protocol.Read (packet, ref arg.A);
                ReaL.Protocol.Read (packet, ref arg.B);
            }
            public class Factory:ReaL.ProtocolFactory 
            {
                /// <summary>
                /// Stays null until Init registers a factory, so Instance and factoryObject return
                /// null before then.
                /// </summary>
                public static Factory selfInstance = null;

                public Factory ()
                {
                }
                /// <summary>
                /// Registers only once; later calls return early and have no further effect.
                /// </summary>
                public static void Init ()
                {
                    if(selfInstance!=null)
                        return;
                    selfInstance = (Factory)ReaL.ProtocolBroker.registProtocolFactory("X_Power", 0, new Factory ());
                }
                public static Factory Instance ()
                {
                    return selfInstance;
                }
                public override string repository_id ()
                {
                    return "TBL.X_Power.Data";
                }
                public override Protocol Create ()
                {
                    return new Values();
                }
            }
        }

        /// <summary>
        /// Static and shared: list keeps rows in load order, and map finds a row by id.
        /// </summary>
        public static List<Values> list = new List<Values>();
        public static Dictionary<int, Values> map = new Dictionary<int, Values>();
        /// <summary>
        /// The map indexer overwrites an existing key, so for a repeated id list holds both rows
        /// while map keeps the one added last.
        /// </summary>
        public static void Add(Values item) {
            list.Add(item);
            map[item.id] = item;
        }
        /// <summary>
        /// Data starts at the fourth sheet row (index 3) and ends at the first row whose first cell
        /// is empty or reads EOF in any letter case. colIndex advances after each parsed cell so a
        /// failure can be reported by column, e.g. a bad hero_id at rowIndex 5 is reported as row:6
        /// col:B.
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
                    item.hero_id = System.Convert.ToInt32(strs[rowIndex,1]);
                    ++colIndex;
                    item.powerID = System.Convert.ToInt32(strs[rowIndex,2]);
                    ++colIndex;
                    item.skill_id = System.Convert.ToInt32(strs[rowIndex,3]);
                    ++colIndex;
                    item.type = System.Convert.ToInt32(strs[rowIndex,4]);
                    ++colIndex;
                    item.A = System.Convert.ToInt32(strs[rowIndex,5]);
                    ++colIndex;
                    item.B = System.Convert.ToInt32(strs[rowIndex,6]);
                    ++colIndex;
                    // A repeated id is only printed; the row is still added below.
                    foreach(Values imported in list) {
                        if(imported.id == item.id)
                            System.Console.WriteLine("Data.id:" + imported.id.ToString() + ") Duplicated!!");
                    }
                    Add(item);
                }
            } catch(System.Exception e) {
                // Any failure, such as a non-number cell or a sheet with too few columns, is
                // rethrown with the 1-based row, the column letter and the original exception
                // text.
                throw new System.Exception(" convert failure : excel(X_Power).sheet(Data) row:" + (rowIndex+1) + " col:" + System.Convert.ToChar(colIndex+'A') + "\n" + e.ToString());
            } finally {
                // Runs on success and on failure, so the importer is disposed either way.
                importer.Dispose();
            }
        }
        /// <summary>
        /// Each row becomes its own packet: the packet is cleared, filled, and its used bytes
        /// appended to stream, so the output is the rows' packets back to back in list order.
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
