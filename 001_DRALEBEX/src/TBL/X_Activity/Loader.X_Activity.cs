/*
 * Loads the X_Activity table, whose rows carry an id, an activity_number, five reward ids, five
 * reward counts, an icon string and an integer name, and moves it between a spreadsheet, a
 * ".bytes" packet file and the static Data.list and Data.map. Loader, the ReaL.ILoader
 * implementation, registers the record factory and clears the collections in Init, delegates sheet
 * parsing to Data.ExcelLoad, writes packets through a temporary file that replaces the target only
 * when the bytes differ, and decodes packets in ReadFile. Both load paths store records through
 * Data.Add. Values writes its two arrays with a length before the elements, so Read depends on
 * Write's exact order.
 */
using System;
using System.IO;
using System.Collections.Generic;

using ReaL;

namespace TBL.X_Activity
{
    public class Loader : ReaL.ILoader
    {
        /// <summary>
        /// Run before ReadFile: it registers the factory and clears both list and map, while
        /// ReadFile itself only appends.
        /// </summary>
        public void Init()
        {
            TBL.X_Activity.Data.Values.Factory.Init();

            Data.list.Clear();
            Data.map.Clear();
        }

        #region ILoader implement
        // Excel data load
        public void ExcelLoad(string path)
        {
             TBL.X_Activity.Data.ExcelLoad(path);
        }

        // binary to file
        public void CheckReplaceFile(string tempFileName, string fileName)
        {
            // Keeps an existing fileName whose bytes already match tempFileName; otherwise copies
            // over it. A missing fileName is created by copying.
            if (System.IO.File.Exists(fileName))
            {
                bool isSame = true;

                BinaryReader br1 = new BinaryReader(System.IO.File.OpenRead(fileName));
                BinaryReader br2 = new BinaryReader(System.IO.File.OpenRead(tempFileName));

                // Unequal lengths mean different files; the byte loop is then skipped.
                if (br1.BaseStream.Length != br2.BaseStream.Length)
                {
                    isSame = false;
                }

                // Two empty files finish here with isSame still true.
                while (isSame && br1.BaseStream.Length > br1.BaseStream.Position)
                {
                    if (br1.ReadByte() != br2.ReadByte())
                    {
                        isSame = false;
                        break;
                    }
                }

                // The files are released before File.Copy may overwrite fileName.
                br1.BaseStream.Close();
                br2.BaseStream.Close();

                if (false == isSame)
                    System.IO.File.Copy(tempFileName, fileName, true);
            }
            else
            {
                System.IO.File.Copy(tempFileName, fileName, true);
            }
        }
        public void WriteFile(string path)
        {
            // The packets go to a new temporary file first, so the target is replaced only by a
            // finished write.
            string file_path  = System.IO.Path.GetTempFileName();

            System.IO.FileStream writer;
            writer = new System.IO.FileStream(file_path, System.IO.FileMode.Create);
            TBL.X_Activity.Data.WriteFile(writer);
            writer.Close();
            // Target path: directory plus "X_Activity.bytes"; for example, "E:\tables" gives
            // "E:\tables\X_Activity.bytes".
            CheckReplaceFile(file_path, System.IO.Path.GetDirectoryName(path + "\\") + "\\" + this.GetFileName() + ".bytes");
            // The staging file is deleted once the comparison and any copy are done.
            File.Delete(file_path);
        }
        public string GetFileName()
        {
            return "X_Activity"; 
        }

        /// <summary>
        /// Appends decoded records to Data and closes stream at the end.
        /// </summary>
        public void ReadFile(System.IO.Stream stream, string language)
        {
            if (language.Length > 0)
            {
            }

            // Each Read fills at most 1024 bytes, and only read_size of them go to packet_buffer.
            byte[] buffer = new byte[1024];

            ReaL.Packet packet = new ReaL.Packet();
            ReaL.PacketBuffer packet_buffer = new ReaL.PacketBuffer();
            packet_buffer.Init();
            // Starts at 1 just to enter the loop; a Read that returns 0 at the end of the stream
            // ends it.
            int read_size = 1;

            while (read_size > 0)
            {
                try
                {
                    read_size = stream.Read(buffer, 0, buffer.GetLength(0));

                    packet_buffer.addBuffer(buffer, read_size);

                    // Takes out every packet readPacket reports from the bytes gathered so far.
                    while (true == packet_buffer.readPacket(ref packet))
                    {
                        ReaL.Protocol proto = ReaL.ProtocolBroker.createProtocol(packet);

                        // A packet that yields no protocol stops decoding for this chunk, but the
                        // next chunk is still read.
                        if (null == proto)
                            break;
                        switch (proto.repository_id())
                        {
                            // The switch has no default, so packets tagged for any other table are
                            // ignored.
                            case "TBL.X_Activity.Data":
                            {
                                TBL.X_Activity.Data.Add((TBL.X_Activity.Data.Values)proto);
                            }
                            break;
                        }
                    }
                }
                catch (Exception e)
                {
                    // Errors are printed and end the reading; records added before the error stay
                    // in Data.
                    System.Console.WriteLine(e.ToString());
                    read_size = 0;
                }
            }

            stream.Close();
        }
        #endregion
    }


