/*
 * Manages the third rune level-up cost table, one record per level with a cost and an item id and
 * count. Loader ties the steps together. Init registers the factory and empties Data.list and
 * Data.map. ExcelLoad fills them from the "Data" sheet, and WriteFile exports packets through a
 * temporary file that replaces X_RuneV3LevelUp.bytes only when the content differs. ReadFile
 * streams packets back into Data through ProtocolBroker. Records are keyed by level in map.
 */
using System;
using System.Collections.Generic;
using ReaL;
namespace TBL.X_RuneV3LevelUp
{
    public class Loader : ReaL.ILoader
    {
        /// <summary>
        /// Must run before ReadFile or ExcelLoad so the factory is registered and old rows are
        /// gone.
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
        /// Leaves an identical existing file in place and otherwise overwrites it with the new
        /// bytes.
        /// </summary>
        public void CheckReplaceFile(string tempFileName, string fileName)
        {
            if (System.IO.File.Exists(fileName))
            {
                bool isSame = true;
                System.IO.BinaryReader exist_reader = new System.IO.BinaryReader(System.IO.File.OpenRead(fileName));
                System.IO.BinaryReader new_reader = new System.IO.BinaryReader(System.IO.File.OpenRead(tempFileName));
                // Different lengths already mean different content, so the byte loop is skipped.
                if (exist_reader.BaseStream.Length != new_reader.BaseStream.Length)
                    isSame = false;

                while (isSame && exist_reader.BaseStream.Length > exist_reader.BaseStream.Position)
                {
                    // Both readers advance one byte per pass; the first mismatch ends the
                    // comparison.
                    if (exist_reader.ReadByte() != new_reader.ReadByte())
                    {
                        isSame = false;
                        break;
                    }
                }
                exist_reader.BaseStream.Close();
                new_reader.BaseStream.Close();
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
            // For example, D:\tables gives D:\tables\X_RuneV3LevelUp.bytes.
            CheckReplaceFile(tmpName, System.IO.Path.GetDirectoryName(path + @"\") + @"\" + GetFileName() + ".bytes");
            // The temp file is removed whether or not it was copied.
            System.IO.File.Delete(tmpName);
        }
        public string GetFileName()
        {
            return "X_RuneV3LevelUp";
        }
        /// <summary>
        /// Reads until the stream is empty or an exception occurs, then closes the stream.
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
                    // A short final read is normal; only c bytes are added to the buffer.
                    c = stream.Read(buffer, 0, buffer.GetLength(0));
    
                    packetBuffer.addBuffer(buffer, c);
                    // Drains each complete packet now in the buffer. Partial bytes stay for the
                    // next chunk.
                    while (packetBuffer.readPacket(ref packet))
                    {
                        Protocol p = ReaL.ProtocolBroker.createProtocol(packet);
                        // A packet the broker cannot build ends this inner pass only.
                        if (null == p)
                            break;
                        switch (p.repository_id())
                        {
                            // The tag must equal Values.repository_id() for the record to be kept.
                            case @"TBL.X_RuneV3LevelUp.Data":
                                Data.Add((Data.Values)p);
                                break;
                        }
                    }
                }
                catch (Exception e)
                {
                    // Prints the error and stops reading; earlier records remain in Data.
                    System.Console.WriteLine(e);
                    c = 0;
                }
            }
            stream.Close();
        }
    };
}
// AUTO GENERATED
namespace TBL.X_RuneV3LevelUp
{
    /// <summary>
    /// list holds records in load order and map indexes them by level.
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
                public static void Init()
                {
                    if (null != selfInstance)
                        return;
                    // Registered once under "X_RuneV3LevelUp"; the broker's returned object is
                    // kept as selfInstance.
                    selfInstance = (Factory)ReaL.ProtocolBroker.registProtocolFactory(@"X_RuneV3LevelUp", 0, new Factory());
                    return;
                }
                public static Factory Instance()
                {
                    return selfInstance;
                }
                public override string repository_id()
                {
                    return @"TBL.X_RuneV3LevelUp.Data";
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
                return @"TBL.X_RuneV3LevelUp.Data";
            }
            override public void Init()
            {
                Init(this);
            }
            /// <summary>
            /// Sets all four fields to zero.
            /// </summary>
            static public void Init(Values self)
            {
                self.level = (int)0;
                self.level_up_cost = (int)0;
                self.level_up_cost_item_id = (int)0;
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
                this.level_up_cost_item_id = arg.level_up_cost_item_id;
                this.level_up_cost_item_count = arg.level_up_cost_item_count;
            }
            /// <summary>
            /// Every field is checked, and the result is true only if all four are equal.
            /// </summary>
            public bool Compare(Values arg)
            {
                bool result = true;
                result &= this.level == arg.level;
                result &= this.level_up_cost == arg.level_up_cost;
                result &= this.level_up_cost_item_id == arg.level_up_cost_item_id;
                result &= this.level_up_cost_item_count == arg.level_up_cost_item_count;
                return result;
            }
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
            /// This write order and Read's order define the packet layout together.
            /// </summary>
            static public void Write(ReaL.Packet packet, Values arg)
            {
                Write(packet, arg.level);
                Write(packet, arg.level_up_cost);
                Write(packet, arg.level_up_cost_item_id);
                Write(packet, arg.level_up_cost_item_count);
            }
            static public void Read(ReaL.Packet packet, ref Values arg)
            {
                Read(packet, ref arg.level);
                Read(packet, ref arg.level_up_cost);
                Read(packet, ref arg.level_up_cost_item_id);
                Read(packet, ref arg.level_up_cost_item_count);
            }
            public int level;
            public int level_up_cost;
            public int level_up_cost_item_id;
            public int level_up_cost_item_count;
        }
        static public List<Values> list = new List<Values>();
        static public Dictionary<int, Values> map = new Dictionary<int, Values>();
        static public void Add(Values item)
        {
            list.Add(item);
            // A duplicate level keeps both rows in list, but map holds only the later one.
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
                // Skips three leading rows and begins at row index 3.
                for (row = 3; row < sheet.GetLength(0); ++row)
                {
                    Values obj = new Values();
                    col = 0;
                    // Stops at EOF in any letter case or at an empty first cell.
                    if (sheet[row, 0].ToUpper() == @"EOF" || sheet[row, 0].Length == 0)
                        break;
                    obj.level = Convert.ToInt32(sheet[row, (int)(0)]);
                    ++col;
                    obj.level_up_cost = Convert.ToInt32(sheet[row, (int)(1)]);
                    ++col;
                    obj.level_up_cost_item_id = Convert.ToInt32(sheet[row, (int)(2)]);
                    ++col;
                    obj.level_up_cost_item_count = Convert.ToInt32(sheet[row, (int)(3)]);
                    ++col;
                    // A duplicate level prints a warning but is still added.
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
                // For example, a bad level_up_cost (col 1) at row index 10 reports row:11 col:B.
                throw new Exception(" convert failure : excel(" + @"X_RuneV3LevelUp" + ").sheet(" + @"Data" + ") row:" + (row + 1) + " col:" + Convert.ToChar(col + 65) + "\n" + e);
            }
            finally
            {
                ex.Dispose();
            }
        }
        /// <summary>
        /// Writes each record as its own packet, in list order.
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
