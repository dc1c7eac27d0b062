/*
 * Manages the rune level-up cost table, one record per level. Loader.Init registers the factory
 * and empties Data.list and Data.map, and Loader.ExcelLoad fills them from the "Data" sheet.
 * Loader.WriteFile writes them as packets to a temporary file that replaces X_RuneV2LevelUp.bytes
 * only when the bytes differ, and Loader.ReadFile decodes such a stream back into Data. Here map
 * is keyed by level, and the duplicate check in ExcelLoad also uses level.
 */
using System;
using System.Collections.Generic;
using ReaL;
namespace TBL.X_RuneV2LevelUp
{
    public class Loader : ReaL.ILoader
    {
        /// <summary>
        /// Registers the factory before anything is read, and resets both static collections.
        /// </summary>
        public void Init()
        {
            Data.Values.Factory.Init();
            Data.list.Clear();
            Data.map.Clear();
        }
        public void ExcelLoad(string path)
        {
            Data.ExcelLoad(path);
        }
        /// <summary>
        /// Writes over fileName only when it does not exist or its content differs from
        /// tempFileName.
        /// </summary>
        public void CheckReplaceFile(string tempFileName, string fileName)
        {
            if (System.IO.File.Exists(fileName))
            {
                bool isSame = true;
                System.IO.BinaryReader exist_reader = new System.IO.BinaryReader(System.IO.File.OpenRead(fileName));
                System.IO.BinaryReader new_reader = new System.IO.BinaryReader(System.IO.File.OpenRead(tempFileName));
                if (exist_reader.BaseStream.Length != new_reader.BaseStream.Length)
                    isSame = false;

                // Runs only while the files are still equal. The position of the existing file
                // decides when to stop, which is safe because the lengths were already found
                // equal.
                while (isSame && exist_reader.BaseStream.Length > exist_reader.BaseStream.Position)
                {
                    if (exist_reader.ReadByte() != new_reader.ReadByte())
                    {
                        isSame = false;
                        break;
                    }
                }
                exist_reader.BaseStream.Close();
                new_reader.BaseStream.Close();
                // Overwrite copy happens only after a difference was found; equal files are left
                // as they are.
                if (false == isSame)
                    System.IO.File.Copy(tempFileName, fileName, true);
            }
            else
                System.IO.File.Copy(tempFileName, fileName, true);
        }
        public void WriteFile(string path)
        {
            string tmpName = System.IO.Path.GetTempFileName();
            System.IO.FileStream fileStream = new System.IO.FileStream(tmpName, System.IO.FileMode.Create);
            Data.WriteFile(fileStream);
            fileStream.Close();
            // A relative path such as out becomes out\X_RuneV2LevelUp.bytes, because
            // GetDirectoryName of "out\" is "out".
            CheckReplaceFile(tmpName, System.IO.Path.GetDirectoryName(path + @"\") + @"\" + GetFileName() + ".bytes");
            System.IO.File.Delete(tmpName);
        }
        public string GetFileName()
        {
            return "X_RuneV2LevelUp";
        }
        /// <summary>
        /// Appends decoded records to Data in stream order; the stream is closed when reading ends,
        /// whether normally or after an error.
        /// </summary>
        public void ReadFile(System.IO.Stream stream, string language)
        {
            if (language.Length > 0)
            {
            }
            byte[] buffer = new byte[1024];
            ReaL.Packet packet = new ReaL.Packet();
            ReaL.PacketBuffer packetBuffer = new ReaL.PacketBuffer();
            packetBuffer.Init();
            int c = 1;
            while (c > 0)
            {
                try
                {
                    // Read may return fewer than 1024 bytes; only those c bytes are handed to
                    // addBuffer.
                    c = stream.Read(buffer, 0, buffer.GetLength(0));
    
                    packetBuffer.addBuffer(buffer, c);
                    while (packetBuffer.readPacket(ref packet))
                    {
                        Protocol p = ReaL.ProtocolBroker.createProtocol(packet);
                        // A null result leaves the rest of this chunk's packets for the next pass.
                        if (null == p)
                            break;
                        // Records with any repository id other than TBL.X_RuneV2LevelUp.Data are
                        // ignored.
                        switch (p.repository_id())
                        {
                            case @"TBL.X_RuneV2LevelUp.Data":
                                Data.Add((Data.Values)p);
                                break;
                        }
                    }
                }
                catch (Exception e)
                {
                    // Setting c to 0 stops the outer loop after an exception has been printed.
                    System.Console.WriteLine(e);
                    c = 0;
                }
            }
            stream.Close();
        }
    };
}
// AUTO GENERATED
namespace TBL.X_RuneV2LevelUp
{
    /// <summary>
    /// Static storage shared process-wide: list in load order, map by level.
    /// </summary>
    public class Data
    {
        [Serializable]
        public class Values : ReaL.Protocol
        {
            public class Factory : ReaL.ProtocolFactory
            {
                public static Factory selfInstance = null;
                public Factory() {}
                /// <summary>
                /// selfInstance guards against registering "X_RuneV2LevelUp" twice when Loader.Init
                /// is called again.
                /// </summary>
                public static void Init()
                {
                    if (null != selfInstance)
                        return;
                    selfInstance = (Factory)ReaL.ProtocolBroker.registProtocolFactory(@"X_RuneV2LevelUp", 0, new Factory());
                    return;
                }
                public static Factory Instance()
                {
                    return selfInstance;
                }
                public override string repository_id()
                {
                    return @"TBL.X_RuneV2LevelUp.Data";
                }
                public override Protocol Create()
                {
                    return new Values();
                }
            }
            public Values() {}
            override public Protocol Create()
            {
                return new Values();
            }
            override public string repository_id()
            {
                return @"TBL.X_RuneV2LevelUp.Data";
            }
            override public void Init()
            {
                Init(this);
            }
            /// <summary>
            /// Resets all four fields to zero.
            /// </summary>
            static public void Init(Values self)
            {
                self.level = (int)0;
                self.level_up_cost = (int)0;
                self.level_up_cost_item = (int)0;
                self.level_up_cost_item_count = (int)0;
            }
            override public ReaL.ProtocolFactory factoryObject()
            {
                return Factory.Instance();
            }
            public void CopyFrom(Values arg)
            {
                this.level = arg.level;
                this.level_up_cost = arg.level_up_cost;
                this.level_up_cost_item = arg.level_up_cost_item;
                this.level_up_cost_item_count = arg.level_up_cost_item_count;
            }
            /// <summary>
            /// All four fields must match; &amp;= keeps evaluating after a mismatch.
            /// </summary>
            public bool Compare(Values arg)
            {
                bool result = true;
                result &= this.level == arg.level;
                result &= this.level_up_cost == arg.level_up_cost;
                result &= this.level_up_cost_item == arg.level_up_cost_item;
                result &= this.level_up_cost_item_count == arg.level_up_cost_item_count;
                return result;
            }
            /// <summary>
            /// The base Protocol part is written first, then the fields in Write's order.
            /// </summary>
            public override void WritePacket(ReaL.Packet packet)
            {
                Write(packet, (Protocol)this);
                Write(packet, this);
            }
            public override void ReadPacket(ReaL.Packet packet)
            {
                Values self = this;
                Read(packet, ref self);
            }
            /// <summary>
            /// Field order is the packet layout and must stay identical to Read.
            /// </summary>
            static public void Write(ReaL.Packet packet, Values arg)
            {
                Write(packet, arg.level);
                Write(packet, arg.level_up_cost);
                Write(packet, arg.level_up_cost_item);
                Write(packet, arg.level_up_cost_item_count);
            }
            static public void Read(ReaL.Packet packet, ref Values arg)
            {
                Read(packet, ref arg.level);
                Read(packet, ref arg.level_up_cost);
                Read(packet, ref arg.level_up_cost_item);
                Read(packet, ref arg.level_up_cost_item_count);
            }
            public int level;
            public int level_up_cost;
            public int level_up_cost_item;
            public int level_up_cost_item_count;
        }
        static public List<Values> list = new List<Values>();
        static public Dictionary<int, Values> map = new Dictionary<int, Values>();
        static public void Add(Values item)
        {
            list.Add(item);
            // level is the key. If two rows both have level 5, both stay in list and map[5] holds
            // the later one.
            map[item.level] = item;
        }
        static public void ExcelLoad(string path)
        {
            int col = 0, row = 0;
            ExcelImporter ex = new ExcelImporter();
            try
            {
                ex.Open(path);
                string[,] sheet = ex.GetSheet(@"Data");
                list.Clear();
                // Data starts at row index 3, after three leading rows.
                for (row = 3; row < sheet.GetLength(0); ++row)
                {
                    Values obj = new Values();
                    col = 0;
                    // An empty first cell or EOF (in any case) ends the table early.
                    if (sheet[row, 0].ToUpper() == @"EOF" || sheet[row, 0].Length == 0)
                        break;
                    obj.level = Convert.ToInt32(sheet[row, (int)(0)]);
                    ++col;
                    obj.level_up_cost = Convert.ToInt32(sheet[row, (int)(1)]);
                    ++col;
                    obj.level_up_cost_item = Convert.ToInt32(sheet[row, (int)(2)]);
                    ++col;
                    obj.level_up_cost_item_count = Convert.ToInt32(sheet[row, (int)(3)]);
                    ++col;
                    // A repeated level only prints a warning; the row is still added.
                    foreach (Values item in list)
                    {
                        if (item.level == obj.level)
                            System.Console.WriteLine("Data.level:" + item.level + ") Duplicated!!");
                    }
                    Add(obj);
                }
            }
            catch (Exception e)
            {
                // row + 1 gives a 1-based row. For example, a bad level_up_cost_item_count at row
                // index 3, with col 3, reports row:4 col:D.
                throw new Exception(" convert failure : excel(" + @"X_RuneV2LevelUp" + ").sheet(" + @"Data" + ") row:" + (row + 1) + " col:" + Convert.ToChar(col + 65) + "\n" + e);
            }
            finally
            {
                ex.Dispose();
            }
        }
        /// <summary>
        /// One packet per record in list order, reusing a single cleared packet.
        /// </summary>
        static public void WriteFile(System.IO.Stream stream)
        {
            ReaL.Packet packet = new ReaL.Packet();
            foreach (Values item in list)
            {
                packet.clear();
                item.WritePacket(packet);
                packet.setValidPacket(false);
                stream.Write(packet.getPacketBuffer(), 0, packet.getPacketSize());
            }
        }
    }// end of data
}// end of namespace