    public class Data
    {
        /// <summary>
        /// Static list shared by all callers, kept in insertion order, with repeated ids kept as
        /// separate entries.
        /// </summary>
        public static List<Data.Values> list = new List<Values>();
        /// <summary>
        /// Keyed by id; Add's indexer assignment keeps the record added last for each id.
        /// </summary>
        public static Dictionary<int, Data.Values> map = new Dictionary<int,Data.Values>();

        public static void Add(Data.Values item)
        {
            list.Add(item);
            map[item.id] = item;
        }

        /// <summary>
        /// Any parse error is rethrown with the 1-based row and a column letter from col + 65.
        /// Every column here is read, so col equals the column index: a bad name cell on row index
        /// 10 gives "row:11 col:N".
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

                // Only list is cleared before the rows are added.
                list.Clear();
                
                // Rows before index 3 are never read as records.
                for (row = 3; row < sheet.GetLength(0); ++row)
                {
                    Data.Values item = new Data.Values();
                    col = 0;

                    // An empty first cell or "EOF" in any case ends the table.
                    if (sheet[row, 0].ToUpper() == "EOF" || sheet[row, 0].Length == 0)
                        break;

                    // Non-integer text in an integer column throws FormatException, which the
                    // catch reports.
                    item.id = Convert.ToInt32(sheet[row, 0]); col++;
                    item.activity_number = Convert.ToInt32(sheet[row, 1]); col++;
                    // Columns 2 to 6 fill reward_id[0] to reward_id[4], and columns 7 to 11 fill
                    // reward_number[0] to reward_number[4], writing into the five-element arrays
                    // each new Values already holds.
                    item.reward_id[0] = Convert.ToInt32(sheet[row, 2]); col++;
                    item.reward_id[1] = Convert.ToInt32(sheet[row, 3]); col++;
                    item.reward_id[2] = Convert.ToInt32(sheet[row, 4]); col++;
                    item.reward_id[3] = Convert.ToInt32(sheet[row, 5]); col++;
                    item.reward_id[4] = Convert.ToInt32(sheet[row, 6]); col++;
                    item.reward_number[0] = Convert.ToInt32(sheet[row, 7]); col++;
                    item.reward_number[1] = Convert.ToInt32(sheet[row, 8]); col++;
                    item.reward_number[2] = Convert.ToInt32(sheet[row, 9]); col++;
                    item.reward_number[3] = Convert.ToInt32(sheet[row, 10]); col++;
                    item.reward_number[4] = Convert.ToInt32(sheet[row, 11]); col++;
                    // Column 12 is taken as text, while column 13 is parsed as an integer into
                    // name.
                    item.icon = Convert.ToString(sheet[row, 12]); col++;
                    item.name = Convert.ToInt32(sheet[row, 13]); col++;

                    // A repeated id prints a warning and is still added.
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
                throw new Exception(" convert failure : excel(X_Activity).sheet(Data)"
                    + " row:" + (row + 1).ToString() + " col:" + Convert.ToChar(col + 65)
                    + "\n" + e.ToString());
            }
            finally
            {
                excel.Dispose();
            }
        }

