/*
 * Loads a kill-note table into the static Data.list and Data.map, writes it to X_KillNote.bytes,
 * and reads it back from a packet stream. Loader is the entry point: Init registers the Values
 * factory and empties both collections, and then ExcelLoad or ReadFile fills them through
 * Data.Add. WriteFile serializes list through a temporary file that replaces the target only when
 * the bytes changed. Values.Write and Values.Read define the record layout and must keep the same
 * field order.
 */
using ReaL;
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
namespace TBL.X_KillNote
{
    public class Loader:ILoader
    {
        public Loader()
        {
        }
        /// <summary>
        /// Registers the factory once (repeat calls keep the first one) and empties both list and
        /// map; ExcelLoad on its own clears only list.
        /// </summary>
        public void Init() { 
        Data.Values.Factory.Init();
            Data.list.Clear();
            Data.map.Clear();
        }
        public void ExcelLoad(string path)
        {
            TBL.X_KillNote.Data.ExcelLoad(path);
        }
        /// <summary>
        /// Copies the temp file over fileName only when it is missing, differs in length, or
        /// differs at some byte, which keeps an unchanged file's timestamp. In this method isSame ==
        /// false means "different".
        /// </summary>
        public void CheckReplaceFile(string tempFileName, string fileName)
        {
            if (File.Exists(fileName) == true)
            {
                bool isSame = true;
                BinaryReader fl = new BinaryReader(File.OpenRead(fileName));
                BinaryReader ft = new BinaryReader(File.OpenRead(tempFileName));
                // Files of different lengths count as different straight away, and the byte loop
                // below is then skipped.
                if (fl.BaseStream.Length != ft.BaseStream.Length)
                {
                    isSame = false;
                }

                // Stops at the first mismatching byte; with equal lengths, reaching the end of the
                // existing file means every byte matched.
                while (isSame == true && fl.BaseStream.Length > fl.BaseStream.Position)
                {
                    if (fl.ReadByte() != ft.ReadByte())
                    {
                        isSame = false;
                        break;
                    }
                }
                // Both streams are closed before File.Copy, so the existing file is not held open
                // while it is overwritten.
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
        /// Builds the output in a temporary file and closes it so its bytes are flushed.
        /// CheckReplaceFile then copies it over the target only when the content changed, and the
        /// temporary file is deleted afterwards.
        /// </summary>
        public void WriteFile(string path)
        {
            string tempFileName = Path.GetTempFileName();
            FileStream stream = new FileStream(tempFileName, FileMode.Create);
            TBL.X_KillNote.Data.WriteFile(stream);
            stream.Close();
            // Appending a backslash makes GetDirectoryName return path itself on Windows: "C:\out"
            // becomes "C:\out\" and yields "C:\out", so the target is C:\out\X_KillNote.bytes.
            CheckReplaceFile(tempFileName, Path.GetDirectoryName(path + "\\") + "\\X_KillNote.bytes");
            File.Delete(tempFileName);
        }
        
        public string GetFileName()
        {
            return "X_KillNote";
        }
        /// <summary>
        /// Reads the stream in 1024-byte chunks into a PacketBuffer and turns each packet that
        /// readPacket yields into a Protocol object through ProtocolBroker. The language argument
        /// does not affect the result. The stream is closed at the end, so the caller must not use
        /// it afterwards.
        /// </summary>
        public void ReadFile(Stream stream, string language)
        {
			if(language.Length>0){}            
			byte[] by=new byte[1024];
            
            Packet rPacket = new Packet();
            PacketBuffer rBuffer = new PacketBuffer();
            rBuffer.Init();
            // Starts at 1 so that the loop runs at least once; a Read that returns 0 at the end of
            // the stream ends it.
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
                        // A packet that yields no protocol ends the processing of the current
                        // chunk; the outer loop still reads the next chunk.
                        if (protocol == null)
                        {
                            break;
                        }
                        // Only records with this table's repository id are added; other protocols
                        // are dropped.
                        switch (protocol.repository_id())
                        {
                            case "TBL.X_KillNote.Data":
                                TBL.X_KillNote.Data.Add((TBL.X_KillNote.Data.Values)protocol);
                                break;
                        }
                    }
                }
                catch (Exception e)
                {
                    // An exception is printed and ends reading; rows added before it stay in list
                    // and map.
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
        /// One kill-note row of six ints; repository_id and the factory link its packets back to
        /// this type, and Init sets every field to 0.
        /// </summary>
        [Serializable]
        public class Values : ReaL.Protocol
        {
            public int id;
            public int kill_count;
            public int type;
            public int priority;
            public int note_id;
            public int audio_id;
            public override ReaL.Protocol Create() { return new Data.Values(); }
            public override string repository_id() { return "TBL.X_KillNote.Data"; }
        
            public override void Init() { Init(this); }
            public static void Init(Values self)
            {
                self.id=0;
                self.kill_count=0;
                self.type=0;
                self.priority=0;
                self.note_id=0;
                self.audio_id=0;
            }
            public override ReaL.ProtocolFactory factoryObject()
            {
                return X_KillNote.Data.Values.Factory.Instance();
            }
            public void CopyFrom(Values arg)
            {
                id = arg.id;
                kill_count = arg.kill_count;
                type = arg.type;
                priority = arg.priority;
                note_id = arg.note_id;
                audio_id = arg.audio_id;
            }

            /// <summary>
            /// Evaluates every field with &amp;= and returns true only if all six match.
            /// </summary>
            public bool Compare(Values arg)
            {
                bool compare = true;
				compare &= id == arg.id;
				compare &= kill_count == arg.kill_count;
				compare &= type == arg.type;
				compare &= priority == arg.priority;
				compare &= note_id == arg.note_id;
				compare &= audio_id == arg.audio_id;
                return compare;
            }
            public override void WritePacket(Packet packet)
            {
                // The base Protocol part precedes the fields; ReadPacket reads only the fields
                // written by the static Write.
                Protocol.Write(packet, (Protocol)this);
                Write(packet, this);
            }
            public override void ReadPacket(Packet packet)
            {
                X_KillNote.Data.Values self = this;
                Read(packet, ref self);
            }
            /// <summary>
            /// The wire order is id, kill_count, type, priority, note_id, audio_id; Read below must
            /// follow it exactly.
            /// </summary>
            public static void Write(Packet packet, X_KillNote.Data.Values arg)
            {
                Protocol.Write(packet, arg.id);
				
                Protocol.Write(packet, arg.kill_count);
				
                Protocol.Write(packet, arg.type);
				
                Protocol.Write(packet, arg.priority);
				
                Protocol.Write(packet, arg.note_id);
				
                Protocol.Write(packet, arg.audio_id);
				
				
            }
            public static void Read(Packet packet,ref X_KillNote.Data.Values arg)
            {
                Protocol.Read(packet, ref arg.id);
                Protocol.Read(packet, ref arg.kill_count);
                Protocol.Read(packet, ref arg.type);
                Protocol.Read(packet, ref arg.priority);
                Protocol.Read(packet, ref arg.note_id);
                Protocol.Read(packet, ref arg.audio_id);
				
            }
            /// 工厂
            public class Factory : ReaL.ProtocolFactory
            {
                /// <summary>
                /// Null until Init registers the factory under "X_KillNote" and 0, so Instance and
                /// factoryObject return null before that. A second Init keeps the first factory.
                /// </summary>
                public static X_KillNote.Data.Values.Factory selfInstance = null;
                public Factory() { }
                public static void Init()
                {
					if (selfInstance != null) return;
                    selfInstance = (X_KillNote.Data.Values.Factory)ProtocolBroker.registProtocolFactory("X_KillNote",0,new Factory());
                }
                public static X_KillNote.Data.Values.Factory Instance() { return selfInstance; }
                public override string repository_id() { return "TBL.X_KillNote.Data"; }
                public override Protocol Create() { return new X_KillNote.Data.Values(); }
            }
        }


        ///////////////////Data///////////////////
        static public List<X_KillNote.Data.Values> list = new List<X_KillNote.Data.Values>();
        /// <summary>
        /// Keyed by id; when ids repeat, the row added last wins here, while list keeps every row.
        /// </summary>
        static public Dictionary<int, X_KillNote.Data.Values> map = new Dictionary<int, X_KillNote.Data.Values>();
        static public void Add(X_KillNote.Data.Values item)
        {
            list.Add(item);
            map[item.id] = item;
        }
        /// <summary>
        /// Clears list but not map, so map keeps ids from an earlier load unless Loader.Init runs
        /// first.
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
                // Data starts at row index 3, the fourth sheet row. The loop stops at the first
                // row whose first cell is empty or "EOF" in any case, or at the end of the sheet.
                for (row = 3; row < excel.GetLength(0); row++)
                {
                    col = 0;
                    X_KillNote.Data.Values item = new X_KillNote.Data.Values();
                    if(excel[row,0].ToUpper()=="EOF" || excel[row,0].Length == 0)
                    {
                         break;
                    }
                    // Fields come from columns 0 and 3 to 7; columns 1 and 2 are not read.
                    item.id = Convert.ToInt32(excel[row, 0]);col++;
                    item.kill_count = Convert.ToInt32(excel[row, 3]);col++;
                    item.type = Convert.ToInt32(excel[row, 4]);col++;
                    item.priority = Convert.ToInt32(excel[row, 5]);col++;
                    item.note_id = Convert.ToInt32(excel[row, 6]);col++;
                    item.audio_id = Convert.ToInt32(excel[row, 7]);col++;
                    // A repeated id is only printed; the row is added anyway.
                    foreach (X_KillNote.Data.Values chk in X_KillNote.Data.list)
                    {
                        if (chk.id == item.id)
                        {
                            Console.WriteLine("Data.id:" + chk.id.ToString() + ") Duplicated!!");
                        }
                    }
                    X_KillNote.Data.Add(item);
                }
            }
            catch (Exception e)
            {
                // row+1 gives the one-based sheet row, and col+65 maps the number of fields
                // converted so far to a letter, for example 0 to 'A'; the inner exception text is
                // appended.
                throw new Exception(" convert failure : excel(X_KillNote).sheet(Data) row:" + ( row+1).ToString() + " col:" + Convert.ToChar(col+65) + "\n" + e.ToString());
            }
            finally { loder.Dispose(); }
        }
        /// <summary>
        /// Writes one packet per row in list order, reusing one Packet that is cleared before each
        /// row.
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
