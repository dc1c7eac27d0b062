/*
 * Holds rows keyed by an integer id, each with two text fields, context_CNH and context_EN.
 * ExcelLoad reads the "Data" sheet of a workbook into the shared static list and map. WriteFile
 * writes each listed row to a stream as a packet, and Read or ReadPacket fills a row back in the
 * same field order Write uses. Factory.Init must run before factoryObject returns a factory rather
 * than null.
 */
using System;            // Console.WriteLine();
using System.Collections.Generic;
using System.IO;

namespace TBL.X_Intruduction {
public class Data {
    [System.Serializable]
    public class Values: ReaL.Protocol {
        public int id;
        public string context_CNH = string.Empty;
        public string context_EN = string.Empty;
        public override ReaL.Protocol Create() {
            return new Values ();
        }
        public override string repository_id() { return "TBL.X_Intruduction.Data"; }
        public override void Init() {
            Init (this);
        }
        static public void Init(Values self) {
            self.id = 0;
            self.context_CNH = string.Empty;
            self.context_EN = string.Empty;
        }
        public override ReaL.ProtocolFactory factoryObject() {
            return Factory.Instance();
        }


        public class Factory: ReaL.ProtocolFactory {
            public static Factory selfInstance = null;
            public Factory() {}
            static public void Init() {
                // Registers only on the first call. After that the stored instance is kept and
                // returned by Instance().
                if (null != selfInstance) return;
                selfInstance = (Factory) ReaL.ProtocolBroker.registProtocolFactory("X_Intruduction", 0, new Factory());
            }
            static public Factory Instance() {
                return selfInstance;
            }
            public override string repository_id() { return "TBL.X_Intruduction.Data"; }
            public override ReaL.Protocol Create() {
                return new Values ();
            }
        }

        public void CopyFrom(Values arg) {
            this.id = arg.id;
            this.context_CNH = arg.context_CNH;
            this.context_EN = arg.context_EN;
            return ;
        }

        public bool Compare(Values arg) {
            bool equal = true;
            equal &= (this.id == arg.id);
            equal &= (this.context_CNH == arg.context_CNH);
            equal &= (this.context_EN == arg.context_EN);
            return equal;
        }

        /// <summary>
        /// Writes the ReaL.Protocol base data first, then id and the two texts through Write.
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
            ReaL.Protocol.Write(packet, arg.context_CNH);
            ReaL.Protocol.Write(packet, arg.context_EN);
        }

        /// <summary>
        /// Fields are read in exactly Write's order; changing one list without the other shifts
        /// every later field.
        /// </summary>
        public static void Read(ReaL.Packet packet, ref Values arg) {
            ReaL.Protocol.Read(packet, ref arg.id);
            ReaL.Protocol.Read(packet, ref arg.context_CNH);
            ReaL.Protocol.Read(packet, ref arg.context_EN);
        }

    }; // public class Values

    /// <summary>
    /// list keeps all rows in sheet order, while map keeps the last row added per id.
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
            // map is not emptied here, so ids from an earlier load stay until overwritten.
            list.Clear();
            
            // Data starts at row index 3. The first row whose column 0 is empty or reads EOF in
            // any letter case ends the load.
            for(row = 3; row < sheet.GetLength(0); ++row) {
                Values values = new Values();
                col = 0;
                if (sheet[row, 0].ToUpper() == "EOF" || sheet[row, 0].Length == 0) {
                    break;
                }
                // If this conversion fails, col is still 0. A non-numeric id at row index 4 is
                // reported as row:5 col:A.
                values.id = Convert.ToInt32(sheet[row, 0]);
                ++col;
                values.context_CNH = Convert.ToString(sheet[row, 1]);
                ++col;
                values.context_EN = Convert.ToString(sheet[row, 2]);
                ++col;
                // A repeated id only prints a warning and is still added, so map keeps the newer
                // row.
                foreach(var item in Data.list) {
                    if (item.id == values.id) {
                        Console.WriteLine("Data.id:" + item.id.ToString() + ") Duplicated!!");
                    }
                }
                Add(values);
            }
        } catch(Exception ex) {
            throw new System.Exception(" convert failure : excel(X_Intruduction).sheet(Data) row:" + (row + 1).ToString() + " col:" + Convert.ToChar(col + 65) + "\n" + ex.ToString());
        } finally {
            excel.Dispose();
        }
    }

    public static void WriteFile(System.IO.Stream stream) {
        ReaL.Packet packet = new ReaL.Packet();
        foreach(var item in list) {
            // The packet is cleared before each row so rows do not run into each other. The stream
            // gets them consecutively in list order.
            packet.clear();
            item.WritePacket(packet);
            packet.setValidPacket(false);
            stream.Write(packet.getPacketBuffer(), 0, packet.getPacketSize());
        }
    }
}

} // namespace TBL.X_Intruduction
