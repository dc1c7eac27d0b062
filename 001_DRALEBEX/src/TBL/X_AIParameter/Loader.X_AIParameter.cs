/*
 * Turns the X_AIParameter spreadsheet sheet, an integer id plus six float ranges per row, into
 * Data.Values records, writes them as a ".bytes" packet file and reads that file back. Data keeps
 * the records in a static list in load order and a static map by id, and both the spreadsheet path
 * and the packet path store records through Data.Add. Loader is the ReaL.ILoader entry point: Init
 * registers the factory under "X_AIParameter" and clears the collections. WriteFile stages the
 * packets in a temporary file and copies it over the target only when the bytes differ. ReadFile
 * decodes packets and keeps only those tagged "TBL.X_AIParameter.Data".
 */
using System;
using System.IO;
using System.Collections.Generic;

using ReaL;

namespace TBL.X_AIParameter
{
    public class Loader : ReaL.ILoader
    {
        /// <summary>
        /// Run this before reading. It clears list and map, which ReadFile never does, so it is
        /// also the way to load again without piling records on top of old ones.
        /// </summary>
        public void Init()
        {
            TBL.X_AIParameter.Data.Values.Factory.Init();

            Data.list.Clear();
            Data.map.Clear();
        }

        #region ILoader implement
        // Excel data load
        public void ExcelLoad(string path)
        {
             TBL.X_AIParameter.Data.ExcelLoad(path);
        }

