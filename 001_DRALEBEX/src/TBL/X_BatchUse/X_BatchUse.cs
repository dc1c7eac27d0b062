/*
 * Turns the rows of the "Data" sheet into records of two integers, features_type and
 * can_batch_use, with features_type as the key. It moves them between that sheet, static
 * collections in Data, and a packed file named X_BatchUse.bytes. Loader calls run in order: Init
 * first, then ExcelLoad or ReadFile, which fill list and map through Data.Add, then WriteFile to
 * store the list. Values.Write and Values.Read share one fixed field order.
 */
namespace TBL.X_BatchUse
{
    public class Loader : ReaL.ILoader
    {
        public Loader()
        {
        }
        /// <summary>
        /// Registers the factory before clearing, so ReadFile can later get records of this type
        /// from the broker. Both collections start empty.
        /// </summary>
        public void Init()
        {
            TBL.X_BatchUse.Data.Values.Factory.Init();
            TBL.X_BatchUse.Data.list.Clear();
            TBL.X_BatchUse.Data.map.Clear();
        }
        public void ExcelLoad(System.String path)
        {
            TBL.X_BatchUse.Data.ExcelLoad(path);
        }
        /// <summary>
        /// Overwrites fileName with the temp file only when fileName is missing or differs in
        /// length or in some byte, so identical output leaves the old file untouched.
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
                // Compares byte pairs only after the lengths matched, so both readers reach their
                // ends together.
                while (checkResult && fileBinary.BaseStream.Length > fileBinary.BaseStream.Position)
                {
                    if (fileBinary.ReadByte() != tempFileBinary.ReadByte())
                    {
                        checkResult = false;
                        break;
                    }
                }
                // Closing both streams before the copy means fileName is no longer open when it is
                // overwritten.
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
        /// Builds the output in a temp file, lets CheckReplaceFile decide whether the target
        /// changes, then deletes the temp file.
        /// </summary>
        public void WriteFile(System.String path)
        {
            System.String tempFilePath = System.IO.Path.GetTempFileName();
            System.IO.FileStream fs = new System.IO.FileStream(tempFilePath, System.IO.FileMode.Create);
            TBL.X_BatchUse.Data.WriteFile(fs);
            fs.Close();

            // Appending a backslash means path is treated as a folder whether or not it already
            // ends with one.
            this.CheckReplaceFile(tempFilePath, System.IO.Path.GetDirectoryName(path + "\\") + "\\X_BatchUse.bytes");
            System.IO.File.Delete(tempFilePath);
        }
        public System.String GetFileName()
        {
            return "X_BatchUse";
        }
        /// <summary>
        /// Reads 1024-byte chunks into a PacketBuffer and extracts packets after each chunk.
        /// Packets with the matching id become records through Data.Add. An exception prints to the
        /// console and ends reading, and the stream is closed afterwards.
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
            // The nonzero start value enters the loop; Read returns 0 at end of stream, which ends
            // it.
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
                        // A null result stops processing for the current chunk only.
                        if (protocol_base == null)
                        {
                            break;
                        }
                        switch (protocol_base.repository_id())
                        {
                        // Packets from other tables fall through the switch and are ignored.
                        case "TBL.X_BatchUse.Data":
                            TBL.X_BatchUse.Data.Add((TBL.X_BatchUse.Data.Values)protocol_base);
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

    public class Data
    {
        [System.Serializable]
        public class Values : ReaL.Protocol
        {
            /// <summary>
            /// features_type also serves as the key of map.
            /// </summary>
            public System.Int32 features_type;
            public System.Int32 can_batch_use;
            public Values()
            {
            }
            public override ReaL.Protocol Create()
            {
                return new TBL.X_BatchUse.Data.Values();
            }
            public override System.String repository_id()
            {
                return "TBL.X_BatchUse.Data";
            }
            public override void Init()
            {
                Init(this);
            }
            /// <summary>
            /// Both fields are reset to 0.
            /// </summary>
            public static void Init(TBL.X_BatchUse.Data.Values self)
            {
                self.features_type = 0;
                self.can_batch_use = 0;
            }
            public override ReaL.ProtocolFactory factoryObject()
            {
                return TBL.X_BatchUse.Data.Values.Factory.Instance();
            }
            public void CopyFrom(TBL.X_BatchUse.Data.Values arg)
            {
                this.features_type = arg.features_type;
                this.can_batch_use = arg.can_batch_use;
            }
            /// <summary>
            /// Both fields are compared; &amp; keeps evaluating even after a mismatch.
            /// </summary>
            public System.Boolean Compare(TBL.X_BatchUse.Data.Values arg)
            {
                System.Boolean bResult = true;
                bResult &= this.features_type == arg.features_type;
                bResult &= this.can_batch_use == arg.can_batch_use;
                return bResult;
            }
            /// <summary>
            /// The base Protocol data goes first, followed by the two fields from Write.
            /// </summary>
            public override void WritePacket(ReaL.Packet packet)
            {
                ReaL.Protocol.Write(packet, (ReaL.Protocol)this);
                Write(packet, this);
            }
            public override void ReadPacket(ReaL.Packet packet)
            {
                TBL.X_BatchUse.Data.Values self = this;
                Read(packet, ref self);
            }
            public static void Write(ReaL.Packet packet, TBL.X_BatchUse.Data.Values arg)
            {
                ReaL.Protocol.Write(packet, arg.features_type);
                ReaL.Protocol.Write(packet, arg.can_batch_use);
            }
            /// <summary>
            /// Must read features_type and then can_batch_use, the order Write used.
            /// </summary>
            public static void Read(ReaL.Packet packet, ref TBL.X_BatchUse.Data.Values arg)
            {
                ReaL.Protocol.Read(packet, ref arg.features_type);
                ReaL.Protocol.Read(packet, ref arg.can_batch_use);
            }
            public class Factory : ReaL.ProtocolFactory
            {
                public Factory()
                {
                }
                /// <summary>
                /// Registration under "X_BatchUse" happens only on the first call; before it,
                /// Instance returns null.
                /// </summary>
                public static void Init()
                {
                    if (selfInstance == null)
                    {
                        selfInstance = (TBL.X_BatchUse.Data.Values.Factory)ReaL.ProtocolBroker.registProtocolFactory("X_BatchUse", 0, new TBL.X_BatchUse.Data.Values.Factory());
                    }
                }
                public static TBL.X_BatchUse.Data.Values.Factory Instance()
                {
                    return selfInstance;
                }
                public override System.String repository_id()
                {
                    return "TBL.X_BatchUse.Data";
                }
                public override ReaL.Protocol Create()
                {
                    return new TBL.X_BatchUse.Data.Values();
                }
                public static TBL.X_BatchUse.Data.Values.Factory selfInstance = null;
            }
        }
        public Data()
        {
        }
        /// <summary>
        /// map[features_type] is overwritten, so a repeated features_type keeps both records in
        /// list but only the later one in map.
        /// </summary>
        public static void Add(TBL.X_BatchUse.Data.Values item)
        {
            list.Add(item);
            map[item.features_type] = item;
        }
        /// <summary>
        /// Reads rows from index 3 until the end of the sheet, an "EOF" marker in any letter case,
        /// or an empty first cell. A failed conversion is rethrown with the 1-based row and the
        /// column letter. For example, can_batch_use failing on iRow 3 gives "row:4 col:B". The
        /// importer is disposed in every case.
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
                // map is not cleared here; Loader.Init clears both.
                list.Clear();
                for (iRow = 3; iRow < ss.GetLength(0); iRow++)
                {

                TBL.X_BatchUse.Data.Values tempData = new TBL.X_BatchUse.Data.Values();

                // Any row after the stop marker is ignored even if it holds data.
                if (ss[iRow, 0].ToUpper() == "EOF" || ss[iRow, 0].Length == 0)
                {
                    break;
                }
                iCol = 0;
                tempData.features_type = System.Convert.ToInt32(ss[iRow, 0]);
                iCol++;
                tempData.can_batch_use = System.Convert.ToInt32(ss[iRow, 1]);
                iCol++;

                    // A duplicate features_type is only logged; the record is still added.
                    foreach (var val in list)
                     {
                         if (val.features_type == tempData.features_type)
                         {
                             System.Console.WriteLine("Data.features_type:" + val.features_type + ") Duplicated!!");
                         }
                     }

                     Add(tempData);
                }
            }
            catch (System.Exception err)
            {
                throw new System.Exception(" convert failure : excel(X_BatchUse).sheet(Data) row:" + (iRow + 1).ToString() + " col:" + System.Convert.ToChar(iCol + (int)'A') + "\n" + err.ToString());
            }
            finally
            {
                excel.Dispose();
            }
        }
        /// <summary>
        /// Writes one packet per record in list order, clearing the reused Packet between records.
        /// </summary>
        public static void WriteFile(System.IO.Stream stream)
        {
            ReaL.Packet packet = new ReaL.Packet();
            foreach (TBL.X_BatchUse.Data.Values val in list)
            {
                packet.clear();
                val.WritePacket(packet);
                packet.setValidPacket(false);
                stream.Write(packet.getPacketBuffer(), 0, packet.getPacketSize());
            }
        }
        public static System.Collections.Generic.List<TBL.X_BatchUse.Data.Values> list = new System.Collections.Generic.List<TBL.X_BatchUse.Data.Values>();
        public static System.Collections.Generic.Dictionary<System.Int32, TBL.X_BatchUse.Data.Values> map = new System.Collections.Generic.Dictionary<System.Int32, TBL.X_BatchUse.Data.Values>();
    }
}
