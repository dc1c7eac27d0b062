/*
 * Holds rows of a table keyed by an integer id, each with two date-text fields and ten integer
 * hero slots. ExcelLoad fills the shared static list and map from the "Data" sheet of a workbook.
 * WriteFile writes every listed row to one stream as consecutive packets. Values.Read and
 * ReadPacket turn a packet back into a row. The packet carries no field names, so Write and Read
 * must visit the fields in the same order. Factory.Init has to run before factoryObject returns
 * anything but null.
 */
using System;            // Console.WriteLine();
using System.Collections.Generic;
using System.IO;

namespace TBL.X_HeroLimitFree {
public class Data {
    [System.Serializable]
    public class Values: ReaL.Protocol {
        public int id;
        public string limitfreestartime_dt = string.Empty;
        public string limitfreeduration_dt = string.Empty;
        /// <summary>
        /// Fixed at ten slots. CopyFrom, Compare and ExcelLoad all address indices 0 to 9 directly,
        /// so changing the size means editing each of them.
        /// </summary>
        public int[] limitfreehero = new int[10];
        public override ReaL.Protocol Create() {
            return new Values ();
        }
        public override string repository_id() { return "TBL.X_HeroLimitFree.Data"; }
        public override void Init() {
            Init (this);
        }
        /// <summary>
        /// Restores the same defaults as the field initializers. The hero array is replaced with a
        /// fresh zeroed one rather than cleared in place.
        /// </summary>
        static public void Init(Values self) {
            self.id = 0;
            self.limitfreestartime_dt = string.Empty;
            self.limitfreeduration_dt = string.Empty;
            self.limitfreehero = new int[10];
        }
        public override ReaL.ProtocolFactory factoryObject() {
            return Factory.Instance();
        }


        public class Factory: ReaL.ProtocolFactory {
            public static Factory selfInstance = null;
            public Factory() {}
            static public void Init() {
                // Registration happens only once; later calls return early and keep the first
                // instance. Until then Instance() returns null.
                if (null != selfInstance) return;
                selfInstance = (Factory) ReaL.ProtocolBroker.registProtocolFactory("X_HeroLimitFree", 0, new Factory());
            }
            static public Factory Instance() {
                return selfInstance;
            }
            public override string repository_id() { return "TBL.X_HeroLimitFree.Data"; }
            public override ReaL.Protocol Create() {
                return new Values ();
            }
        }

        /// <summary>
        /// Copies the hero slots one by one into this object's own array, so the two objects do not
        /// share it afterwards. Both arrays need at least ten elements.
        /// </summary>
        public void CopyFrom(Values arg) {
            this.id = arg.id;
            this.limitfreestartime_dt = arg.limitfreestartime_dt;
            this.limitfreeduration_dt = arg.limitfreeduration_dt;
            this.limitfreehero[0] = arg.limitfreehero[0];
            this.limitfreehero[1] = arg.limitfreehero[1];
            this.limitfreehero[2] = arg.limitfreehero[2];
            this.limitfreehero[3] = arg.limitfreehero[3];
            this.limitfreehero[4] = arg.limitfreehero[4];
            this.limitfreehero[5] = arg.limitfreehero[5];
            this.limitfreehero[6] = arg.limitfreehero[6];
            this.limitfreehero[7] = arg.limitfreehero[7];
            this.limitfreehero[8] = arg.limitfreehero[8];
            this.limitfreehero[9] = arg.limitfreehero[9];
            return ;
        }

        /// <summary>
        /// Uses &amp;= rather than &amp;&amp; so every field is compared even after a mismatch.
        /// String == compares contents, not references.
        /// </summary>
        public bool Compare(Values arg) {
            bool equal = true;
            equal &= (this.id == arg.id);
            equal &= (this.limitfreestartime_dt == arg.limitfreestartime_dt);
            equal &= (this.limitfreeduration_dt == arg.limitfreeduration_dt);
            equal &= (this.limitfreehero[0] == arg.limitfreehero[0]);
            equal &= (this.limitfreehero[1] == arg.limitfreehero[1]);
            equal &= (this.limitfreehero[2] == arg.limitfreehero[2]);
            equal &= (this.limitfreehero[3] == arg.limitfreehero[3]);
            equal &= (this.limitfreehero[4] == arg.limitfreehero[4]);
            equal &= (this.limitfreehero[5] == arg.limitfreehero[5]);
            equal &= (this.limitfreehero[6] == arg.limitfreehero[6]);
            equal &= (this.limitfreehero[7] == arg.limitfreehero[7]);
            equal &= (this.limitfreehero[8] == arg.limitfreehero[8]);
            equal &= (this.limitfreehero[9] == arg.limitfreehero[9]);
            return equal;
        }

        /// <summary>
        /// Writes the ReaL.Protocol base data first and then this row's fields through Write.
        /// ReadPacket only goes through the field part.
        /// </summary>
        public override void WritePacket(ReaL.Packet packet) {
            ReaL.Protocol.Write(packet, this);
            Write(packet, this);
        }


        public override void ReadPacket(ReaL.Packet packet) {
            Values self = this;
            Read(packet, ref self);
        }