        // binary to file
        public void CheckReplaceFile(string tempFileName, string fileName)
        {
            // If the target is missing, the file is copied without any check. If it exists, it is
            // copied only after a length or byte difference, and identical files are left as they
            // are.
            if (System.IO.File.Exists(fileName))
            {
                bool isSame = true;

                BinaryReader br1 = new BinaryReader(System.IO.File.OpenRead(fileName));
                BinaryReader br2 = new BinaryReader(System.IO.File.OpenRead(tempFileName));

                // A length mismatch marks the files as different, and the byte loop never runs.
                if (br1.BaseStream.Length != br2.BaseStream.Length)
                {
                    isSame = false;
                }

                // Reads one byte from each file per step; with equal lengths, the loop ends at the
                // last byte unless a mismatch breaks it first.
                while (isSame && br1.BaseStream.Length > br1.BaseStream.Position)
                {
                    if (br1.ReadByte() != br2.ReadByte())
                    {
                        isSame = false;
                        break;
                    }
                }

                // Both streams are closed here, before File.Copy writes to fileName.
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
            // Staging in a temporary file keeps the real target unchanged until the comparison
            // decides to copy.
            string file_path  = System.IO.Path.GetTempFileName();

            System.IO.FileStream writer;
            writer = new System.IO.FileStream(file_path, System.IO.FileMode.Create);
            TBL.X_AIParameter.Data.WriteFile(writer);
            writer.Close();
            // The target is the directory path plus "X_AIParameter.bytes"; for example, path
            // "D:\data" gives "D:\data\X_AIParameter.bytes".
            CheckReplaceFile(file_path, System.IO.Path.GetDirectoryName(path + "\\") + "\\" + this.GetFileName() + ".bytes");
            // Runs after the copy or the match, so the temporary file does not outlive the call
            // when nothing throws.
            File.Delete(file_path);
        }
        public string GetFileName()
        {
            return "X_AIParameter"; 
        }

        /// <summary>
        /// Reads stream to its end, appends decoded records through Data.Add, and closes stream
        /// before returning.
        /// </summary>
        public void ReadFile(System.IO.Stream stream, string language)
        {
            if (language.Length > 0)
            {
            }

            // A fixed 1024-byte chunk; packet_buffer receives exactly read_size bytes of it on
            // each pass.
            byte[] buffer = new byte[1024];

            ReaL.Packet packet = new ReaL.Packet();
            ReaL.PacketBuffer packet_buffer = new ReaL.PacketBuffer();
            packet_buffer.Init();
            // Nonzero only so the loop is entered; stream.Read returning 0 ends it.
            int read_size = 1;

            while (read_size > 0)
            {
                try
                {
                    read_size = stream.Read(buffer, 0, buffer.GetLength(0));

                    packet_buffer.addBuffer(buffer, read_size);

                    // Takes out every packet readPacket reports before the next Read.
                    while (true == packet_buffer.readPacket(ref packet))
                    {
                        ReaL.Protocol proto = ReaL.ProtocolBroker.createProtocol(packet);

                        // A null protocol stops decoding for this chunk only; the outer loop still
                        // reads on.
                        if (null == proto)
                            break;
                        switch (proto.repository_id())
                        {
                            // Only packets tagged with this table's repository_id are cast and
                            // stored; others are dropped silently.
                            case "TBL.X_AIParameter.Data":
                            {
                                TBL.X_AIParameter.Data.Add((TBL.X_AIParameter.Data.Values)proto);
                            }
                            break;
                        }
                    }
                }
                catch (Exception e)
                {
                    // The exception is printed rather than rethrown, and setting read_size to 0
                    // ends the loop, so a partial table can remain in Data.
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
        /// Static list in insertion order; duplicates of an id are kept here.
        /// </summary>
        public static List<Data.Values> list = new List<Values>();
        /// <summary>
        /// The map indexer in Add overwrites, so for a repeated id this holds the record added
        /// last.
        /// </summary>
        public static Dictionary<int, Data.Values> map = new Dictionary<int,Data.Values>();

        public static void Add(Data.Values item)
        {
            list.Add(item);
            map[item.id] = item;
        }

        /// <summary>
        /// Fills Data from the sheet "Data" and throws one wrapped exception for the first cell
        /// that fails to parse, with the 1-based row and a column letter from col + 65.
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

                // Only list is emptied here; map entries are replaced id by id as rows are added.
                list.Clear();
                
                // Row indices 0 to 2 are never read as records; data begins at index 3.
                for (row = 3; row < sheet.GetLength(0); ++row)
                {
                    Data.Values item = new Data.Values();
                    col = 0;

                    // The table ends at the first row whose first cell is empty or reads "EOF" in
                    // any letter case.
                    if (sheet[row, 0].ToUpper() == "EOF" || sheet[row, 0].Length == 0)
                        break;

                    // Column 1 holds a memo and is not read.
                    item.id = Convert.ToInt32(sheet[row, 0]); col++;
                    // sheet[row, 1]; Memo
                    item.alertRange = Convert.ToSingle(sheet[row, 2]); col++;
                    item.outOfRange = Convert.ToSingle(sheet[row, 3]); col++;
                    item.minShootingRange = Convert.ToSingle(sheet[row, 4]); col++;
                    item.shootingRange = Convert.ToSingle(sheet[row, 5]); col++;
                    item.collisionRange = Convert.ToSingle(sheet[row, 6]); col++;
                    item.supportRange = Convert.ToSingle(sheet[row, 7]); col++;

                    // A repeated id only writes a console warning; the row is still added through
                    // Add.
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
                // Row is reported as row + 1, so row index 4 appears as "row:5".
                throw new Exception(" convert failure : excel(X_AIParameter).sheet(Data)"
                    + " row:" + (row + 1).ToString() + " col:" + Convert.ToChar(col + 65)
                    + "\n" + e.ToString());
            }
            finally
            {
                // The importer is disposed whether the load succeeds or throws.
                excel.Dispose();
            }
        }

        // write data table
        public static void WriteFile(System.IO.Stream stream)
        {
            // One packet object is cleared and refilled for each record, and each record is
            // written as a separate packet of getPacketSize bytes.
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
        /// Record type; all six ranges are floats and default to 0.
        /// </summary>
        [System.Serializable] public class Values : ReaL.Protocol {
            public int id;
            // Memo
            public float alertRange;
            public float outOfRange;
            public float minShootingRange;
            public float shootingRange;
            public float collisionRange;
            public float supportRange;
             public override ReaL.Protocol Create()
            {
                return new Data.Values();
            }
            public override string repository_id()
            {
                return "TBL.X_AIParameter.Data";
            }
            public override void Init()
            {
                Init(this);
            }
            /// <summary>
            /// Sets the id and all six ranges back to 0.
            /// </summary>
            public static void Init(Data.Values self)
            {
                self.id = 0;
                self.alertRange = 0;
                self.outOfRange = 0;
                self.minShootingRange = 0;
                self.shootingRange = 0;
                self.collisionRange = 0;
                self.supportRange = 0;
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
                // Only value-type fields, so the copy shares no state with arg.
                this.id               = arg.id;
                // Memo
                this.alertRange       = arg.alertRange;
                this.outOfRange       = arg.outOfRange;
                this.minShootingRange = arg.minShootingRange;
                this.shootingRange    = arg.shootingRange;
                this.collisionRange   = arg.collisionRange;
                this.supportRange     = arg.supportRange;
            }
            // compare
            public bool Compare(Data.Values arg)
            {
                bool equals = true;
                // Float fields use exact ==, so values that differ in the last bit compare
                // unequal, and a NaN never equals itself.
                equals = equals && (this.id               == arg.id);
                equals = equals && (this.alertRange       == arg.alertRange);
                equals = equals && (this.outOfRange       == arg.outOfRange);
                equals = equals && (this.minShootingRange == arg.minShootingRange);
                equals = equals && (this.shootingRange    == arg.shootingRange);
                equals = equals && (this.collisionRange   == arg.collisionRange);
                equals = equals && (this.supportRange     == arg.supportRange);
                return equals;
            }
            // read/write
            public override void WritePacket(ReaL.Packet packet)
            {
                // super
                ReaL.Protocol.Write(packet, (ReaL.Protocol)this);
                // After the base Protocol data, the write order is id, alertRange, outOfRange,
                // minShootingRange, shootingRange, collisionRange, supportRange; Read follows the
                // same order.
                Write(packet, this);
            }
            public override void ReadPacket(ReaL.Packet packet)
            {
                Values self = this;
                // this cannot be passed by ref in a class, so a local with the same reference is
                // passed, and the fields land on this object.
                Read(packet, ref self);
            }
            public static void Write(ReaL.Packet packet, Data.Values arg)
            {
                // self
                ReaL.Protocol.Write(packet, arg.id);
                ReaL.Protocol.Write(packet, arg.alertRange);
                ReaL.Protocol.Write(packet, arg.outOfRange);
                ReaL.Protocol.Write(packet, arg.minShootingRange);
                ReaL.Protocol.Write(packet, arg.shootingRange);
                ReaL.Protocol.Write(packet, arg.collisionRange);
                ReaL.Protocol.Write(packet, arg.supportRange);
            }
            public static void Read(ReaL.Packet packet, ref Data.Values arg)
            {
                // self
                ReaL.Protocol.Read(packet, ref arg.id);
                ReaL.Protocol.Read(packet, ref arg.alertRange);
                ReaL.Protocol.Read(packet, ref arg.outOfRange);
                ReaL.Protocol.Read(packet, ref arg.minShootingRange);
                ReaL.Protocol.Read(packet, ref arg.shootingRange);
                ReaL.Protocol.Read(packet, ref arg.collisionRange);
                ReaL.Protocol.Read(packet, ref arg.supportRange);
            }

#region class Factory
            public class Factory : ReaL.ProtocolFactory {
                public static Factory selfInstance = null;
                public static void Init()
                {
                    // A second call returns here and keeps the first registration.
                    if (Data.Values.Factory.selfInstance != null)
                        return;
                    // Registers with ReaL.ProtocolBroker under "X_AIParameter" and stores the
                    // returned factory cast to this type for Instance.
                    Data.Values.Factory.selfInstance = (Factory)ReaL.ProtocolBroker.registProtocolFactory("X_AIParameter", 0, new Data.Values.Factory());
                }
                public static Factory Instance()
                {
                    return Factory.selfInstance;
                }
                public override string repository_id()
                {
                    return "TBL.X_AIParameter.Data";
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
