/////////////////////////////////////////////
//	    X_RaffleGroup.cs
using System;
using System.Collections.Generic;
using UnityEngine;
using System.IO;

namespace TBL
{
	namespace X_RaffleGroup
	{
		/// <summary>
		/// The Loader connects the X_RaffleGroup table to ReaL.ILoader. Init registers the factory
		/// and clears the table, ExcelLoad reads the spreadsheet, WriteFile saves list as
		/// X_RaffleGroup.bytes, and ReadFile rebuilds list and map from such a stream.
		/// </summary>
		public class Loader : ReaL.ILoader {
			public Loader() {}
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
			/// The existing file is replaced only when it is missing or differs from the temp file
			/// in length or in any byte.
			/// </summary>
			public void CheckReplaceFile(string tempFileName, string fileName)
			{
				if(File.Exists(fileName))
				{
					bool bSame = true;
					BinaryReader br1 = new BinaryReader(File.OpenRead(fileName));
					BinaryReader br2 = new BinaryReader(File.OpenRead(tempFileName));
					if(br1.BaseStream.Length != br2.BaseStream.Length)
					{
						bSame = false;
					}
					while(bSame == true && br1.BaseStream.Length > br1.BaseStream.Position)
					{
						if(br1.ReadByte() != br2.ReadByte())
						{
							bSame = false;
							break;
						}
					}
					br1.BaseStream.Close();
					br2.BaseStream.Close();
					if(!bSame)
					{
						File.Copy(tempFileName, fileName, true);
					}
				}
				else
				{
					File.Copy(tempFileName, fileName, true);
				}
			}
			public void WriteFile(string path)
			{
				string tempFileName = Path.GetTempFileName();
				FileStream fs = new FileStream(tempFileName, FileMode.Create);
				Data.WriteFile(fs);
				fs.Close();
				// The added backslash makes GetDirectoryName return path itself, so the file lands
				// directly in that folder as X_RaffleGroup.bytes.
				CheckReplaceFile(tempFileName, Path.GetDirectoryName(path + "\\") +  "\\X_RaffleGroup" + ".bytes");
				// The temp file is removed once the compare and any copy are done.
				File.Delete(tempFileName);
			}
			public string GetFileName() {
				return "X_RaffleGroup";
			}
			public void ReadFile(System.IO.Stream stream, string language)
			{
				if(language.Length > 0){
				}
				byte[] buf = new byte[1024 * 1];
				ReaL.Packet packet = new ReaL.Packet();
				ReaL.PacketBuffer packetBuffer = new ReaL.PacketBuffer();
				packetBuffer.Init();
				
				int readCount = 1;
				while(readCount > 0)
				{
					try {
						// Each read appends up to 1024 bytes to packetBuffer. The inner loop
						// drains every packet that is complete so far.
						readCount = stream.Read(buf, 0, buf.GetLength(0));
						packetBuffer.addBuffer(buf, readCount);
						while(packetBuffer.readPacket(ref packet))
						{
							ReaL.Protocol protocol = ReaL.ProtocolBroker.createProtocol(packet);
							if(protocol == null)
							{
								// A null protocol ends only the inner loop; reading resumes with
								// the next chunk.
								break;
							}
							switch(protocol.repository_id())
							{
							// Only rows with this id are added, cast to Data.Values; other ids are
							// skipped.
							case "TBL.X_RaffleGroup.Data":
								Data.Add((Data.Values)protocol);
								break;
							}
						}
					}
					catch(Exception e) 
					{
						// An exception is logged and stops reading, keeping the rows added before
						// it.
						Console.WriteLine(e.ToString());
						readCount = 0;
					}
				}
				// The stream is closed before returning.
				stream.Close();
			}
		}
		public class Data {
			[System.Serializable]
			public class Values : ReaL.Protocol
			{
				/// <summary>
				/// group_id is the key that Add uses in map.
				/// </summary>
				public int group_id;
				/// <summary>
				/// start_time_dt and end_time_dt stay as the spreadsheet text; nothing here parses
				/// them.
				/// </summary>
				public string start_time_dt = string.Empty;
				public string end_time_dt = string.Empty;
				public Values() {}
				public override ReaL.Protocol Create () { return new Data.Values(); }
				public override string repository_id() { return "TBL.X_RaffleGroup.Data"; }
				public override void Init() { Init(this); }
				public static void Init(Data.Values self) {
					self.group_id = 0;
					self.start_time_dt = string.Empty;
					self.end_time_dt = string.Empty;
				}
				public class Factory : ReaL.ProtocolFactory
				{
					public Factory() {}
					public static void Init() {
						if (selfInstance != null) return;
						selfInstance = (Data.Values.Factory)ReaL.ProtocolBroker.registProtocolFactory("X_RaffleGroup", 0, new Data.Values.Factory());
					}
					public static Data.Values.Factory Instance()
					{
						return selfInstance;
					}
					public override string repository_id() { return "TBL.X_RaffleGroup.Data"; }
					public override ReaL.Protocol Create() { return new Data.Values(); }
					public static Data.Values.Factory selfInstance = null;
				}
				public override ReaL.ProtocolFactory factoryObject() { return Data.Values.Factory.Instance(); }
				public void CopyFrom(Values arg) {
					group_id = arg.group_id;
					start_time_dt = arg.start_time_dt;
					end_time_dt = arg.end_time_dt;
				}
				/// <summary>
				/// Strings are compared by content with ==, and every field is evaluated.
				/// </summary>
				public bool Compare(Values arg) {
					bool ret = true;
					ret &= group_id == arg.group_id;
					ret &= start_time_dt == arg.start_time_dt;
					ret &= end_time_dt == arg.end_time_dt;
					return ret;
				}
				public override void WritePacket(ReaL.Packet packet)
				{
					ReaL.Protocol.Write(packet, (ReaL.Protocol)this);
					Data.Values.Write(packet, this);
				}
				public override void ReadPacket(ReaL.Packet packet)
				{
					Values arg = this;
					Data.Values.Read(packet, ref arg);
				}
				/// <summary>
				/// Write and Read must keep the same field order: group_id, then the start text,
				/// then the end text.
				/// </summary>
				public static void Write(ReaL.Packet packet, Values arg)
				{
					ReaL.Protocol.Write(packet, arg.group_id);
					ReaL.Protocol.Write(packet, arg.start_time_dt);
					ReaL.Protocol.Write(packet, arg.end_time_dt);
				}
				public static void Read(ReaL.Packet packet, ref Values arg)
				{
					ReaL.Protocol.Read(packet, ref arg.group_id);
					ReaL.Protocol.Read(packet, ref arg.start_time_dt);
					ReaL.Protocol.Read(packet, ref arg.end_time_dt);
				}
			}
			public static List<Data.Values> list = new List<Data.Values>();
			public static Dictionary<int, Data.Values>  map = new Dictionary<int, Data.Values>();
			public Data() {}
			public static void Add(Data.Values item)
			{
				list.Add(item);
				// map is keyed by group_id, so a repeated group_id keeps only the later row in map
				// while list holds both.
				map[item.group_id] = item;
			}
			public static void ExcelLoad(string path)
			{
				int row = 0, col = 0;
				ExcelImporter excel = new ExcelImporter();
				try
				{
					excel.Open(path);
					string[,] sheet = excel.GetSheet("Data");
					list.Clear();
					// Data starts at row index 3, which is the fourth sheet row, and stops at an
					// "EOF" or empty first cell.
					for(row = 3; row < sheet.GetLength(0); ++row) {
						col = 0;
						Data.Values arg = new Data.Values();
						if(sheet[row, 0].ToUpper() == "EOF" || sheet[row, 0].Length == 0) break;
						arg.group_id = Convert.ToInt32(sheet[row, 0]); col++;
						// Convert.ToString copies the cell text unchanged, so a time cell cannot
						// fail conversion here. Only group_id can fail, and it is reported as
						// column A.
						arg.start_time_dt = Convert.ToString(sheet[row, 1]); col++;
						arg.end_time_dt = Convert.ToString(sheet[row, 2]); col++;
						// A duplicate group_id is printed but still added.
						foreach(Data.Values prevItem in Data.list)
						{
							if(prevItem.group_id == arg.group_id)
							{
								Console.WriteLine("Data.group_id:" + prevItem.group_id + ") Duplicated!!");
							}
						}
						Data.Add(arg);
					}
				}
				catch(Exception e)
				{
					// Row and column in the message are 1-based and lettered: loop index 3 appears
					// as row:4.
					throw new Exception(" convert failure : excel(X_RaffleGroup).sheet(Data) row:" + (row+1) + " col:" + Convert.ToChar(col + (int)'A') + "\n" + e);
				}
				finally
				{
					excel.Dispose();
				}
			}
			public static void WriteFile(System.IO.Stream stream)
			{
				// Rows are written in list order into one cleared, reused packet. The stream stays
				// open.
				ReaL.Packet packet = new ReaL.Packet();
				foreach(Data.Values arg in Data.list)
				{
					packet.clear();
					arg.WritePacket(packet);
					packet.setValidPacket(false);
					stream.Write(packet.getPacketBuffer(), 0, packet.getPacketSize());
				}
			}
		}
	}
}
