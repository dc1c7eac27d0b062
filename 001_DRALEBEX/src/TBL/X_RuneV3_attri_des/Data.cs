/*
 * Holds the rune attribute table in two static collections, a list in load order and a map keyed
 * by ID, and moves that table between a spreadsheet and a packet stream. ExcelLoad fills both
 * collections from the "Data" sheet through Add. WriteFile turns each list entry into one packet
 * on a stream. The nested Values class carries one row and writes and reads its own fields.
 * Values.Factory keeps a single factory registered with ProtocolBroker, and factoryObject hands
 * out that factory, so Factory.Init must run first or factoryObject returns null.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Schema;
using ReaL;

namespace TBL.X_RuneV3_attri_des
{
    public class Data
    {
        /// <summary>
        /// Rows in the order they were added. WriteFile emits them in this order, and a repeated ID
        /// appears here once for each row that carries it.
        /// </summary>
        public static List<Values> list = new List<Values>();
        /// <summary>
        /// Lookup by ID. A repeated ID overwrites the earlier entry, so the map holds the last row
        /// added with that ID.
        /// </summary>
        public static Dictionary<int, Values> map = new Dictionary<int, Values>();
        public Data()
        {
        }

        /// <summary>
        /// Rows should come in through here so that list and map stay in step. The indexer
        /// assignment replaces an existing key instead of throwing as Dictionary.Add would.
        /// </summary>
        public static void Add(Values item)
        {
            Data.list.Add(item);
            Data.map[item.ID] = item;
        }

        public static void ExcelLoad(string path)
        {
            // row and col are declared outside the try so the catch block can report where
            // conversion stopped.
            int row = 0;
            int col = 0;
            ExcelImporter ei = new ExcelImporter();
            try
            {
                ei.Open(path);
                string[,] cell = ei.GetSheet("Data");
                Data.list.Clear();
                // Data starts at index 3, the fourth sheet row. Reading ends at the first row
                // whose first cell is empty or reads EOF in any letter case, or else at the
                // sheet's last row.
                for (row = 3; row < cell.GetLength(0); ++row)
                {
                    Values item = new Values();
                    if (cell[row, 0].ToUpper() == "EOF" || cell[row, 0].Length == 0)
                    {
                        break;
                    }
                    // Cells are read by position, so the sheet's column order must match these
                    // five assignments. A cell that is not a valid number throws and lands in the
                    // catch block.
                    item.ID = Convert.ToInt32(cell[row, 0]);
                    ++col;
                    item.attri_ID = Convert.ToInt32(cell[row, 1]);
                    ++col;
                    item.color_ID = Convert.ToInt32(cell[row, 2]);
                    ++col;
                    item.des = Convert.ToInt32(cell[row, 3]);
                    ++col;
                    // Convert.ToSingle parses with the current culture, so a decimal separator
                    // that culture does not use makes the conversion fail.
                    item.Best_count = Convert.ToSingle(cell[row, 4]);
                    ++col;
                    // A repeated ID is only reported on the console, and the row is still added
                    // below.
                    foreach (Values checkItem in Data.list)
                    {
                        if (checkItem.ID == item.ID)
                        {
                            Console.WriteLine("Data.ID:" + checkItem.ID + ") Duplicated!!");
                        }
                    }
                    Data.Add(item);
                }
            }
            catch (System.Exception e)
            {
                // Wraps the failure with the workbook and sheet names and keeps the original
                // exception text after a line break. row + 1 gives the one-based row a spreadsheet
                // shows, so index 3 is reported as row 4.
                throw new System.Exception(" convert failure : excel(X_RuneV3_attri_des).sheet(Data) row:" + (row + 1) + " col:" + Convert.ToChar(col + 65) + "\n" + e.ToString());
            }
            finally
            {
                // Runs on success and on failure, so the importer is released even when a
                // conversion throws.
                ei.Dispose();
            }
        }

        /// <summary>
        /// Each record becomes its own packet. The single Packet is cleared before each reuse so
        /// the previous record's bytes are not written again, and only getPacketSize bytes of its
        /// buffer reach the stream.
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
        /// One sheet row. Write and Read list the fields in the same order, and that order is the
        /// byte layout, so adding or moving a field means changing both.
        /// </summary>
        [System.Serializable]
        public class Values : Protocol
        {
            public int ID;
            public int attri_ID;
            public int color_ID;
            public int des;
            public float Best_count;

            public Values()
            {
            }

            public override Protocol Create()
            {
                return new Values();
            }

            public override string repository_id()
            {
                return "TBL.X_RuneV3_attri_des.Data";
            }

            public override void Init()
            {
                Values.Init(this);
            }

            public static void Init(Values self)
            {
                self.ID = 0;
                self.attri_ID = 0;
                self.color_ID = 0;
                self.des = 0;
                self.Best_count = 0f;
            }

            public override ProtocolFactory factoryObject()
            {
                return Values.Factory.Instance();
            }

            public void CopyFrom(Values arg)
            {
                this.ID = arg.ID;
                this.attri_ID = arg.attri_ID;
                this.color_ID = arg.color_ID;
                this.des = arg.des;
                this.Best_count = arg.Best_count;
            }

            /// <summary>
            /// &amp;= evaluates every comparison without short-circuiting. Best_count is compared
            /// exactly, so two floats that differ in any bit count as different.
            /// </summary>
            public bool Compare(Values arg)
            {
                bool ret = true;
                ret &= this.ID == arg.ID;
                ret &= this.attri_ID == arg.attri_ID;
                ret &= this.color_ID == arg.color_ID;
                ret &= this.des == arg.des;
                ret &= this.Best_count == arg.Best_count;
                return ret;
            }

            /// <summary>
            /// Protocol.Write on the whole object comes before the five fields. ReadPacket reads
            /// only the fields, through Read.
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
                /// Registers only once, under the name X_RuneV3_attri_des with 0 as the second
                /// argument. Later calls return early and keep the first instance.
                /// </summary>
                public static void Init()
                {
                    if (Values.Factory.selfInstance != null)
                    {
                        return;
                    }
                    Values.Factory.selfInstance = (Values.Factory)ProtocolBroker.registProtocolFactory("X_RuneV3_attri_des", 0, new Values.Factory());
                }

                public static Values.Factory Instance()
                {
                    return Values.Factory.selfInstance;
                }

                public override string repository_id()
                {
                    return "TBL.X_RuneV3_attri_des.Data";
                }

                public override Protocol Create()
                {
                    return new Values();
                }
            }

            public static void Write(Packet packet, Values arg)
            {
                Protocol.Write(packet, arg.ID);
                Protocol.Write(packet, arg.attri_ID);
                Protocol.Write(packet, arg.color_ID);
                Protocol.Write(packet, arg.des);
                Protocol.Write(packet, arg.Best_count);
            }

            /// <summary>
            /// Fills the fields in the same order Write emits them. ReadPacket passes this, so the
            /// object reads into itself.
            /// </summary>
            public static void Read(Packet packet, ref Values arg)
            {
                Protocol.Read(packet, ref arg.ID);
                Protocol.Read(packet, ref arg.attri_ID);
                Protocol.Read(packet, ref arg.color_ID);
                Protocol.Read(packet, ref arg.des);
                Protocol.Read(packet, ref arg.Best_count);
            }
        }
    }
}