        // write data table
        public static void WriteFile(System.IO.Stream stream)
        {
            // One reused packet per record: clear, fill through WritePacket, then write
            // getPacketSize bytes to the stream.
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
        /// Record type tagged "TBL.X_Activity.Data"; its field declaration order does not set the
        /// wire order, Write does.
        /// </summary>
        [System.Serializable] public class Values : ReaL.Protocol {
            public int id;
            public int activity_number;
            public int name;
            /// <summary>
            /// Fixed five slots; ExcelLoad, CopyFrom and Compare address indices 0 to 4 directly.
            /// </summary>
            public int[] reward_id = new int[5];
            public int[] reward_number = new int[5];
            public string icon = string.Empty;
             public override ReaL.Protocol Create()
            {
                return new Data.Values();
            }
            public override string repository_id()
            {
                return "TBL.X_Activity.Data";
            }
            public override void Init()
            {
                Init(this);
            }
            /// <summary>
            /// Allocates new zeroed arrays instead of clearing the old ones, so an array reference
            /// taken earlier keeps its values.
            /// </summary>
            public static void Init(Data.Values self)
            {
                self.id = 0;
                self.activity_number = 0;
                self.reward_id = new int[5];
                self.reward_number = new int[5];
                self.icon = string.Empty;
                self.name = 0;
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
                this.id               = arg.id;
                this.activity_number  = arg.activity_number;
                // Copies the elements into this object's own arrays rather than sharing arg's
                // arrays, so a later change to one record's rewards does not show in the other;
                // both arrays need at least five elements.
                this.reward_id[0]       = arg.reward_id[0];
                this.reward_id[1]       = arg.reward_id[1];
                this.reward_id[2]       = arg.reward_id[2];
                this.reward_id[3]       = arg.reward_id[3];
                this.reward_id[4]       = arg.reward_id[4];
                this.reward_number[0]       = arg.reward_number[0];
                this.reward_number[1]       = arg.reward_number[1];
                this.reward_number[2]       = arg.reward_number[2];
                this.reward_number[3]       = arg.reward_number[3];
                this.reward_number[4]       = arg.reward_number[4];
                this.icon             = arg.icon;
                this.name             = arg.name;
            }
            // compare
            public bool Compare(Data.Values arg)
            {
                bool equals = true;
                // Arrays are compared element by element for indices 0 to 4, because == on the
                // arrays would only test whether they are the same array object.
                equals = equals && (this.id               == arg.id);
                equals = equals && (this.activity_number  == arg.activity_number);
                equals = equals && (this.reward_id[0]       == arg.reward_id[0]);
                equals = equals && (this.reward_id[1]       == arg.reward_id[1]);
                equals = equals && (this.reward_id[2]       == arg.reward_id[2]);
                equals = equals && (this.reward_id[3]       == arg.reward_id[3]);
                equals = equals && (this.reward_id[4]       == arg.reward_id[4]);
                equals = equals && (this.reward_number[0]       == arg.reward_number[0]);
                equals = equals && (this.reward_number[1]       == arg.reward_number[1]);
                equals = equals && (this.reward_number[2]       == arg.reward_number[2]);
                equals = equals && (this.reward_number[3]       == arg.reward_number[3]);
                equals = equals && (this.reward_number[4]       == arg.reward_number[4]);
                equals = equals && (this.icon             == arg.icon);
                equals = equals && (this.name             == arg.name);
                return equals;
            }
            // read/write
            public override void WritePacket(ReaL.Packet packet)
            {
                // super
                ReaL.Protocol.Write(packet, (ReaL.Protocol)this);
                Write(packet, this);
            }
            public override void ReadPacket(ReaL.Packet packet)
            {
                Values self = this;
                // this cannot be passed by ref in a class, so a local with the same reference is
                // passed, and the fields are filled on this object.
                Read(packet, ref self);
            }
            public static void Write(ReaL.Packet packet, Data.Values arg)
            {
                // self
                ReaL.Protocol.Write(packet, arg.id);
                ReaL.Protocol.Write(packet, arg.activity_number);
                // Each array goes out as its length followed by its elements. With five slots, a
                // record after the base data is id, activity_number, 5, five ids, 5, five counts,
                // icon, name: 16 values. name is declared before the arrays but written last.
                ReaL.Protocol.Write(packet, arg.reward_id.Length);
                foreach (int reward_id in arg.reward_id)
                    ReaL.Protocol.Write(packet, reward_id);
                ReaL.Protocol.Write(packet, arg.reward_number.Length);
                foreach (int reward_number in arg.reward_number)
                    ReaL.Protocol.Write(packet, reward_number);
                ReaL.Protocol.Write(packet, arg.icon);
                ReaL.Protocol.Write(packet, arg.name);
            }
            public static void Read(ReaL.Packet packet, ref Data.Values arg)
            {
                // self
                ReaL.Protocol.Read(packet, ref arg.id);
                ReaL.Protocol.Read(packet, ref arg.activity_number);
                    // Reads the stored count, then that many ints into the existing array starting
                    // at index 0, matching the length-then-elements layout Write produces.
                    int reward_idLength = 0;
                    ReaL.Protocol.Read(packet, ref reward_idLength);
                    for (int reward_idIDX = 0; reward_idIDX < reward_idLength; reward_idIDX++)
                        ReaL.Protocol.Read(packet, ref arg.reward_id[reward_idIDX]);
                    int reward_numberLength = 0;
                    ReaL.Protocol.Read(packet, ref reward_numberLength);
                    for (int reward_numberIDX = 0; reward_numberIDX < reward_numberLength; reward_numberIDX++)
                        ReaL.Protocol.Read(packet, ref arg.reward_number[reward_numberIDX]);
                // icon and name come after both arrays, as in Write.
                ReaL.Protocol.Read(packet, ref arg.icon);
                ReaL.Protocol.Read(packet, ref arg.name);
            }

#region class Factory
            public class Factory : ReaL.ProtocolFactory {
                public static Factory selfInstance = null;
                public static void Init()
                {
                    // Repeated calls return here, so the factory is registered only once.
                    if (Data.Values.Factory.selfInstance != null)
                        return;
                    // Registers with ReaL.ProtocolBroker under "X_Activity" and keeps the returned
                    // factory for Instance and factoryObject.
                    Data.Values.Factory.selfInstance = (Factory)ReaL.ProtocolBroker.registProtocolFactory("X_Activity", 0, new Data.Values.Factory());
                }
                public static Factory Instance()
                {
                    return Factory.selfInstance;
                }
                public override string repository_id()
                {
                    return "TBL.X_Activity.Data";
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
