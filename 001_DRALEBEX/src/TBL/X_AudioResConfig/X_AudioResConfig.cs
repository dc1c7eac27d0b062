/*
 * Turns the rows of a spreadsheet's "Data" sheet into records of fourteen text, integer and float
 * fields keyed by ID. It moves them between that sheet, the static list and map in Data, and a
 * packed file named X_AudioResConfig.bytes. Loader drives the work: Init registers the record
 * factory and empties the collections. ExcelLoad or ReadFile fills them through Data.Add, and
 * WriteFile serialises the list. Values.Write and Values.Read fix the field order of each packet,
 * so the two must change together.
 */
namespace TBL.X_AudioResConfig
{
    public class Loader : ReaL.ILoader
    {
        public Loader()
        {
        }
        /// <summary>
        /// Registration comes first so the broker can build records of this type once ReadFile
        /// starts. Clearing both collections means a reload replaces the table rather than
        /// extending it.
        /// </summary>
        public void Init()
        {
            TBL.X_AudioResConfig.Data.Values.Factory.Init();
            TBL.X_AudioResConfig.Data.list.Clear();
            TBL.X_AudioResConfig.Data.map.Clear();
        }
        public void ExcelLoad(System.String path)
        {
            TBL.X_AudioResConfig.Data.ExcelLoad(path);
        }
        /// <summary>
        /// Compares the freshly written temp file with the existing target byte by byte. It copies
        /// over the target only if the target does not exist yet, or if the lengths or any byte
        /// differ. Example: a 40-byte target against a 44-byte temp file skips the byte loop and is
        /// overwritten at once.
        /// </summary>
        public void CheckReplaceFile(System.String tempFileName, System.String fileName)
        {
            if (System.IO.File.Exists(fileName))
            {
                System.Boolean checkResult = true;
                System.IO.BinaryReader fileBinary = new System.IO.BinaryReader(System.IO.File.OpenRead(fileName));
                System.IO.BinaryReader tempFileBinary = new System.IO.BinaryReader(System.IO.File.OpenRead(tempFileName));
                if (fileBinary.BaseStream.Length != tempFileBinary.BaseStream.Length)
                {
                    checkResult = false;
                }
                // Runs only when the lengths matched, and stops at the first byte that differs.
                while (checkResult && fileBinary.BaseStream.Length > fileBinary.BaseStream.Position)
                {
                    if (fileBinary.ReadByte() != tempFileBinary.ReadByte())
                    {
                        checkResult = false;
                        break;
                    }
                }
                // The readers are closed before any copy so the target is not still open while
                // File.Copy overwrites it.
                fileBinary.BaseStream.Close();
                tempFileBinary.BaseStream.Close();
                if (checkResult == false)
                {
                    System.IO.File.Copy(tempFileName, fileName, true);
                }
            }
            else
            {
                System.IO.File.Copy(tempFileName, fileName, true);
            }
        }
        /// <summary>
        /// Output goes to a temp file first, and only a changed result reaches the target folder.
        /// The temp file is removed once the comparison has run.
        /// </summary>
        public void WriteFile(System.String path)
        {
            System.String tempFilePath = System.IO.Path.GetTempFileName();
            System.IO.FileStream fs = new System.IO.FileStream(tempFilePath, System.IO.FileMode.Create);
            TBL.X_AudioResConfig.Data.WriteFile(fs);
            fs.Close();

            // Adding a backslash before GetDirectoryName lets both "D:\tbl" and "D:\tbl\" yield
            // "D:\tbl\X_AudioResConfig.bytes".
            this.CheckReplaceFile(tempFilePath, System.IO.Path.GetDirectoryName(path + "\\") + "\\X_AudioResConfig.bytes");
            System.IO.File.Delete(tempFilePath);
        }
        public System.String GetFileName()
        {
            return "X_AudioResConfig";
        }
        /// <summary>
        /// Pulls up to 1024 bytes per Read into a PacketBuffer. After each chunk it takes out
        /// packets until readPacket returns false, and turns each one into a record through the
        /// broker. An exception is written to the console and stops further reading; records
        /// already added stay in Data.
        /// </summary>
        public void ReadFile(System.IO.Stream stream, System.String language)
        {
            if (language.Length > 0)
            {
            }
            byte[] buffer = new byte[1024];
            ReaL.Packet packet = new ReaL.Packet();
            ReaL.PacketBuffer packet_buffer = new ReaL.PacketBuffer();
            packet_buffer.Init();
            // Set to 1 only to enter the loop; the 0 that Read returns at end of stream stops it.
            int iRealSize = 1;
            while (iRealSize > 0)
            {
                try
                {
                    iRealSize = stream.Read(buffer, 0, buffer.GetLength(0));
                    packet_buffer.addBuffer(buffer, iRealSize);
                    while (packet_buffer.readPacket(ref packet) == true)
                    {
                        ReaL.Protocol protocol_base = ReaL.ProtocolBroker.createProtocol(packet);
                        // When the broker returns null, draining stops for the current chunk, but
                        // reading continues with the next chunk.
                        if (protocol_base == null)
                        {
                            break;
                        }
                        switch (protocol_base.repository_id())
                        {
                        // Records are added only when their repository id is this table's; any
                        // other packet is dropped.
                        case "TBL.X_AudioResConfig.Data":
                            TBL.X_AudioResConfig.Data.Add((TBL.X_AudioResConfig.Data.Values)protocol_base);
                            break;
                        }
                    }
                }
                catch (System.Exception e)
                {
                    System.Console.WriteLine(e.ToString());
                    iRealSize = 0;
                }
            }
            stream.Close();
        }
    }

