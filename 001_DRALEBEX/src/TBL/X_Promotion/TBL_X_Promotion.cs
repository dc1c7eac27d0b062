/*
 * Manages a level table in which each row pairs a level with an exp value and an icon string,
 * moving rows between a spreadsheet, an X_Promotion.bytes file and memory. Loader drives the
 * steps: Init registers the row factory with ReaL.ProtocolBroker and clears the shared rows,
 * ExcelLoad parses the sheet, WriteFile stores the rows as packets, and ReadFile restores them.
 * Data.map here is keyed by level, so lookups go by level number.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using ReaL;

namespace TBL.X_Promotion
{
    public class Loader:ReaL.ILoader
    {
        public Loader ()
        {
        }

        /// <summary>
        /// Clears both collections, which ReadFile only appends to; factory registration is skipped
        /// on repeat calls.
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
        /// Leaves fileName untouched when its bytes equal the new output; otherwise, or when it
        /// does not exist, overwrites it with the temp file. E.g. files of 40 and 44 bytes skip the
        /// byte loop and go straight to copying.
        /// </summary>
        public void CheckReplaceFile(string tempFileName, string fileName)
        {
            if(File.Exists(fileName))
            {
                bool isSameFile = true;
                BinaryReader originFile = new BinaryReader(File.OpenRead(fileName));
                BinaryReader tempFile = new BinaryReader(File.OpenRead(tempFileName));
                if(originFile.BaseStream.Length != tempFile.BaseStream.Length)
                    isSameFile = false;
                // Reads both files in step, one byte from each per pass, until the first
                // difference or the end.
                while(isSameFile && originFile.BaseStream.Length > originFile.BaseStream.Position)
                {
                    if(originFile.ReadByte() != tempFile.ReadByte())
                    {
                        isSameFile = false;
                        break;
                    }
                }
                originFile.BaseStream.Close();
                tempFile.BaseStream.Close();
                if(!isSameFile)
                    File.Copy(tempFileName, fileName, true);
            }
            else
            {
                File.Copy(tempFileName, fileName, true);
            }
        }

        /// <summary>
        /// The temp file from GetTempFileName is filled, then closed so all bytes are flushed and
        /// it can be reopened for comparison, and finally removed.
        /// </summary>
        public void WriteFile(string path)
        {
            string tempFileName;
            tempFileName = System.IO.Path.GetTempFileName();
            System.IO.FileStream stream = new System.IO.FileStream(tempFileName, System.IO.FileMode.Create);
            Data.WriteFile(stream);
            stream.Close();
            // path names a directory: appending a backslash makes GetDirectoryName return it
            // whole, e.g. "D:\tables" yields "D:\tables\X_Promotion.bytes".
            CheckReplaceFile(tempFileName, System.IO.Path.GetDirectoryName(path + "\\") + "\\X_Promotion.bytes");
            File.Delete(tempFileName);
        }

        public string GetFileName()
        {
            return "X_Promotion";
        }

        /// <summary>
        /// Feeds each chunk into the PacketBuffer and drains it of packets before reading more;
        /// only packets whose repository id is "TBL.X_Promotion.Data" become rows, and others are
        /// skipped.
        /// </summary>
        public void ReadFile(System.IO.Stream stream, string language)
        {
            if(language.Length > 0) {}
            byte[] buffer = new byte[1024];
            ReaL.Packet packet = new ReaL.Packet();
            ReaL.PacketBuffer packetBuffer = new ReaL.PacketBuffer();
            packetBuffer.Init();
            int size = 1;
            while(size > 0)
            {
                try
                {
                    // A read of 0 bytes marks the end of the stream and ends the outer loop after
                    // this pass.
                    size = stream.Read(buffer, 0, buffer.GetLength(0));
                    packetBuffer.addBuffer(buffer, size);
                    while(packetBuffer.readPacket(ref packet))
                    {
                        ReaL.Protocol cp = ReaL.ProtocolBroker.createProtocol(packet);
                        if(cp == null) { break; }
                        string fullname = cp.repository_id();
                        switch(fullname)
                        {
                            case "TBL.X_Promotion.Data": Data.Add((TBL.X_Promotion.Data.Values) cp); break;
                        }
                    }
                }
                catch(System.Exception e)
                {
                    // Logs and stops reading; rows already added are kept.
                    Console.WriteLine(e.ToString());
                    size = 0;
                }
            }
            stream.Close();
        }
    }

    public class Data
    {
        /// <summary>
        /// One level row, written and read in the order level, exp, icon.
        /// </summary>
        [System.Serializable]
        public class Values:ReaL.Protocol 
        {
            public int level;			// 等级
            public int exp;			// 经验值
            public string icon = string.Empty;			// 等级ICON

            public Values()
            {
            }
            public override ReaL.Protocol Create ()
            {
                return new Values();
            }
            public override string repository_id ()
            {
                return "TBL.X_Promotion.Data";
            }
            public override void Init ()
            {
                Data.Values.Init(this);
            }
            public static void Init (Data.Values self)
            {
                self.level = 0;
                self.exp = 0;
                self.icon = string.Empty;
            }
            public override ReaL.ProtocolFactory factoryObject ()
            {
                return Data.Values.Factory.Instance();
            }
            public void CopyFrom (Data.Values arg)
            {
                this.level = arg.level;
                this.exp = arg.exp;
                this.icon = arg.icon;
            }
            /// <summary>
            /// True only when level, exp and icon all match; icon is compared by text.
            /// </summary>
            public bool Compare (Data.Values arg)
            {
                bool result = true;
                result &= (this.level == arg.level);
                result &= (this.exp == arg.exp);
                result &= (this.icon == arg.icon);
                return result;
            }

            public override void WritePacket (ReaL.Packet packet)
            {
                // Base protocol data goes before the row's own fields.
                ReaL.Protocol.Write (packet, this);
                Write (packet, this);
            }
            public override void ReadPacket (ReaL.Packet packet)
            {
                Values value = this;
                Read (packet, ref value);
            }
            /// <summary>
            /// Must keep the same order as Read, since the three values carry no names in the
            /// packet.
            /// </summary>
            public static void Write (ReaL.Packet packet, Data.Values arg)
            {
                ReaL.Protocol.Write (packet, arg.level);
                ReaL.Protocol.Write (packet, arg.exp);
                ReaL.Protocol.Write (packet, arg.icon);
            }
            public static void Read (ReaL.Packet packet, ref Data.Values arg)
            {
                ReaL.Protocol.Read (packet, ref arg.level);
                ReaL.Protocol.Read (packet, ref arg.exp);
                ReaL.Protocol.Read (packet, ref arg.icon);
            }
            public class Factory:ReaL.ProtocolFactory 
            {
                /// <summary>
                /// Null until Factory.Init runs; factoryObject returns this value.
                /// </summary>
                public static Factory selfInstance = null;

                public Factory ()
                {
                }
                public static void Init ()
                {
                    if(selfInstance!=null)
                        return;
                    selfInstance = (Factory)ReaL.ProtocolBroker.registProtocolFactory("X_Promotion", 0, new Factory ());
                }
                public static Factory Instance ()
                {
                    return selfInstance;
                }
                public override string repository_id ()
                {
                    return "TBL.X_Promotion.Data";
                }
                public override Protocol Create ()
                {
                    return new Values();
                }
            }
        }

        public static List<Values> list = new List<Values>();
        public static Dictionary<int, Values> map = new Dictionary<int, Values>();
        /// <summary>
        /// Keyed by level: a repeated level keeps both rows in list, while map holds the one added
        /// last.
        /// </summary>
        public static void Add(Values item) {
            list.Add(item);
            map[item.level] = item;
        }
        /// <summary>
        /// Skips the first three sheet rows and stops at a blank or EOF first cell. Columns are A
        /// level, B exp and C icon; a bad exp at rowIndex 3 leaves colIndex at 1 and is reported as
        /// row:4 col:B.
        /// </summary>
        public static void ExcelLoad(string path) {
            int rowIndex = 0;
            int colIndex = 0;
            ExcelImporter importer = new ExcelImporter();
            try {
                importer.Open(path);
                string[,] strs = importer.GetSheet("Data");
                list.Clear();
                for(rowIndex = 3; rowIndex < strs.GetLength(0); ++rowIndex) {
                    colIndex = 0;
                    Data.Values item = new Data.Values();
                    if(strs[rowIndex,0].ToUpper() == "EOF" || strs[rowIndex,0].Length == 0) break;
                    item.level = System.Convert.ToInt32(strs[rowIndex,0]);
                    ++colIndex;
                    item.exp = System.Convert.ToInt32(strs[rowIndex,1]);
                    ++colIndex;
                    item.icon = System.Convert.ToString(strs[rowIndex,2]);
                    ++colIndex;
                    // Duplicate levels are reported by level but still added.
                    foreach(Values imported in list) {
                        if(imported.level == item.level)
                            System.Console.WriteLine("Data.level:" + imported.level.ToString() + ") Duplicated!!");
                    }
                    Add(item);
                }
            } catch(System.Exception e) {
                // Wraps any failure with the 1-based sheet row and column letter, keeping the
                // original exception text.
                throw new System.Exception(" convert failure : excel(X_Promotion).sheet(Data) row:" + (rowIndex+1) + " col:" + System.Convert.ToChar(colIndex+'A') + "\n" + e.ToString());
            } finally {
                importer.Dispose();
            }
        }
        /// <summary>
        /// Reuses one Packet for all rows, clearing it before each so no bytes carry over from one
        /// row to the next.
        /// </summary>
        public static void WriteFile(System.IO.Stream stream) {
            Packet packet = new Packet();
            foreach(Values item in list) {
                packet.clear();
                item.WritePacket(packet);
                packet.setValidPacket(false);
                stream.Write(packet.getPacketBuffer(), 0, packet.getPacketSize());
            }
        }
    }
}