        public static void Write(ReaL.Packet packet, Values arg) {
            ReaL.Protocol.Write(packet, arg.id);
            ReaL.Protocol.Write(packet, arg.limitfreestartime_dt);
            ReaL.Protocol.Write(packet, arg.limitfreeduration_dt);
            // The element count goes before the elements so Read knows how many to consume; with
            // the default array this is 10.
            ReaL.Protocol.Write(packet, arg.limitfreehero.Length);
            foreach(var item in arg.limitfreehero) {
                ReaL.Protocol.Write(packet, item);
            }
            
        }

        public static void Read(ReaL.Packet packet, ref Values arg) {
            ReaL.Protocol.Read(packet, ref arg.id);
            ReaL.Protocol.Read(packet, ref arg.limitfreestartime_dt);
            ReaL.Protocol.Read(packet, ref arg.limitfreeduration_dt);
            // Read fills existing slots of arg.limitfreehero by index instead of allocating a new
            // array. Slots past the stored count keep their earlier values.
            int limitfreehero_size = 0;
            ReaL.Protocol.Read(packet, ref limitfreehero_size);
            for (int inx = 0; inx < limitfreehero_size; ++inx) {
                ReaL.Protocol.Read(packet, ref arg.limitfreehero[inx]);
            }
            
        }

    }; // public class Values

    /// <summary>
    /// list keeps sheet order and any duplicate rows, while map keeps only the last row added for
    /// each id.
    /// </summary>
    static public List<Values> list = new List<Values>();
    static public Dictionary<int, Values> map = new Dictionary<int, Values>();

    public static void Add(Values item)
    {
        list.Add(item);
        map[item.id] = item;
    }

    public static void ExcelLoad(string path) {
        int row = 0;
        int col = 0;
        ExcelImporter excel = new ExcelImporter();
        try {
            excel.Open(path);
            string[,] sheet = excel.GetSheet("Data");
            // Only list is cleared here. Entries already in map stay until a row with the same id
            // overwrites them.
            list.Clear();
            
            // Rows 0 to 2 are skipped, so data starts on the fourth sheet row. The first row whose
            // column 0 is empty or reads EOF in any letter case ends the load.
            for(row = 3; row < sheet.GetLength(0); ++row) {
                Values values = new Values();
                // col records the column being converted so the error message can name it. It is
                // raised after each assignment, so it matches the sheet column index read next.
                col = 0;
                if (sheet[row, 0].ToUpper() == "EOF" || sheet[row, 0].Length == 0) {
                    break;
                }
                values.id = Convert.ToInt32(sheet[row, 0]);
                ++col;
                values.limitfreestartime_dt = Convert.ToString(sheet[row, 1]);
                ++col;
                values.limitfreeduration_dt = Convert.ToString(sheet[row, 2]);
                ++col;
                values.limitfreehero[0] = Convert.ToInt32(sheet[row, 3]);
                ++col;
                values.limitfreehero[1] = Convert.ToInt32(sheet[row, 4]);
                ++col;
                values.limitfreehero[2] = Convert.ToInt32(sheet[row, 5]);
                ++col;
                values.limitfreehero[3] = Convert.ToInt32(sheet[row, 6]);
                ++col;
                values.limitfreehero[4] = Convert.ToInt32(sheet[row, 7]);
                ++col;
                values.limitfreehero[5] = Convert.ToInt32(sheet[row, 8]);
                ++col;
                values.limitfreehero[6] = Convert.ToInt32(sheet[row, 9]);
                ++col;
                values.limitfreehero[7] = Convert.ToInt32(sheet[row, 10]);
                ++col;
                values.limitfreehero[8] = Convert.ToInt32(sheet[row, 11]);
                ++col;
                values.limitfreehero[9] = Convert.ToInt32(sheet[row, 12]);
                ++col;
                // A repeated id prints one warning per earlier match but is still added, so the
                // later row wins in map.
                foreach(var item in Data.list) {
                    if (item.id == values.id) {
                        Console.WriteLine("Data.id:" + item.id.ToString() + ") Duplicated!!");
                    }
                }
                Add(values);
            }
        } catch(Exception ex) {
            // The row is reported one-based and the column as a letter. A bad hero value at row
            // index 5, sheet column 4 (col is 4 there) gives row:6 col:E.
            throw new System.Exception(" convert failure : excel(X_HeroLimitFree).sheet(Data) row:" + (row + 1).ToString() + " col:" + Convert.ToChar(col + 65) + "\n" + ex.ToString());
        } finally {
            excel.Dispose();
        }
    }

    public static void WriteFile(System.IO.Stream stream) {
        ReaL.Packet packet = new ReaL.Packet();
        foreach(var item in list) {
            // One packet object is reused: clear() drops the previous row before the next is
            // written. The stream receives the rows back to back in list order.
            packet.clear();
            item.WritePacket(packet);
            packet.setValidPacket(false);
            stream.Write(packet.getPacketBuffer(), 0, packet.getPacketSize());
        }
    }
}

} // namespace TBL.X_HeroLimitFree
