/*
 * Loads a language table whose rows hold an id, a language string, a text id and an Open flag
 * value into the static Data.list and Data.map. Loader drives it: Init registers the factory and
 * empties the collections, ExcelLoad or ReadFile fills them through Data.Add, and WriteFile writes
 * X_Language.bytes. The file is replaced only when its bytes changed. Values.Write and Values.Read
 * fix the record layout and must match field for field.
 */
using ReaL;
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
namespace TBL.X_Language
{
    public class Loader:ILoader
    {
        public Loader()
        {
        }
        /// <summary>
        /// Registers the factory once and clears both collections; ExcelLoad by itself clears only
        /// list.
        /// </summary>
        public void Init() { 
        Data.Values.Factory.Init();
            Data.list.Clear();
            Data.map.Clear();
        }
        public void ExcelLoad(string path)
        {
            TBL.X_Language.Data.ExcelLoad(path);
        }
        /// <summary>
        /// Replaces fileName only when the bytes differ or it does not exist yet.
        /// </summary>
        public void CheckReplaceFile(string tempFileName, string fileName)
        {
            if (File.Exists(fileName) == true)
            {
                bool isSame = true;
                BinaryReader fl = new BinaryReader(File.OpenRead(fileName));
                BinaryReader ft = new BinaryReader(File.OpenRead(tempFileName));
                // A length mismatch marks the files as different without reading any bytes;
                // otherwise the loop below compares them byte by byte until the first difference.
                if (fl.BaseStream.Length != ft.BaseStream.Length)
                {
                    isSame = false;
                }

                while (isSame == true && fl.BaseStream.Length > fl.BaseStream.Position)
                {
                    if (fl.ReadByte() != ft.ReadByte())
                    {
                        isSame = false;
                        break;
                    }
                }
                // Closing the readers' streams before File.Copy means the destination is no longer
                // open when it is overwritten.
                fl.BaseStream.Close();
                ft.BaseStream.Close();
                if (isSame == false)
                {
                    File.Copy(tempFileName, fileName, true);
                }
            }
            else
            {
                File.Copy(tempFileName, fileName, true);
            }
        }
        /// <summary>
        /// Serializes into a temporary file, closes it, copies it to the target only when its bytes
        /// differ from the existing file, and then deletes the temporary file.
        /// </summary>
        public void WriteFile(string path)
        {
            string tempFileName = Path.GetTempFileName();
            FileStream stream = new FileStream(tempFileName, FileMode.Create);
            TBL.X_Language.Data.WriteFile(stream);
            stream.Close();
            // The trailing backslash makes GetDirectoryName return path itself on Windows, so
            // "D:\build" gives the target D:\build\X_Language.bytes.
            CheckReplaceFile(tempFileName, Path.GetDirectoryName(path + "\\") + "\\X_Language.bytes");
            File.Delete(tempFileName);
        }
        
        public string GetFileName()
        {
            return "X_Language";
        }
        /// <summary>
        /// Feeds 1024-byte chunks into a PacketBuffer and adds each decoded X_Language record to
        /// the table. The language parameter does not change the outcome. This method closes the
        /// stream it was given.
        /// </summary>
        public void ReadFile(Stream stream, string language)
        {
			if(language.Length>0){}            
			byte[] by=new byte[1024];
            
            Packet rPacket = new Packet();
            PacketBuffer rBuffer = new PacketBuffer();
            rBuffer.Init();
            // Set to 1 so that the first Read happens; the loop ends when Read returns 0 or when
            // the catch sets size to 0.
            Int32 size=1;
            while(size> 0)
            {
                try
                {
                    size=stream.Read(by, 0, by.GetLength(0));
                    rBuffer.addBuffer(by, size);
                    while (rBuffer.readPacket(ref rPacket))
                    {
                        ReaL.Protocol protocol = ReaL.ProtocolBroker.createProtocol(rPacket);
                        // When the broker cannot build a protocol, the rest of this chunk's
                        // packets are skipped and reading moves on to the next chunk.
                        if (protocol == null)
                        {
                            break;
                        }
                        switch (protocol.repository_id())
                        {
                            // Records with any other repository id are ignored.
                            case "TBL.X_Language.Data":
                                TBL.X_Language.Data.Add((TBL.X_Language.Data.Values)protocol);
                                break;
                        }
                    }
                }
                catch (Exception e)
                {
                    // The exception is printed and reading stops; rows added so far are kept.
                    Console.WriteLine(e.ToString());
                    size=0;
                }
            }
			stream.Close();

        }
    }
    public class Data
    {

        
        /// <summary>
        /// One language row, serialized as a ReaL.Protocol; repository_id and the factory connect
        /// its packets back to this type.
        /// </summary>
        [Serializable]
        public class Values : ReaL.Protocol
        {
            public int id;
            public string Language = string.Empty;
            public int TextId;
            public int Open;
            public override ReaL.Protocol Create() { return new Data.Values(); }
            public override string repository_id() { return "TBL.X_Language.Data"; }
        
            public override void Init() { Init(this); }
            public static void Init(Values self)
            {
                self.id=0;
                self.Language=string.Empty;
                self.TextId=0;
                self.Open=0;
            }
            public override ReaL.ProtocolFactory factoryObject()
            {
                return X_Language.Data.Values.Factory.Instance();
            }
            public void CopyFrom(Values arg)
            {
                id = arg.id;
                Language = arg.Language;
                TextId = arg.TextId;
                Open = arg.Open;
            }