    /// <summary>
    /// The table itself. list and map are static, so all callers in the process see the same
    /// records.
    /// </summary>
    public class Data
    {
        [System.Serializable]
        public class Values : ReaL.Protocol
        {
            public System.Int32 ID;
            public System.String name = System.String.Empty;
            public System.Int32 audio_type;
            public System.Single MinDistance;
            public System.Single MaxDistance;
            public System.String audio = System.String.Empty;
            public System.Int32 loop;
            public System.Single loop_time;
            public System.Single delay_time;
            public System.Int32 player_volume;
            public System.Int32 team_volume;
            public System.Int32 enemy_volume;
            public System.Single fadeInTime;
            public System.Single fadeOutTime;
            public Values()
            {
            }
            public override ReaL.Protocol Create()
            {
                return new TBL.X_AudioResConfig.Data.Values();
            }
            public override System.String repository_id()
            {
                return "TBL.X_AudioResConfig.Data";
            }
            public override void Init()
            {
                Init(this);
            }
            /// <summary>
            /// Resets all fourteen fields: numbers to 0 and the two strings to the empty string,
            /// not null.
            /// </summary>
            public static void Init(TBL.X_AudioResConfig.Data.Values self)
            {
                self.ID = 0;
                self.name = System.String.Empty;
                self.audio_type = 0;
                self.MinDistance = 0f;
                self.MaxDistance = 0f;
                self.audio = System.String.Empty;
                self.loop = 0;
                self.loop_time = 0f;
                self.delay_time = 0f;
                self.player_volume = 0;
                self.team_volume = 0;
                self.enemy_volume = 0;
                self.fadeInTime = 0f;
                self.fadeOutTime = 0f;
            }
            public override ReaL.ProtocolFactory factoryObject()
            {
                return TBL.X_AudioResConfig.Data.Values.Factory.Instance();
            }
            /// <summary>
            /// Copies all fourteen fields by assignment. Strings cannot change in place, so sharing
            /// them does not link the two records.
            /// </summary>
            public void CopyFrom(TBL.X_AudioResConfig.Data.Values arg)
            {
                this.ID = arg.ID;
                this.name = arg.name;
                this.audio_type = arg.audio_type;
                this.MinDistance = arg.MinDistance;
                this.MaxDistance = arg.MaxDistance;
                this.audio = arg.audio;
                this.loop = arg.loop;
                this.loop_time = arg.loop_time;
                this.delay_time = arg.delay_time;
                this.player_volume = arg.player_volume;
                this.team_volume = arg.team_volume;
                this.enemy_volume = arg.enemy_volume;
                this.fadeInTime = arg.fadeInTime;
                this.fadeOutTime = arg.fadeOutTime;
            }
            /// <summary>
            /// Every field is compared with &amp; so all are checked. Floats must match exactly,
            /// with no tolerance, and strings compare by value.
            /// </summary>
            public System.Boolean Compare(TBL.X_AudioResConfig.Data.Values arg)
            {
                System.Boolean bResult = true;
                bResult &= this.ID == arg.ID;
                bResult &= this.name == arg.name;
                bResult &= this.audio_type == arg.audio_type;
                bResult &= this.MinDistance == arg.MinDistance;
                bResult &= this.MaxDistance == arg.MaxDistance;
                bResult &= this.audio == arg.audio;
                bResult &= this.loop == arg.loop;
                bResult &= this.loop_time == arg.loop_time;
                bResult &= this.delay_time == arg.delay_time;
                bResult &= this.player_volume == arg.player_volume;
                bResult &= this.team_volume == arg.team_volume;
                bResult &= this.enemy_volume == arg.enemy_volume;
                bResult &= this.fadeInTime == arg.fadeInTime;
                bResult &= this.fadeOutTime == arg.fadeOutTime;
                return bResult;
            }
            /// <summary>
            /// Writes the base Protocol part before the table fields, then Write appends all
            /// fourteen fields.
            /// </summary>
            public override void WritePacket(ReaL.Packet packet)
            {
                ReaL.Protocol.Write(packet, (ReaL.Protocol)this);
                Write(packet, this);
            }
            public override void ReadPacket(ReaL.Packet packet)
            {
                TBL.X_AudioResConfig.Data.Values self = this;
                Read(packet, ref self);
            }
            /// <summary>
            /// This order is the packet layout: ID, name, audio_type, MinDistance, MaxDistance,
            /// audio, loop, loop_time, delay_time, the three volumes, fadeInTime and fadeOutTime.
            /// No count or marker separates the fields, so Read must list the same fields in the
            /// same order.
            /// </summary>
            public static void Write(ReaL.Packet packet, TBL.X_AudioResConfig.Data.Values arg)
            {
                ReaL.Protocol.Write(packet, arg.ID);
                ReaL.Protocol.Write(packet, arg.name);
                ReaL.Protocol.Write(packet, arg.audio_type);
                ReaL.Protocol.Write(packet, arg.MinDistance);
                ReaL.Protocol.Write(packet, arg.MaxDistance);
                ReaL.Protocol.Write(packet, arg.audio);
                ReaL.Protocol.Write(packet, arg.loop);
                ReaL.Protocol.Write(packet, arg.loop_time);
                ReaL.Protocol.Write(packet, arg.delay_time);
                ReaL.Protocol.Write(packet, arg.player_volume);
                ReaL.Protocol.Write(packet, arg.team_volume);
                ReaL.Protocol.Write(packet, arg.enemy_volume);
                ReaL.Protocol.Write(packet, arg.fadeInTime);
                ReaL.Protocol.Write(packet, arg.fadeOutTime);
            }
            /// <summary>
            /// Reads into arg in place, mirroring Write's order exactly. A field added to one
            /// method but not the other shifts every later value.
            /// </summary>
            public static void Read(ReaL.Packet packet, ref TBL.X_AudioResConfig.Data.Values arg)
            {
                ReaL.Protocol.Read(packet, ref arg.ID);
                ReaL.Protocol.Read(packet, ref arg.name);
                ReaL.Protocol.Read(packet, ref arg.audio_type);
                ReaL.Protocol.Read(packet, ref arg.MinDistance);
                ReaL.Protocol.Read(packet, ref arg.MaxDistance);
                ReaL.Protocol.Read(packet, ref arg.audio);
                ReaL.Protocol.Read(packet, ref arg.loop);
                ReaL.Protocol.Read(packet, ref arg.loop_time);
                ReaL.Protocol.Read(packet, ref arg.delay_time);
                ReaL.Protocol.Read(packet, ref arg.player_volume);
                ReaL.Protocol.Read(packet, ref arg.team_volume);
                ReaL.Protocol.Read(packet, ref arg.enemy_volume);
                ReaL.Protocol.Read(packet, ref arg.fadeInTime);
                ReaL.Protocol.Read(packet, ref arg.fadeOutTime);
            }
            public class Factory : ReaL.ProtocolFactory
            {
                public Factory()
                {
                }
                /// <summary>
                /// Registers under "X_AudioResConfig" on the first call only; later calls do
                /// nothing. Instance, and so factoryObject, return null until this has run.
                /// </summary>
                public static void Init()
                {
                    if (selfInstance == null)
                    {
                        selfInstance = (TBL.X_AudioResConfig.Data.Values.Factory)ReaL.ProtocolBroker.registProtocolFactory("X_AudioResConfig", 0, new TBL.X_AudioResConfig.Data.Values.Factory());
                    }
                }
                public static TBL.X_AudioResConfig.Data.Values.Factory Instance()
                {
                    return selfInstance;
                }
                public override System.String repository_id()
                {
                    return "TBL.X_AudioResConfig.Data";
                }
                public override ReaL.Protocol Create()
                {
                    return new TBL.X_AudioResConfig.Data.Values();
                }
                public static TBL.X_AudioResConfig.Data.Values.Factory selfInstance = null;
            }
        }
        public Data()
        {
        }
        /// <summary>
        /// Adds to list and overwrites map[ID]. If two records share an ID, list holds both and map
        /// returns the later one.
        /// </summary>
        public static void Add(TBL.X_AudioResConfig.Data.Values item)
        {
            list.Add(item);
            map[item.ID] = item;
        }
        /// <summary>
        /// Reads the "Data" sheet from index 3 downward, one record per row, until a stop marker or
        /// the end of the sheet. Any failure is rethrown with the 1-based row and the column
        /// letter. The importer is disposed whether or not loading succeeds.
        /// </summary>
        public static void ExcelLoad(System.String path)
        {
            int iRow = 0, iCol = 0;

            ExcelImporter excel = new ExcelImporter();
            try
            {
                System.String[,] ss;

                excel.Open(path);
                ss = excel.GetSheet("Data");
                // Only list is cleared at this point. map keeps entries from earlier loads unless
                // Loader.Init ran before.
                list.Clear();
                // Index 3 is the first data row; the first three rows are never read as records.
                for (iRow = 3; iRow < ss.GetLength(0); iRow++)
                {

                TBL.X_AudioResConfig.Data.Values tempData = new TBL.X_AudioResConfig.Data.Values();

                // "EOF" in any letter case, or an empty first cell, ends the load, so rows after
                // it are ignored.
                if (ss[iRow, 0].ToUpper() == "EOF" || ss[iRow, 0].Length == 0)
                {
                    break;
                }
                iCol = 0;
                tempData.ID = System.Convert.ToInt32(ss[iRow, 0]);
                iCol++;
                tempData.name = System.Convert.ToString(ss[iRow, 1]);
                iCol++;
                tempData.audio_type = System.Convert.ToInt32(ss[iRow, 2]);
                iCol++;
                // Convert.ToSingle parses with the current culture, so the decimal separator in
                // the sheet must match it. The same holds for every float column below.
                tempData.MinDistance = System.Convert.ToSingle(ss[iRow, 3]);
                iCol++;
                tempData.MaxDistance = System.Convert.ToSingle(ss[iRow, 4]);
                iCol++;
                tempData.audio = System.Convert.ToString(ss[iRow, 5]);
                iCol++;
                tempData.loop = System.Convert.ToInt32(ss[iRow, 6]);
                iCol++;
                tempData.loop_time = System.Convert.ToSingle(ss[iRow, 7]);
                iCol++;
                tempData.delay_time = System.Convert.ToSingle(ss[iRow, 8]);
                iCol++;
                tempData.player_volume = System.Convert.ToInt32(ss[iRow, 9]);
                iCol++;
                tempData.team_volume = System.Convert.ToInt32(ss[iRow, 10]);
                iCol++;
                tempData.enemy_volume = System.Convert.ToInt32(ss[iRow, 11]);
                iCol++;
                tempData.fadeInTime = System.Convert.ToSingle(ss[iRow, 12]);
                iCol++;
                tempData.fadeOutTime = System.Convert.ToSingle(ss[iRow, 13]);
                iCol++;

                    // A repeated ID is only reported on the console; the row is still added.
                    foreach (var val in list)
                     {
                         if (val.ID == tempData.ID)
                         {
                             System.Console.WriteLine("Data.ID:" + val.ID + ") Duplicated!!");
                         }
                     }

                     Add(tempData);
                }
            }
            catch (System.Exception err)
            {
                // Example: if fadeOutTime fails to parse on iRow 10, iCol is still 13, so the
                // message reads "row:11 col:N".
                throw new System.Exception(" convert failure : excel(X_AudioResConfig).sheet(Data) row:" + (iRow + 1).ToString() + " col:" + System.Convert.ToChar(iCol + (int)'A') + "\n" + err.ToString());
            }
            finally
            {
                excel.Dispose();
            }
        }
        /// <summary>
        /// Each record becomes one packet. The Packet object is cleared and reused between records,
        /// and records are written in list order.
        /// </summary>
        public static void WriteFile(System.IO.Stream stream)
        {
            ReaL.Packet packet = new ReaL.Packet();
            foreach (TBL.X_AudioResConfig.Data.Values val in list)
            {
                packet.clear();
                val.WritePacket(packet);
                packet.setValidPacket(false);
                stream.Write(packet.getPacketBuffer(), 0, packet.getPacketSize());
            }
        }
        public static System.Collections.Generic.List<TBL.X_AudioResConfig.Data.Values> list = new System.Collections.Generic.List<TBL.X_AudioResConfig.Data.Values>();
        /// <summary>
        /// Keyed by ID; holds the last record added for each ID.
        /// </summary>
        public static System.Collections.Generic.Dictionary<System.Int32, TBL.X_AudioResConfig.Data.Values> map = new System.Collections.Generic.Dictionary<System.Int32, TBL.X_AudioResConfig.Data.Values>();
    }
}
