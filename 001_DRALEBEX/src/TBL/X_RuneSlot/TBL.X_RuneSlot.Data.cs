/*
 * Holds the rune slot table in memory and converts it between a spreadsheet and a packet stream.
 * ExcelLoad reads the "Data" sheet row by row into Values records and hands each one to Add, which
 * appends it to the static list and indexes it by id in the static map. WriteFile walks the list
 * in load order and writes each record as one packet: the base Protocol part first, then id, price
 * and type. Factory.Init must run before factoryObject can return anything other than null.
 */
using System;
using System.Collections.Generic;
using ReaL;
namespace TBL.X_RuneSlot
{
    /// <summary>
    /// All state is static, so list and map are shared by every caller in the process.
    /// </summary>
    public class Data
    {
        [Serializable]
        public class Values : ReaL.Protocol
        {
            public class Factory : ReaL.ProtocolFactory
            {
                public static Factory selfInstance = null;
                public Factory() {}
                /// <summary>
                /// Returns early once selfInstance is set, so repeated calls do not register again.
                /// The broker's return value, not the new object, is what gets stored and later
                /// handed out by Instance().
                /// </summary>
                public static void Init()
                {
                    if (null != selfInstance)
                        return;
                    selfInstance = (Factory)ReaL.ProtocolBroker.registProtocolFactory(@"X_RuneSlot", 0, new Factory());
                    return;
                }
                public static Factory Instance()
                {
                    return selfInstance;
                }
                public override string repository_id()
                {
                    return @"TBL.X_RuneSlot.Data";
                }
                public override Protocol Create()
                {
                    return new Values();
                }
            }
            public Values() {}
            override public Protocol Create()
            {
                return new Values();
            }
            override public string repository_id()
            {
                return @"TBL.X_RuneSlot.Data";
            }
            override public void Init()
            {
                Init(this);
            }
            static public void Init(Values self)
            {
                self.id = (int)0;
                self.price = (int)0;
                self.type = (int)0;
            }
            override public ReaL.ProtocolFactory factoryObject()
            {
                return Factory.Instance();
            }
            public void CopyFrom(Values arg)
            {
                this.id = arg.id;
                this.price = arg.price;
                this.type = arg.type;
            }
            /// <summary>
            /// The non-short-circuit &amp;= compares every field; the result is true only when id,
            /// price and type all match.
            /// </summary>
            public bool Compare(Values arg)
            {
                bool result = true;
                result &= this.id == arg.id;
                result &= this.price == arg.price;
                result &= this.type == arg.type;
                return result;
            }
            /// <summary>
            /// Writes the base Protocol part before the three fields, while ReadPacket reads back
            /// only the fields.
            /// </summary>
            public override void WritePacket(ReaL.Packet packet)
            {
                Write(packet, (Protocol)this);
                Write(packet, this);
            }
            public override void ReadPacket(ReaL.Packet packet)
            {
                Values self = this;
                Read(packet, ref self);
            }
            /// <summary>
            /// Fields are written and read in sequence, so this order must match Read exactly.
            /// Reordering one side shifts every following field.
            /// </summary>
            static public void Write(ReaL.Packet packet, Values arg)
            {
                Write(packet, arg.id);
                Write(packet, arg.price);
                Write(packet, arg.type);
            }
            static public void Read(ReaL.Packet packet, ref Values arg)
            {
                Read(packet, ref arg.id);
                Read(packet, ref arg.price);
                Read(packet, ref arg.type);
            }
            public int id;
            public int price;
            public int type;
        }
        static public List<Values> list = new List<Values>();
        static public Dictionary<int, Values> map = new Dictionary<int, Values>();
        /// <summary>
        /// Duplicate ids both stay in list, but map keeps the last one because the indexer
        /// overwrites an existing key.
        /// </summary>
        static public void Add(Values item)
        {
            list.Add(item);
            map[item.id] = item;
        }
        static public void ExcelLoad(string path)
        {
            int col = 0, row = 0;
            ExcelImporter ex = new ExcelImporter();
            try
            {
                ex.Open(path);
                string[,] sheet = ex.GetSheet(@"Data");
                list.Clear();
                // Starts at row index 3, so the first three rows are skipped. Without an end
                // marker the loop runs to the sheet's last row.
                for (row = 3; row < sheet.GetLength(0); ++row)
                {
                    Values obj = new Values();
                    col = 0;
                    // A first cell reading EOF in any letter case, such as "eof", ends the table,
                    // and so does an empty first cell.
                    if (sheet[row, 0].ToUpper() == @"EOF" || sheet[row, 0].Length == 0)
                        break;
                    obj.id = Convert.ToInt32(sheet[row, (int)(0)]);
                    ++col;
                    obj.price = Convert.ToInt32(sheet[row, (int)(1)]);
                    ++col;
                    obj.type = Convert.ToInt32(sheet[row, (int)(2)]);
                    ++col;
                    // A repeated id only prints a warning; the row is still added.
                    foreach (Values item in list)
                    {
                        if (item.id == obj.id)
                            System.Console.WriteLine("Data.id:" + item.id + ") Duplicated!!");
                    }
                    Add(obj);
                }
            }
            catch (Exception e)
            {
                // col counts finished conversions, so it names the failing column. For example, a
                // bad price at row index 4 reports row:5 col:B.
                throw new Exception(" convert failure : excel(" + @"X_RuneSlot" + ").sheet(" + @"Data" + ") row:" + (row + 1) + " col:" + Convert.ToChar(col + 65) + "\n" + e);
            }
            finally
            {
                ex.Dispose();
            }
        }
        /// <summary>
        /// The single packet is cleared before each record, so only that record's bytes, up to
        /// getPacketSize(), reach the stream.
        /// </summary>
        static public void WriteFile(System.IO.Stream stream)
        {
            ReaL.Packet packet = new ReaL.Packet();
            foreach (Values item in list)
            {
                packet.clear();
                item.WritePacket(packet);
                packet.setValidPacket(false);
                stream.Write(packet.getPacketBuffer(), 0, packet.getPacketSize());
            }
        }
    }// end of data
}// end of namespace
