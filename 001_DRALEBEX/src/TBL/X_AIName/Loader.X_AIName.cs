/*
 * Loads the X_AIName table, whose rows are an integer id and a name string, and converts it
 * between a spreadsheet, a ".bytes" packet file and the static Data.list and Data.map. Loader
 * implements ReaL.ILoader: Init registers the record factory and empties both collections,
 * ExcelLoad fills them from the sheet, WriteFile serialises them, and ReadFile rebuilds them from
 * a packet stream. Both the spreadsheet path and the stream path store records through Data.Add,
 * so list and map are filled together. Init is expected to run first, because the factory it
 * registers is what Values.factoryObject returns.
 */
using System;
using System.IO;
using System.Collections.Generic;

using ReaL;

namespace TBL.X_AIName
{
    public class Loader : ReaL.ILoader
    {
        /// <summary>
        /// Unlike Data.ExcelLoad, which empties only list, this clears both collections before any
        /// load.
        /// </summary>
        public void Init()
        {
            TBL.X_AIName.Data.Values.Factory.Init();

            Data.list.Clear();
            Data.map.Clear();
        }

        #region ILoader implement
        // Excel data load
        public void ExcelLoad(string path)
        {
             TBL.X_AIName.Data.ExcelLoad(path);
        }

        // binary to file
        public void CheckReplaceFile(string tempFileName, string fileName)
        {
            // Replaces fileName with tempFileName only when their contents differ, so an unchanged
            // table leaves the existing file untouched; a missing target is created by the copy in
            // the else branch.
            if (System.IO.File.Exists(fileName))
            {
                bool isSame = true;

                BinaryReader br1 = new BinaryReader(System.IO.File.OpenRead(fileName));
                BinaryReader br2 = new BinaryReader(System.IO.File.OpenRead(tempFileName));

                // Different lengths settle the answer at once and skip the byte loop; with equal
                // lengths, br2 cannot run out before br1.
                if (br1.BaseStream.Length != br2.BaseStream.Length)
                {
                    isSame = false;
                }

                // Compares byte by byte until the first difference or the end of the existing
                // file; two empty files count as identical.
                while (isSame && br1.BaseStream.Length > br1.BaseStream.Position)
                {
                    if (br1.ReadByte() != br2.ReadByte())
                    {
                        isSame = false;
                        break;
                    }
                }

                // Closing the base streams releases both files before File.Copy overwrites
                // fileName.
                br1.BaseStream.Close();
                br2.BaseStream.Close();

                // isSame true means the two files are identical; a copy happens only when they
                // differ.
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
            // GetTempFileName creates an empty file with a unique name; FileMode.Create then
            // truncates it and opens it for writing.
            string file_path  = System.IO.Path.GetTempFileName();

            System.IO.FileStream writer;
            writer = new System.IO.FileStream(file_path, System.IO.FileMode.Create);
            TBL.X_AIName.Data.WriteFile(writer);
            writer.Close();
            // Appending a separator before GetDirectoryName makes path count as a directory, so
            // "C:\out" gives the target "C:\out\X_AIName.bytes".
            CheckReplaceFile(file_path, System.IO.Path.GetDirectoryName(path + "\\") + "\\" + this.GetFileName() + ".bytes");
            // The temporary file is removed after it has been copied or found identical.
            File.Delete(file_path);
        }
        public string GetFileName()
        {
            return "X_AIName"; 
        }

        /// <summary>
        /// Appends each decoded record to Data through Data.Add without clearing first, and closes
        /// stream at the end, so the caller gives up the stream.
        /// </summary>
        public void ReadFile(System.IO.Stream stream, string language)
        {
            if (language.Length > 0)
            {
            }

            // Reads in chunks of up to 1024 bytes, hands each chunk to packet_buffer, then takes
            // packets out while readPacket reports one.
            byte[] buffer = new byte[1024];

            ReaL.Packet packet = new ReaL.Packet();
            ReaL.PacketBuffer packet_buffer = new ReaL.PacketBuffer();
            packet_buffer.Init();
            // Starts at 1 only to enter the loop. A Read that returns 0 at the end of the stream
            // stops it, after that empty chunk has been passed to addBuffer.
            int read_size = 1;

            while (read_size > 0)
            {
                try
                {
                    read_size = stream.Read(buffer, 0, buffer.GetLength(0));

                    packet_buffer.addBuffer(buffer, read_size);

                    while (true == packet_buffer.readPacket(ref packet))
                    {
                        ReaL.Protocol proto = ReaL.ProtocolBroker.createProtocol(packet);

                        // A packet the broker does not turn into a protocol ends decoding for this
                        // chunk; reading continues with the next chunk.
                        if (null == proto)
                            break;
                        switch (proto.repository_id())
                        {
                            // Packets with any other repository_id are skipped.
                            case "TBL.X_AIName.Data":
                            {
                                TBL.X_AIName.Data.Add((TBL.X_AIName.Data.Values)proto);
                            }
                            break;
                        }
                    }
                }
                catch (Exception e)
                {
                    // Any exception is printed and ends reading; records already added stay in
                    // Data.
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
        /// Static and shared by every Loader instance; list keeps load order and duplicates, and
        /// map keeps the last record for each id.
        /// </summary>
        public static List<Data.Values> list = new List<Values>();
        public static Dictionary<int, Data.Values> map = new Dictionary<int,Data.Values>();

        public static void Add(Data.Values item)
        {
            list.Add(item);
            map[item.id] = item;
        }

        /// <summary>
        /// Rows start at index 3 and stop at an empty or "EOF" first cell. A bad id cell throws an
        /// exception naming the 1-based row and the column letter; for example, row index 5 with
        /// col 0 gives "row:6 col:A".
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

                string[,] sheet= excel.GetSheet("Data");

                list.Clear();
                
                for (row = 3; row < sheet.GetLength(0); ++row)
                {
                    Data.Values item = new Data.Values();
                    col = 0;

                    if (sheet[row, 0].ToUpper() == "EOF" || sheet[row, 0].Length == 0)
                        break;

                    item.id = Convert.ToInt32(sheet[row, 0]); col++;
                    // The name cell is taken as text with no parsing.
                    item.name = Convert.ToString(sheet[row, 1]); col++;

                    // A repeated id only prints a warning and is still added, replacing the
                    // earlier entry in map.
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
                throw new Exception(" convert failure : excel(X_AIName).sheet(Data)"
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
            // Each record becomes its own packet: clear empties the reused packet, WritePacket
            // fills it, and exactly getPacketSize bytes go to the stream.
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
        /// Record type; its repository_id "TBL.X_AIName.Data" is the value ReadFile's switch checks
        /// before calling Add.
        /// </summary>
        [System.Serializable] public class Values : ReaL.Protocol {
            public int id;
            public string name = string.Empty;
             public override ReaL.Protocol Create()
            {
                return new Data.Values();
            }
            public override string repository_id()
            {
                return "TBL.X_AIName.Data";
            }
            public override void Init()
            {
                Init(this);
            }
            public static void Init(Data.Values self)
            {
                self.id = 0;
                self.name = string.Empty;
            }
            /// <summary>
            /// Null until Factory.Init has run.
            /// </summary>
            public override ReaL.ProtocolFactory factoryObject()
            {
                return Data.Values.Factory.Instance();
            }

            // copy
            public void CopyFrom(Data.Values arg)
            {
                this.id               = arg.id;
                this.name             = arg.name;
            }
            // compare
            public bool Compare(Data.Values arg)
            {
                bool equals = true;
                equals = equals && (this.id               == arg.id);
                // String == compares contents, not references.
                equals = equals && (this.name             == arg.name);
                return equals;
            }
            // read/write
            public override void WritePacket(ReaL.Packet packet)
            {
                // super
                ReaL.Protocol.Write(packet, (ReaL.Protocol)this);
                // The fields follow the base Protocol data in the order id, then name; Read must
                // match this order.
                Write(packet, this);
            }
            public override void ReadPacket(ReaL.Packet packet)
            {
                Values self = this;
                // A class cannot pass this by ref, so a local holding the same reference is
                // passed; the fields are set on this object.
                Read(packet, ref self);
            }
            public static void Write(ReaL.Packet packet, Data.Values arg)
            {
                // self
                ReaL.Protocol.Write(packet, arg.id);
                ReaL.Protocol.Write(packet, arg.name);
            }
            public static void Read(ReaL.Packet packet, ref Data.Values arg)
            {
                // self
                ReaL.Protocol.Read(packet, ref arg.id);
                ReaL.Protocol.Read(packet, ref arg.name);
            }

#region class Factory
            public class Factory : ReaL.ProtocolFactory {
                public static Factory selfInstance = null;
                public static void Init()
                {
                    // Repeated Init calls return here, so the factory is registered under
                    // "X_AIName" only once.
                    if (Data.Values.Factory.selfInstance != null)
                        return;
                    Data.Values.Factory.selfInstance = (Factory)ReaL.ProtocolBroker.registProtocolFactory("X_AIName", 0, new Data.Values.Factory());
                }
                public static Factory Instance()
                {
                    return Factory.selfInstance;
                }
                public override string repository_id()
                {
                    return "TBL.X_AIName.Data";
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