            /// <summary>
            /// Every field is checked through &amp;=, and Language is compared by string value, so
            /// the result is true only if all four fields match.
            /// </summary>
            public bool Compare(Values arg)
            {
                bool compare = true;
				compare &= id == arg.id;
				compare &= Language == arg.Language;
				compare &= TextId == arg.TextId;
				compare &= Open == arg.Open;
                return compare;
            }
            public override void WritePacket(Packet packet)
            {
                Protocol.Write(packet, (Protocol)this);
                Write(packet, this);
            }
            public override void ReadPacket(Packet packet)
            {
                X_Language.Data.Values self = this;
                Read(packet, ref self);
            }
            /// <summary>
            /// Field order id, Language, TextId, Open is the record layout; Read must take the
            /// fields in this same order.
            /// </summary>
            public static void Write(Packet packet, X_Language.Data.Values arg)
            {
                Protocol.Write(packet, arg.id);
				
                Protocol.Write(packet, arg.Language);
				
                Protocol.Write(packet, arg.TextId);
				
                Protocol.Write(packet, arg.Open);
				
				
            }
            public static void Read(Packet packet,ref X_Language.Data.Values arg)
            {
                Protocol.Read(packet, ref arg.id);
                Protocol.Read(packet, ref arg.Language);
                Protocol.Read(packet, ref arg.TextId);
                Protocol.Read(packet, ref arg.Open);
				
            }
            /// 工厂
            public class Factory : ReaL.ProtocolFactory
            {
                /// <summary>
                /// Stays null until Init registers the factory under "X_Language" and 0, so
                /// Instance and factoryObject return null before then; a second Init changes
                /// nothing.
                /// </summary>
                public static X_Language.Data.Values.Factory selfInstance = null;
                public Factory() { }
                public static void Init()
                {
					if (selfInstance != null) return;
                    selfInstance = (X_Language.Data.Values.Factory)ProtocolBroker.registProtocolFactory("X_Language",0,new Factory());
                }
                public static X_Language.Data.Values.Factory Instance() { return selfInstance; }
                public override string repository_id() { return "TBL.X_Language.Data"; }
                public override Protocol Create() { return new X_Language.Data.Values(); }
            }
        }


        ///////////////////Data///////////////////
        static public List<X_Language.Data.Values> list = new List<X_Language.Data.Values>();
        /// <summary>
        /// Keyed by id; a later row with the same id replaces the earlier one here, while list
        /// keeps both.
        /// </summary>
        static public Dictionary<int, X_Language.Data.Values> map = new Dictionary<int, X_Language.Data.Values>();
        static public void Add(X_Language.Data.Values item)
        {
            list.Add(item);
            map[item.id] = item;
        }
        /// <summary>
        /// Empties list, but not map, before loading, so stale ids stay in map unless Loader.Init
        /// cleared it.
        /// </summary>
        static public void ExcelLoad(string path)
        {
            int row=0;
            int col=0;
            ExcelImporter loder=new ExcelImporter();
            try
            {
                loder.Open(path);
                string[,] excel = loder.GetSheet("Data");
                list.Clear();
                // Starts at row index 3, skipping the first three sheet rows, and stops at an
                // empty or "EOF" first cell or at the end of the sheet.
                for (row = 3; row < excel.GetLength(0); row++)
                {
                    col = 0;
                    X_Language.Data.Values item = new X_Language.Data.Values();
                    if(excel[row,0].ToUpper()=="EOF" || excel[row,0].Length == 0)
                    {
                         break;
                    }
                    // Columns 0 to 3 fill id, Language, TextId and Open; a non-integer cell in an
                    // int column throws, and the catch rewraps it.
                    item.id = Convert.ToInt32(excel[row, 0]);col++;
                    item.Language = Convert.ToString(excel[row, 1]);col++;
                    item.TextId = Convert.ToInt32(excel[row, 2]);col++;
                    item.Open = Convert.ToInt32(excel[row, 3]);col++;
                    // Duplicates are printed, not rejected.
                    foreach (X_Language.Data.Values chk in X_Language.Data.list)
                    {
                        if (chk.id == item.id)
                        {
                            Console.WriteLine("Data.id:" + chk.id.ToString() + ") Duplicated!!");
                        }
                    }
                    X_Language.Data.Add(item);
                }
            }
            catch (Exception e)
            {
                // The message gives a one-based row (row+1) and a column letter from col+65; a
                // failing TextId (col 2) at index 7 reports row 8, column 'C'.
                throw new Exception(" convert failure : excel(X_Language).sheet(Data) row:" + ( row+1).ToString() + " col:" + Convert.ToChar(col+65) + "\n" + e.ToString());
            }
            finally { loder.Dispose(); }
        }
        /// <summary>
        /// One packet per row, in list order, through a single reused Packet that is cleared before
        /// each write.
        /// </summary>
        static public void WriteFile(Stream stream)
        {
            Packet packet = new Packet();
            foreach( var item in list)
            {
                packet.clear();
                item.WritePacket(packet);
                packet.setValidPacket(false);
                stream.Write(packet.getPacketBuffer(), 0, packet.getPacketSize());
            }

        }
    }
}
