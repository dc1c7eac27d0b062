/*
 * Turns the rows of a spreadsheet's "Data" sheet into X_Audio records and moves them between that
 * sheet, two static collections in Data, and a packed file named X_AudioResConfig-style
 * "X_Audio.bytes". Loader drives the work. Init registers the record factory and empties the
 * collections. ExcelLoad or ReadFile then fills them, and WriteFile serialises the list. Both
 * loading paths add records through Data.Add, so list keeps load order while map keeps one record
 * per id. Values.Write and Values.Read define the byte layout of each record and must keep the
 * same field order.
 */
namespace TBL.X_Audio
{
    public class Loader : ReaL.ILoader
    {
        public Loader()
        {
        }
        /// <summary>
        /// Factory.Init runs first so the broker knows this table's factory before ReadFile asks it
        /// to create records. Emptying both collections makes a reload replace the table instead of
        /// appending to it.
        /// </summary>
        public void Init()
        {
            TBL.X_Audio.Data.Values.Factory.Init();
            TBL.X_Audio.Data.list.Clear();
            TBL.X_Audio.Data.map.Clear();
        }
        public void ExcelLoad(System.String path)
        {
            TBL.X_Audio.Data.ExcelLoad(path);
        }
        /// <summary>
        /// Copies tempFileName over fileName only when fileName is missing or the two differ in
        /// length or in any byte, so identical output leaves the existing file untouched. Example:
        /// two 10-byte files that differ at byte 7 stop the loop there and trigger the copy. A
        /// length mismatch skips the loop and copies at once.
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
                // The loop only runs when the lengths matched, so reading the temp file in step
                // with the target never passes its end.
                while (checkResult && fileBinary.BaseStream.Length > fileBinary.BaseStream.Position)
                {
                    if (fileBinary.ReadByte() != tempFileBinary.ReadByte())
                    {
                        checkResult = false;
                        break;
                    }
                }
                // Both readers are closed first, so fileName is no longer held open when File.Copy
                // overwrites it.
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
        /// Serialises into a fresh temp file and lets CheckReplaceFile decide whether the target
        /// changes. The temp file is deleted once the comparison and any copy have run.
        /// </summary>
        public void WriteFile(System.String path)
        {
            System.String tempFilePath = System.IO.Path.GetTempFileName();
            System.IO.FileStream fs = new System.IO.FileStream(tempFilePath, System.IO.FileMode.Create);
            TBL.X_Audio.Data.WriteFile(fs);
            fs.Close();

            // Appending a backslash before GetDirectoryName treats path as a folder either way:
            // both "C:\out" and "C:\out\" resolve to "C:\out\X_Audio.bytes".
            this.CheckReplaceFile(tempFilePath, System.IO.Path.GetDirectoryName(path + "\\") + "\\X_Audio.bytes");
            System.IO.File.Delete(tempFilePath);
        }
        public System.String GetFileName()
        {
            return "X_Audio";
        }
        /// <summary>
        /// Reads the stream in chunks of up to 1024 bytes into a PacketBuffer. After each chunk it
        /// drains every packet readPacket yields and turns each one into a record through the
        /// broker. Any exception is printed to the console and ends reading, and records added
        /// before it stay in Data. The stream is closed at the end.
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
            // Starting at 1 only makes the loop body run once; the 0 that Read returns at end of
            // stream ends the loop.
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
                        // A packet the broker cannot turn into a record stops draining for this
                        // chunk, but the outer loop still reads the next chunk.
                        if (protocol_base == null)
                        {
                            break;
                        }
                        // Only packets whose repository id is this table's are added; any other
                        // packet is skipped silently.
                        switch (protocol_base.repository_id())
                        {
                        case "TBL.X_Audio.Data":
                            TBL.X_Audio.Data.Add((TBL.X_Audio.Data.Values)protocol_base);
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
    /// Holds the table in memory. list and map are static, so every Loader and caller in the
    /// process shares one copy.
    /// </summary>
    public class Data
    {
        [System.Serializable]
        public class Values : ReaL.Protocol
        {
            public System.Int32 id;
            public System.String Description = System.String.Empty;
            public System.Int32 Audio_Count;
            public System.Int32 Audio_mode;
            /// <summary>
            /// Starts as five null entries. Write sends the array's actual length, so the packet
            /// records how many entries follow.
            /// </summary>
            public System.String[] Path = new System.String[5];
            public Values()
            {
            }
            public override ReaL.Protocol Create()
            {
                return new TBL.X_Audio.Data.Values();
            }
            public override System.String repository_id()
            {
                return "TBL.X_Audio.Data";
            }
            public override void Init()
            {
                Init(this);
            }
            public static void Init(TBL.X_Audio.Data.Values self)
            {
                self.id = 0;
                self.Description = System.String.Empty;
                self.Audio_Count = 0;
                self.Audio_mode = 0;
                self.Path = new System.String[5];
            }
            public override ReaL.ProtocolFactory factoryObject()
            {
                return TBL.X_Audio.Data.Values.Factory.Instance();
            }
            /// <summary>
            /// Copies Path element by element into this record's own array instead of sharing arg's
            /// array, so later edits to one record's paths do not show in the other. Both arrays
            /// need at least five entries.
            /// </summary>
            public void CopyFrom(TBL.X_Audio.Data.Values arg)
            {
                this.id = arg.id;
                this.Description = arg.Description;
                this.Audio_Count = arg.Audio_Count;
                this.Audio_mode = arg.Audio_mode;
                this.Path[0] = arg.Path[0];
                this.Path[1] = arg.Path[1];
                this.Path[2] = arg.Path[2];
                this.Path[3] = arg.Path[3];
                this.Path[4] = arg.Path[4];
            }
            /// <summary>
            /// Uses &amp; rather than &amp;&amp; so every field is checked. Strings compare by
            /// value.
            /// </summary>
            public System.Boolean Compare(TBL.X_Audio.Data.Values arg)
            {
                System.Boolean bResult = true;
                bResult &= this.id == arg.id;
                bResult &= this.Description == arg.Description;
                bResult &= this.Audio_Count == arg.Audio_Count;
                bResult &= this.Audio_mode == arg.Audio_mode;
                bResult &= this.Path[0] == arg.Path[0];
                bResult &= this.Path[1] == arg.Path[1];
                bResult &= this.Path[2] == arg.Path[2];
                bResult &= this.Path[3] == arg.Path[3];
                bResult &= this.Path[4] == arg.Path[4];
                return bResult;
            }
            /// <summary>
            /// Writes the base Protocol part first, then the table fields through Write.
            /// </summary>
            public override void WritePacket(ReaL.Packet packet)
            {
                ReaL.Protocol.Write(packet, (ReaL.Protocol)this);
                Write(packet, this);
            }
            public override void ReadPacket(ReaL.Packet packet)
            {
                TBL.X_Audio.Data.Values self = this;
                Read(packet, ref self);
            }
            public static void Write(ReaL.Packet packet, TBL.X_Audio.Data.Values arg)
            {
                int pathCount;
                ReaL.Protocol.Write(packet, arg.id);
                ReaL.Protocol.Write(packet, arg.Description);
                ReaL.Protocol.Write(packet, arg.Audio_Count);
                ReaL.Protocol.Write(packet, arg.Audio_mode);
                pathCount = arg.Path.Length;
                ReaL.Protocol.Write(packet, pathCount);
                foreach (var val in arg.Path)
                {
                    ReaL.Protocol.Write(packet, val);
                }
            }
            /// <summary>
            /// Fills arg in place in the order Write used: id, Description, Audio_Count,
            /// Audio_mode, then a count and that many Path entries. With the default array the
            /// count is 5, which fills Path[0] to Path[4].
            /// </summary>
            public static void Read(ReaL.Packet packet, ref TBL.X_Audio.Data.Values arg)
            {
                int pathCount;
                ReaL.Protocol.Read(packet, ref arg.id);
                ReaL.Protocol.Read(packet, ref arg.Description);
                ReaL.Protocol.Read(packet, ref arg.Audio_Count);
                ReaL.Protocol.Read(packet, ref arg.Audio_mode);
                pathCount = 0;
                ReaL.Protocol.Read(packet, ref pathCount);
                for (int i = 0; i < pathCount; i++)
                {
                    ReaL.Protocol.Read(packet, ref arg.Path[i]);
                }
            
            }
            /// <summary>
            /// Singleton held in selfInstance. Init registers it under "X_Audio" only on the first
            /// call, and Instance returns null until then.
            /// </summary>
            public class Factory : ReaL.ProtocolFactory
            {
                public Factory()
                {
                }
                public static void Init()
                {
                    if (selfInstance == null)
                    {
                        // Keeps the object returned by the broker's registration, cast to this
                        // type, rather than the new instance itself.
                        selfInstance = (TBL.X_Audio.Data.Values.Factory)ReaL.ProtocolBroker.registProtocolFactory("X_Audio", 0, new TBL.X_Audio.Data.Values.Factory());
                    }
                }
                public static TBL.X_Audio.Data.Values.Factory Instance()
                {
                    return selfInstance;
                }
                public override System.String repository_id()
                {
                    return "TBL.X_Audio.Data";
                }
                public override ReaL.Protocol Create()
                {
                    return new TBL.X_Audio.Data.Values();
                }
                public static TBL.X_Audio.Data.Values.Factory selfInstance = null;
            }
        }
        public Data()
        {
        }
        /// <summary>
        /// Appends to list and sets map[id]. If an id repeats, list holds both records and map
        /// holds only the later one.
        /// </summary>
        public static void Add(TBL.X_Audio.Data.Values item)
        {
            list.Add(item);
            map[item.id] = item;
        }
        /// <summary>
        /// Builds one record per row of the "Data" sheet. Any conversion failure is rethrown with
        /// the 1-based row and the column letter. The importer is disposed whether loading succeeds
        /// or fails.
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
                // Only list is cleared here. map entries from an earlier load remain unless
                // Loader.Init ran first.
                list.Clear();
                // Index 3 is the first row read, so the first three rows never become records. The
                // error message reports index 3 as row 4.
                for (iRow = 3; iRow < ss.GetLength(0); iRow++)
                {

                TBL.X_Audio.Data.Values tempData = new TBL.X_Audio.Data.Values();

                // A first cell of "EOF" in any letter case, or an empty first cell, ends the load,
                // and all later rows are ignored.
                if (ss[iRow, 0].ToUpper() == "EOF" || ss[iRow, 0].Length == 0)
                {
                    break;
                }
                // iCol names the column being converted so the catch can report it. Each increment
                // follows a successful assignment.
                iCol = 0;
                tempData.id = System.Convert.ToInt32(ss[iRow, 0]);
                iCol++;
                tempData.Description = System.Convert.ToString(ss[iRow, 1]);
                iCol++;
                tempData.Audio_Count = System.Convert.ToInt32(ss[iRow, 2]);
                iCol++;
                tempData.Audio_mode = System.Convert.ToInt32(ss[iRow, 3]);
                iCol++;
                tempData.Path[0] = System.Convert.ToString(ss[iRow, 4]);
                iCol++;
                tempData.Path[1] = System.Convert.ToString(ss[iRow, 5]);
                iCol++;
                tempData.Path[2] = System.Convert.ToString(ss[iRow, 6]);
                iCol++;
                tempData.Path[3] = System.Convert.ToString(ss[iRow, 7]);
                iCol++;
                tempData.Path[4] = System.Convert.ToString(ss[iRow, 8]);
                iCol++;

                    // A repeated id only prints a warning; the record is still added below.
                    foreach (var val in list)
                     {
                         if (val.id == tempData.id)
                         {
                             System.Console.WriteLine("Data.id:" + val.id + ") Duplicated!!");
                         }
                     }

                     Add(tempData);
                }
            }
            catch (System.Exception err)
            {
                // Example: if Audio_mode fails to parse on iRow 5, iCol is still 3, so the message
                // reads "row:6 col:D".
                throw new System.Exception(" convert failure : excel(X_Audio).sheet(Data) row:" + (iRow + 1).ToString() + " col:" + System.Convert.ToChar(iCol + (int)'A') + "\n" + err.ToString());
            }
            finally
            {
                excel.Dispose();
            }
        }
        /// <summary>
        /// Writes each record as its own packet in list order, clearing the reused Packet between
        /// records, so file order matches load order.
        /// </summary>
        public static void WriteFile(System.IO.Stream stream)
        {
            ReaL.Packet packet = new ReaL.Packet();
            foreach (TBL.X_Audio.Data.Values val in list)
            {
                packet.clear();
                val.WritePacket(packet);
                packet.setValidPacket(false);
                stream.Write(packet.getPacketBuffer(), 0, packet.getPacketSize());
            }
        }
        public static System.Collections.Generic.List<TBL.X_Audio.Data.Values> list = new System.Collections.Generic.List<TBL.X_Audio.Data.Values>();
        /// <summary>
        /// Keyed by id; holds the last record added for each id.
        /// </summary>
        public static System.Collections.Generic.Dictionary<System.Int32, TBL.X_Audio.Data.Values> map = new System.Collections.Generic.Dictionary<System.Int32, TBL.X_Audio.Data.Values>();
    }
}
