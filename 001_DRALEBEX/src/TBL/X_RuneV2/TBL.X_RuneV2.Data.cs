/*
 * Loads the second rune table and moves it between three forms: a spreadsheet, static in-memory
 * collections and a .bytes file of packets. Loader is the entry point. Init registers the Values
 * factory and empties Data.list and Data.map, ExcelLoad fills them from the "Data" sheet, and
 * WriteFile serializes them to a temporary file that replaces the target only when its bytes
 * differ. ReadFile goes the other way: it decodes packets from a stream through ProtocolBroker and
 * adds each matching record back through Data.Add. Each Values record carries eleven fields,
 * always written and read in one fixed order.
 */
using System;
using System.Collections.Generic;
using ReaL;
namespace TBL.X_RuneV2
{
    public class Loader : ReaL.ILoader
    {
        /// <summary>
        /// Clears both collections so that a following ExcelLoad or ReadFile does not add to rows
        /// from an earlier run.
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
        /// Copies only when the target is missing or differs from the new file, so an identical
        /// export leaves the target untouched.
        /// </summary>
        public void CheckReplaceFile(string tempFileName, string fileName)
        {
            if (System.IO.File.Exists(fileName))
            {
                bool isSame = true;
                System.IO.BinaryReader exist_reader = new System.IO.BinaryReader(System.IO.File.OpenRead(fileName));
                System.IO.BinaryReader new_reader = new System.IO.BinaryReader(System.IO.File.OpenRead(tempFileName));
                // A length mismatch skips the byte loop entirely. With equal lengths, both files
                // are read in step until a byte differs or the end is reached.
                if (exist_reader.BaseStream.Length != new_reader.BaseStream.Length)
                    isSame = false;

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
                if (false == isSame)
                    System.IO.File.Copy(tempFileName, fileName, true);
            }
            else
                System.IO.File.Copy(tempFileName, fileName, true);
        }
        /// <summary>
        /// The export goes to a temp file first, so the target is only ever overwritten through
        /// CheckReplaceFile; the temp file is deleted afterwards.
        /// </summary>
        public void WriteFile(string path)
        {
            string tmpName = System.IO.Path.GetTempFileName();
            System.IO.FileStream fileStream = new System.IO.FileStream(tmpName, System.IO.FileMode.Create);
            Data.WriteFile(fileStream);
            fileStream.Close();
            // Appending a backslash makes GetDirectoryName return path itself. For example, C:\out
            // becomes C:\out\X_RuneV2.bytes.
            CheckReplaceFile(tmpName, System.IO.Path.GetDirectoryName(path + @"\") + @"\" + GetFileName() + ".bytes");
            System.IO.File.Delete(tmpName);
        }
        public string GetFileName()
        {
            return "X_RuneV2";
        }
        /// <summary>
        /// Rebuilds Data from a packet stream read in 1024-byte chunks, and closes the stream at
        /// the end. Records are created through ProtocolBroker, which is where Init registered the
        /// factory.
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
            // c starts at 1 so the loop is entered. A read of 0 bytes ends it after that empty
            // chunk is passed on.
            while (c > 0)
            {
                try
                {
                    c = stream.Read(buffer, 0, buffer.GetLength(0));
    
                    // The buffer keeps bytes across reads, so a packet split between two chunks is
                    // completed by a later read. The inner loop drains every whole packet
                    // available now.
                    packetBuffer.addBuffer(buffer, c);
                    while (packetBuffer.readPacket(ref packet))
                    {
                        Protocol p = ReaL.ProtocolBroker.createProtocol(packet);
                        // A packet the broker cannot turn into a protocol stops draining for this
                        // chunk. Packets still buffered are tried again after the next read.
                        if (null == p)
                            break;
                        // Only records tagged TBL.X_RuneV2.Data are kept; any other repository id
                        // is skipped.
                        switch (p.repository_id())
                        {
                            case @"TBL.X_RuneV2.Data":
                                Data.Add((Data.Values)p);
                                break;
                        }
                    }
                }
                catch (Exception e)
                {
                    // Any exception, including a failed cast, is printed and ends reading. Records
                    // added before it stay in Data.
                    System.Console.WriteLine(e);
                    c = 0;
                }
            }
            stream.Close();
        }
    };
}
// AUTO GENERATED
namespace TBL.X_RuneV2
{
    /// <summary>
    /// list keeps the file order and may hold duplicates; map gives lookup by id.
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
                    selfInstance = (Factory)ReaL.ProtocolBroker.registProtocolFactory(@"X_RuneV2", 0, new Factory());
                    return;
                }
                public static Factory Instance()
                {
                    return selfInstance;
                }
                public override string repository_id()
                {
                    return @"TBL.X_RuneV2.Data";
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
                return @"TBL.X_RuneV2.Data";
            }
            override public void Init()
            {
                Init(this);
            }
            /// <summary>
            /// Zeroes the numeric fields and sets both icon strings to empty rather than null,
            /// matching the field initializers.
            /// </summary>
            static public void Init(Values self)
            {
                self.id = (int)0;
                self.hero_id = (int)0;
                self.color = (int)0;
                self.level = (int)0;
                self.attr_type = (int)0;
                self.desc = (int)0;
                self.attr_add_type = (int)0;
                self.attr_value = (float)0;
                self.rune_icon = @"";
                self.super_attr_value = (float)0;
                self.super_rune_icon = @"";
            }
            override public ReaL.ProtocolFactory factoryObject()
            {
                return Factory.Instance();
            }
            public void CopyFrom(Values arg)
            {
                this.id = arg.id;
                this.hero_id = arg.hero_id;
                this.color = arg.color;
                this.level = arg.level;
                this.attr_type = arg.attr_type;
                this.desc = arg.desc;
                this.attr_add_type = arg.attr_add_type;
                this.attr_value = arg.attr_value;
                this.rune_icon = arg.rune_icon;
                this.super_attr_value = arg.super_attr_value;
                this.super_rune_icon = arg.super_rune_icon;
            }
            /// <summary>
            /// Floats are compared with exact ==, so values that differ only by rounding count as
            /// different. Strings compare by content.
            /// </summary>
            public bool Compare(Values arg)
            {
                bool result = true;
                result &= this.id == arg.id;
                result &= this.hero_id == arg.hero_id;
                result &= this.color == arg.color;
                result &= this.level == arg.level;
                result &= this.attr_type == arg.attr_type;
                result &= this.desc == arg.desc;
                result &= this.attr_add_type == arg.attr_add_type;
                result &= this.attr_value == arg.attr_value;
                result &= this.rune_icon == arg.rune_icon;
                result &= this.super_attr_value == arg.super_attr_value;
                result &= this.super_rune_icon == arg.super_rune_icon;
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
            /// This order is the packet layout. Read must list the same fields in the same order
            /// and with the same types, or every later field is misread.
            /// </summary>
            static public void Write(ReaL.Packet packet, Values arg)
            {
                Write(packet, arg.id);
                Write(packet, arg.hero_id);
                Write(packet, arg.color);
                Write(packet, arg.level);
                Write(packet, arg.attr_type);
                Write(packet, arg.desc);
                Write(packet, arg.attr_add_type);
                Write(packet, arg.attr_value);
                Write(packet, arg.rune_icon);
                Write(packet, arg.super_attr_value);
                Write(packet, arg.super_rune_icon);
            }
            static public void Read(ReaL.Packet packet, ref Values arg)
            {
                Read(packet, ref arg.id);
                Read(packet, ref arg.hero_id);
                Read(packet, ref arg.color);
                Read(packet, ref arg.level);
                Read(packet, ref arg.attr_type);
                Read(packet, ref arg.desc);
                Read(packet, ref arg.attr_add_type);
                Read(packet, ref arg.attr_value);
                Read(packet, ref arg.rune_icon);
                Read(packet, ref arg.super_attr_value);
                Read(packet, ref arg.super_rune_icon);
            }
            public int id;
            public int hero_id;
            public int color;
            public int level;
            public int attr_type;
            public int desc;
            public int attr_add_type;
            public float attr_value;
            public string rune_icon = String.Empty;
            public float super_attr_value;
            public string super_rune_icon = String.Empty;
        }
        static public List<Values> list = new List<Values>();
        static public Dictionary<int, Values> map = new Dictionary<int, Values>();
        /// <summary>
        /// map[item.id] overwrites, so for duplicate ids the last record wins in map while list
        /// keeps all of them.
        /// </summary>
        static public void Add(Values item)
        {
            list.Add(item);
            map[item.id] = item;
        }
        /// <summary>
        /// Clears list before reading; map is cleared by Loader.Init.
        /// </summary>
        static public void ExcelLoad(string path)
        {
            int col = 0, row = 0;
            ExcelImporter ex = new ExcelImporter();
            try
            {
                ex.Open(path);
                string[,] sheet = ex.GetSheet(@"Data");
                list.Clear();
                for (row = 3; row < sheet.GetLength(0); ++row)
                {
                    Values obj = new Values();
                    col = 0;
                    // Stops at an empty first cell or at EOF in any letter case. Otherwise it runs
                    // to the last sheet row, starting from row index 3.
                    if (sheet[row, 0].ToUpper() == @"EOF" || sheet[row, 0].Length == 0)
                        break;
                    obj.id = Convert.ToInt32(sheet[row, (int)(0)]);
                    ++col;
                    obj.hero_id = Convert.ToInt32(sheet[row, (int)(1)]);
                    ++col;
                    obj.color = Convert.ToInt32(sheet[row, (int)(2)]);
                    ++col;
                    obj.level = Convert.ToInt32(sheet[row, (int)(3)]);
                    ++col;
                    obj.attr_type = Convert.ToInt32(sheet[row, (int)(4)]);
                    ++col;
                    obj.desc = Convert.ToInt32(sheet[row, (int)(5)]);
                    ++col;
                    obj.attr_add_type = Convert.ToInt32(sheet[row, (int)(6)]);
                    ++col;
                    // Convert.ToSingle parses with the current culture, so the decimal separator
                    // in the cell must match the machine's settings.
                    obj.attr_value = Convert.ToSingle(sheet[row, (int)(7)]);
                    ++col;
                    obj.rune_icon = Convert.ToString(sheet[row, (int)(8)]);
                    ++col;
                    obj.super_attr_value = Convert.ToSingle(sheet[row, (int)(9)]);
                    ++col;
                    obj.super_rune_icon = Convert.ToString(sheet[row, (int)(10)]);
                    ++col;
                    // A repeated id only prints a warning; the row is still added.
                    foreach (Values item in list)
                    {
                        if (item.id == obj.id)
                            System.Console.WriteLine("Data.id:" + item.id + ") Duplicated!!");
                    }
                    Add(obj);
                }
            }
            catch (Exception e)
            {
                // The column letter is 65 + col. For example, a bad attr_value (col 7) at row
                // index 7 reports row:8 col:H.
                throw new Exception(" convert failure : excel(" + @"X_RuneV2" + ").sheet(" + @"Data" + ") row:" + (row + 1) + " col:" + Convert.ToChar(col + 65) + "\n" + e);
            }
            finally
            {
                ex.Dispose();
            }
        }
        /// <summary>
        /// Each record becomes one packet, written in list order. The shared packet is cleared
        /// first so no bytes from the previous record leak in.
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
