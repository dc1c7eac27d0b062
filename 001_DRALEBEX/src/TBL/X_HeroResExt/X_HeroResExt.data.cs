/*
 * Holds rows of a table keyed by a name string, each with nine further string fields. ExcelLoad
 * fills the shared static list and map from the "Data" sheet of a workbook. WriteFile writes every
 * listed row to one stream as consecutive packets, and Read or ReadPacket fills a row back from a
 * packet. The packet holds the ten strings in a fixed order with no names or count, so Write and
 * Read must list the fields identically. Factory.Init must have run before factoryObject returns a
 * factory instead of null.
 */
using System;            // Console.WriteLine();
using System.Collections.Generic;
using System.IO;

namespace TBL.X_HeroResExt {
public class Data {
    [System.Serializable]
    public class Values: ReaL.Protocol {
        /// <summary>
        /// name is the key: map is indexed by it, and ExcelLoad's duplicate check compares it.
        /// </summary>
        public string name = string.Empty;
        public string born_effect1 = string.Empty;
        public string born_effect2 = string.Empty;
        public string idle_effect1 = string.Empty;
        public string idle_effect2 = string.Empty;
        public string dead_effect1 = string.Empty;
        public string dead_effect2 = string.Empty;
        public string relive_effect1 = string.Empty;
        public string relive_effect2 = string.Empty;
        public string Invincible_effect1 = string.Empty;
        public override ReaL.Protocol Create() {
            return new Values ();
        }
        public override string repository_id() { return "TBL.X_HeroResExt.Data"; }
        public override void Init() {
            Init (this);
        }
        /// <summary>
        /// Sets all ten fields back to string.Empty, the same values as the field initializers.
        /// </summary>
        static public void Init(Values self) {
            self.name = string.Empty;
            self.born_effect1 = string.Empty;
            self.born_effect2 = string.Empty;
            self.idle_effect1 = string.Empty;
            self.idle_effect2 = string.Empty;
            self.dead_effect1 = string.Empty;
            self.dead_effect2 = string.Empty;
            self.relive_effect1 = string.Empty;
            self.relive_effect2 = string.Empty;
            self.Invincible_effect1 = string.Empty;
        }
        public override ReaL.ProtocolFactory factoryObject() {
            return Factory.Instance();
        }


        public class Factory: ReaL.ProtocolFactory {
            public static Factory selfInstance = null;
            public Factory() {}
            /// <summary>
            /// Only the first call registers. Later calls return at once and keep that instance,
            /// and Instance() returns null until this has run.
            /// </summary>
            static public void Init() {
                if (null != selfInstance) return;
                selfInstance = (Factory) ReaL.ProtocolBroker.registProtocolFactory("X_HeroResExt", 0, new Factory());
            }
            static public Factory Instance() {
                return selfInstance;
            }
            public override string repository_id() { return "TBL.X_HeroResExt.Data"; }
            public override ReaL.Protocol Create() {
                return new Values ();
            }
        }

        /// <summary>
        /// Copies string references. Strings cannot change in place, so later assignments on either
        /// object do not show in the other.
        /// </summary>
        public void CopyFrom(Values arg) {
            this.name = arg.name;
            this.born_effect1 = arg.born_effect1;
            this.born_effect2 = arg.born_effect2;
            this.idle_effect1 = arg.idle_effect1;
            this.idle_effect2 = arg.idle_effect2;
            this.dead_effect1 = arg.dead_effect1;
            this.dead_effect2 = arg.dead_effect2;
            this.relive_effect1 = arg.relive_effect1;
            this.relive_effect2 = arg.relive_effect2;
            this.Invincible_effect1 = arg.Invincible_effect1;
            return ;
        }

        /// <summary>
        /// &amp;= evaluates every field even after a mismatch, and string == compares by content.
        /// Two rows are equal only when all ten strings match.
        /// </summary>
        public bool Compare(Values arg) {
            bool equal = true;
            equal &= (this.name == arg.name);
            equal &= (this.born_effect1 == arg.born_effect1);
            equal &= (this.born_effect2 == arg.born_effect2);
            equal &= (this.idle_effect1 == arg.idle_effect1);
            equal &= (this.idle_effect2 == arg.idle_effect2);
            equal &= (this.dead_effect1 == arg.dead_effect1);
            equal &= (this.dead_effect2 == arg.dead_effect2);
            equal &= (this.relive_effect1 == arg.relive_effect1);
            equal &= (this.relive_effect2 == arg.relive_effect2);
            equal &= (this.Invincible_effect1 == arg.Invincible_effect1);
            return equal;
        }

        /// <summary>
        /// Puts the ReaL.Protocol base data ahead of the row's fields, which Write then appends in
        /// field order.
        /// </summary>
        public override void WritePacket(ReaL.Packet packet) {
            ReaL.Protocol.Write(packet, this);
            Write(packet, this);
        }


        public override void ReadPacket(ReaL.Packet packet) {
            Values self = this;
            Read(packet, ref self);
        }

