/*
 * Loads a level table whose rows hold an id, an exp value, three tips entries and a Note value
 * into the static Data.list and Data.map, writes it to X_Level.bytes, and reads it back.
 * Loader.Init registers the factory and clears the collections. ExcelLoad or ReadFile then fills
 * them through Data.Add, and WriteFile serializes list through a temporary file that replaces the
 * target only on change. Values.Write and Values.Read share one field order, with tips sent
 * length-first.
 */
using ReaL;
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
namespace TBL.X_Level
{
    public class Loader:ILoader
    {
        public Loader()
        {
        }
        /// <summary>
        /// Registers the factory once and empties both collections; ExcelLoad alone clears only
        /// list.
        /// </summary>
        public void Init() { 
        Data.Values.Factory.Init();
            Data.list.Clear();
            Data.map.Clear();
        }
        public void ExcelLoad(string path)
        {
            TBL.X_Level.Data.ExcelLoad(path);
        }
        /// <summary>
        /// Copies the temp file only when the content changed or fileName is missing.
        /// </summary>
        public void CheckReplaceFile(string tempFileName, string fileName)
        {
            if (File.Exists(fileName) == true)
            {
                bool isSame = true;
                BinaryReader fl = new BinaryReader(File.OpenRead(fileName));
                BinaryReader ft = new BinaryReader(File.OpenRead(tempFileName));
                // Different lengths settle the comparison at once, and the byte loop is then
                // skipped.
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
                // The streams are closed before File.Copy, so the target file is not open while it
                // is overwritten.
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
        /// Writes to a temporary file first, closes it to flush the bytes, and lets
        /// CheckReplaceFile copy it only when the content differs; the temporary file is then
        /// deleted.
        /// </summary>
        public void WriteFile(string path)
        {
            string tempFileName = Path.GetTempFileName();
            FileStream stream = new FileStream(tempFileName, FileMode.Create);
            TBL.X_Level.Data.WriteFile(stream);
            stream.Close();
            // Adding a backslash lets GetDirectoryName return path itself on Windows, so "C:\data"
            // gives the target C:\data\X_Level.bytes.
            CheckReplaceFile(tempFileName, Path.GetDirectoryName(path + "\\") + "\\X_Level.bytes");
            File.Delete(tempFileName);
        }
        
        public string GetFileName()
        {
            return "X_Level";
        }
        /// <summary>
        /// Reads 1024-byte chunks into a PacketBuffer, builds a Protocol from each packet it
        /// yields, and adds X_Level records to the table. The language parameter has no effect on
        /// the result. The stream is closed here.
        /// </summary>
        public void ReadFile(Stream stream, string language)
        {
			if(language.Length>0){}            
			byte[] by=new byte[1024];
            
            Packet rPacket = new Packet();
            PacketBuffer rBuffer = new PacketBuffer();
            rBuffer.Init();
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
                        if (protocol == null)
                        {
                            // A null protocol ends this chunk's packet loop; the next chunk is
                            // still read.
                            break;
                        }
                        switch (protocol.repository_id())
                        {
                            case "TBL.X_Level.Data":
                                TBL.X_Level.Data.Add((TBL.X_Level.Data.Values)protocol);
                                break;
                        }
                    }
                }
                catch (Exception e)
                {
                    // The error is printed and reading ends; rows already added remain.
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
        /// One level row, carried as a ReaL.Protocol; repository_id and the factory tie its packets
        /// back to this type.
        /// </summary>
        [Serializable]
        public class Values : ReaL.Protocol
        {
            public int id;
            public int exp;
            /// <summary>
            /// Three fixed slots; Init, CopyFrom, Compare and ExcelLoad use indices 0 to 2
            /// directly.
            /// </summary>
            public int[] tips = new int[3];
            public int Note;
            public override ReaL.Protocol Create() { return new Data.Values(); }
            public override string repository_id() { return "TBL.X_Level.Data"; }
        
            public override void Init() { Init(this); }
            /// <summary>
            /// Resets the scalars to 0 and replaces tips with a new zeroed three-element array.
            /// </summary>
            public static void Init(Values self)
            {
                self.id=0;
                self.exp=0;
                self.tips = new int[3];
                self.Note=0;
            }
            public override ReaL.ProtocolFactory factoryObject()
            {
                return X_Level.Data.Values.Factory.Instance();
            }
            /// <summary>
            /// tips elements are copied into this row's own array, so the two rows do not share it
            /// afterwards.
            /// </summary>
            public void CopyFrom(Values arg)
            {
                id = arg.id;
                exp = arg.exp;
                tips[0] = arg.tips[0];
                tips[1] = arg.tips[1];
                tips[2] = arg.tips[2];
                Note = arg.Note;
            }

            /// <summary>
            /// All fields, including the three tips, are checked with &amp;=, so the result is true
            /// only if every one matches.
            /// </summary>
            public bool Compare(Values arg)
            {
                bool compare = true;
				compare &= id == arg.id;
				compare &= exp == arg.exp;
				compare &= tips[0] == arg.tips[0];
				compare &= tips[1] == arg.tips[1];
				compare &= tips[2] == arg.tips[2];
				compare &= Note == arg.Note;
                return compare;
            }
            public override void WritePacket(Packet packet)
            {
                Protocol.Write(packet, (Protocol)this);
                Write(packet, this);
            }
            public override void ReadPacket(Packet packet)
            {
                X_Level.Data.Values self = this;
                Read(packet, ref self);
            }
            public static void Write(Packet packet, X_Level.Data.Values arg)
            {
                Protocol.Write(packet, arg.id);
				
                Protocol.Write(packet, arg.exp);
				
                // Length first, then the elements: tips {4, 0, 9} is written as 3, 4, 0, 9.
                Protocol.Write(packet, arg.tips.Length);
				foreach (var it in arg.tips)
				{
					Protocol.Write(packet, it);
				}
				
                Protocol.Write(packet, arg.Note);
				
				
            }
            public static void Read(Packet packet,ref X_Level.Data.Values arg)
            {
                Protocol.Read(packet, ref arg.id);
                Protocol.Read(packet, ref arg.exp);
                		// The count comes from the packet, and elements fill the existing tips
                		// array from index 0 without reallocating it.
                		int tips_count = 0;
				Protocol.Read(packet, ref tips_count);
				for(int i=0;i<tips_count;i++)
				{
                	Protocol.Read(packet, ref arg.tips[i]);
				}
                Protocol.Read(packet, ref arg.Note);
				
            }
            /// 工厂
            public class Factory : ReaL.ProtocolFactory
            {
                /// <summary>
                /// Null until Init registers the factory under "X_Level" and 0, so Instance and
                /// factoryObject return null before that; a repeat Init keeps the first factory.
                /// </summary>
                public static X_Level.Data.Values.Factory selfInstance = null;
                public Factory() { }
                public static void Init()
                {
					if (selfInstance != null) return;
                    selfInstance = (X_Level.Data.Values.Factory)ProtocolBroker.registProtocolFactory("X_Level",0,new Factory());
                }
                public static X_Level.Data.Values.Factory Instance() { return selfInstance; }
                public override string repository_id() { return "TBL.X_Level.Data"; }
                public override Protocol Create() { return new X_Level.Data.Values(); }
            }
        }


        ///////////////////Data///////////////////
        static public List<X_Level.Data.Values> list = new List<X_Level.Data.Values>();
        /// <summary>
        /// Keyed by id; with repeated ids the last row added wins here, while list keeps all of
        /// them.
        /// </summary>
        static public Dictionary<int, X_Level.Data.Values> map = new Dictionary<int, X_Level.Data.Values>();
        static public void Add(X_Level.Data.Values item)
        {
            list.Add(item);
            map[item.id] = item;
        }
        /// <summary>
        /// Clears list but not map before loading, so ids from an earlier load can stay in map.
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
                // Data begins at row index 3 and stops at an empty or "EOF" first cell, or at the
                // end of the sheet.
                for (row = 3; row < excel.GetLength(0); row++)
                {
                    col = 0;
                    X_Level.Data.Values item = new X_Level.Data.Values();
                    if(excel[row,0].ToUpper()=="EOF" || excel[row,0].Length == 0)
                    {
                         break;
                    }
                    // Columns 0 to 5 fill id, exp, tips[0..2] and Note in that order; a
                    // non-integer cell throws and is rewrapped by the catch.
                    item.id = Convert.ToInt32(excel[row, 0]);col++;
                    item.exp = Convert.ToInt32(excel[row, 1]);col++;
                    item.tips[0] = Convert.ToInt32(excel[row, 2]);col++;
                    item.tips[1] = Convert.ToInt32(excel[row, 3]);col++;
                    item.tips[2] = Convert.ToInt32(excel[row, 4]);col++;
                    item.Note = Convert.ToInt32(excel[row, 5]);col++;
                    // A repeated id is only printed; the row is still added.
                    foreach (X_Level.Data.Values chk in X_Level.Data.list)
                    {
                        if (chk.id == item.id)
                        {
                            Console.WriteLine("Data.id:" + chk.id.ToString() + ") Duplicated!!");
                        }
                    }
                    X_Level.Data.Add(item);
                }
            }
            catch (Exception e)
            {
                // A failure converting tips[1] (col 3) at row index 10 reports row 11, column 'D';
                // the inner exception text follows.
                throw new Exception(" convert failure : excel(X_Level).sheet(Data) row:" + ( row+1).ToString() + " col:" + Convert.ToChar(col+65) + "\n" + e.ToString());
            }
            finally { loder.Dispose(); }
        }
        /// <summary>
        /// Writes one packet per row in list order, clearing and reusing a single Packet for each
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