        /// <summary>
        /// Adding, removing or reordering a field here needs the same change in Read, or every
        /// later field is read into the wrong member.
        /// </summary>
        public static void Write(ReaL.Packet packet, Values arg) {
            ReaL.Protocol.Write(packet, arg.name);
            ReaL.Protocol.Write(packet, arg.born_effect1);
            ReaL.Protocol.Write(packet, arg.born_effect2);
            ReaL.Protocol.Write(packet, arg.idle_effect1);
            ReaL.Protocol.Write(packet, arg.idle_effect2);
            ReaL.Protocol.Write(packet, arg.dead_effect1);
            ReaL.Protocol.Write(packet, arg.dead_effect2);
            ReaL.Protocol.Write(packet, arg.relive_effect1);
            ReaL.Protocol.Write(packet, arg.relive_effect2);
            ReaL.Protocol.Write(packet, arg.Invincible_effect1);
            
        }

        /// <summary>
        /// Assigns straight into arg's fields in the order Write produced them. The ref passes the
        /// same object ReadPacket was called on.
        /// </summary>
        public static void Read(ReaL.Packet packet, ref Values arg) {
            ReaL.Protocol.Read(packet, ref arg.name);
            ReaL.Protocol.Read(packet, ref arg.born_effect1);
            ReaL.Protocol.Read(packet, ref arg.born_effect2);
            ReaL.Protocol.Read(packet, ref arg.idle_effect1);
            ReaL.Protocol.Read(packet, ref arg.idle_effect2);
            ReaL.Protocol.Read(packet, ref arg.dead_effect1);
            ReaL.Protocol.Read(packet, ref arg.dead_effect2);
            ReaL.Protocol.Read(packet, ref arg.relive_effect1);
            ReaL.Protocol.Read(packet, ref arg.relive_effect2);
            ReaL.Protocol.Read(packet, ref arg.Invincible_effect1);
            
        }

    }; // public class Values

    /// <summary>
    /// list keeps every loaded row in order, including repeated names, while map holds only the
    /// last row for each name.
    /// </summary>
    static public List<Values> list = new List<Values>();
    static public Dictionary<string, Values> map = new Dictionary<string, Values>();

    public static void Add(Values item)
    {
        list.Add(item);
        map[item.name] = item;
    }

    public static void ExcelLoad(string path) {
        int row = 0;
        int col = 0;
        ExcelImporter excel = new ExcelImporter();
        try {
            excel.Open(path);
            string[,] sheet = excel.GetSheet("Data");
            // Only list is emptied here. map keeps earlier entries until a row with the same name
            // replaces them.
            list.Clear();
            
            // Starts at row index 3, skipping the first three sheet rows. It stops at the first
            // row whose column 0 is empty or reads EOF in any letter case.
            for(row = 3; row < sheet.GetLength(0); ++row) {
                Values values = new Values();
                col = 0;
                if (sheet[row, 0].ToUpper() == "EOF" || sheet[row, 0].Length == 0) {
                    break;
                }
                // Sheet column 1 is not read; the other fields come from columns 2 to 10. col
                // counts fields assigned, so after this line it is one below the sheet column
                // being read.
                values.name = Convert.ToString(sheet[row, 0]);
                ++col;
                values.born_effect1 = Convert.ToString(sheet[row, 2]);
                ++col;
                values.born_effect2 = Convert.ToString(sheet[row, 3]);
                ++col;
                values.idle_effect1 = Convert.ToString(sheet[row, 4]);
                ++col;
                values.idle_effect2 = Convert.ToString(sheet[row, 5]);
                ++col;
                values.dead_effect1 = Convert.ToString(sheet[row, 6]);
                ++col;
                values.dead_effect2 = Convert.ToString(sheet[row, 7]);
                ++col;
                values.relive_effect1 = Convert.ToString(sheet[row, 8]);
                ++col;
                values.relive_effect2 = Convert.ToString(sheet[row, 9]);
                ++col;
                values.Invincible_effect1 = Convert.ToString(sheet[row, 10]);
                ++col;
                // A repeated name prints a warning for each earlier match but is still added. map
                // then points at the newer row.
                foreach(var item in Data.list) {
                    if (item.name == values.name) {
                        Console.WriteLine("Data.name:" + item.name.ToString() + ") Duplicated!!");
                    }
                }
                Add(values);
            }
        } catch(Exception ex) {
            // Row is one-based and col becomes a letter from A. For example, a null column 0 at
            // row index 7 throws in ToUpper before col moves, giving row:8 col:A.
            throw new System.Exception(" convert failure : excel(X_HeroResExt).sheet(Data) row:" + (row + 1).ToString() + " col:" + Convert.ToChar(col + 65) + "\n" + ex.ToString());
        } finally {
            excel.Dispose();
        }
    }

    public static void WriteFile(System.IO.Stream stream) {
        ReaL.Packet packet = new ReaL.Packet();
        foreach(var item in list) {
            // The same packet is cleared and refilled for each row. The rows land in the stream in
            // list order with nothing between them.
            packet.clear();
            item.WritePacket(packet);
            packet.setValidPacket(false);
            stream.Write(packet.getPacketBuffer(), 0, packet.getPacketSize());
        }
    }
}

} // namespace TBL.X_HeroResExt
