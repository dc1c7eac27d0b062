/////////////////////////////////////////////
//                  X_Push.cs
using System;
using System.Collections.Generic;
using UnityEngine;
using System.IO;

namespace TBL
{
	namespace X_Push {
		/// <summary>
		/// The Loader connects the X_Push table to ReaL.ILoader. Init registers the factory and
		/// empties the table. ExcelLoad fills it from a spreadsheet, WriteFile saves list as
		/// X_Push.bytes, and ReadFile rebuilds list and map from such a byte stream.
		/// </summary>
		public class Loader : ReaL.ILoader {
			public Loader() {}
			public void Init()
			{
				// Factory.Init returns early after the first registration, so calling Init again
				// only clears the table.
				Data.Values.Factory.Init();
				TBL.X_Push.Data.list.Clear();
				TBL.X_Push.Data.map.Clear();
			}
			
			public void ExcelLoad(string path)
			{
				TBL.X_Push.Data.ExcelLoad(path);
			}
			/// <summary>
			/// CheckReplaceFile copies the temp file over fileName only when the target is missing
			/// or its bytes differ. An identical target is left untouched.
			/// </summary>
			public void CheckReplaceFile(string tempFileName, string fileName)
			{
				if(File.Exists(fileName))
				{
					bool bSame = true;
					BinaryReader br1 = new BinaryReader(File.OpenRead(fileName));
					BinaryReader br2 = new BinaryReader(File.OpenRead(tempFileName));
					// If the lengths differ, the byte loop is skipped. If they are equal, bytes
					// are compared one by one until the first mismatch or the end of the file.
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
				// The rows are written to a temp file first, so the comparison sees the whole new
				// content before the target is touched.
				string tempFileName = Path.GetTempFileName();
				FileStream fs = new FileStream(tempFileName, FileMode.Create);
				TBL.X_Push.Data.WriteFile(fs);
				fs.Close();
				// Appending a backslash makes GetDirectoryName return the path itself: "C:\out"
				// becomes "C:\out\", which yields "C:\out", so the target is
				// "C:\out\X_Push.bytes".
				CheckReplaceFile(tempFileName, Path.GetDirectoryName(path + "\\") +  "\\X_Push" + ".bytes");
				File.Delete(tempFileName);
			}
			public string GetFileName() {
				return "X_Push";
			}
			public void ReadFile(System.IO.Stream stream, string language)
			{
				if(language.Length > 0){
				}
				// Reads come in chunks of at most 1024 bytes. packetBuffer collects them and hands
				// back each complete packet, so a packet may span several chunks.
				byte[] buf = new byte[1024 * 1];
				ReaL.Packet packet = new ReaL.Packet();
				ReaL.PacketBuffer packetBuffer = new ReaL.PacketBuffer();
				packetBuffer.Init();
				
				// Starting readCount at 1 makes the loop run at least once. A Read that returns 0
				// at the end of the stream ends the loop.
				int readCount = 1;
				while(readCount > 0)
				{
					try {
						readCount = stream.Read(buf, 0, buf.GetLength(0));
						packetBuffer.addBuffer(buf, readCount);
						while(packetBuffer.readPacket(ref packet))
						{
							ReaL.Protocol protocol = ReaL.ProtocolBroker.createProtocol(packet);
							// A null protocol stops packet extraction for the current chunk only;
							// the outer loop goes on reading.
							if(protocol == null)
							{
								break;
							}
							// Only the "TBL.X_Push.Data" id is added; any other id falls through
							// the switch and is dropped.
							switch(protocol.repository_id())
							{
							case "TBL.X_Push.Data":
								TBL.X_Push.Data.Add((TBL.X_Push.Data.Values)protocol);
								break;
							}
						}
					}
					catch(Exception e) 
					{
						// Any exception is logged and ends the read. Rows already added remain in
						// list and map.
						Console.WriteLine(e.ToString());
						readCount = 0;
					}
				}
				// The caller's stream is closed here.
				stream.Close();
			}
		}
		public class Data {
			[System.Serializable]
			public class Values : ReaL.Protocol
			{
				public int id;
				public int type;
				public int date1;
				public int date2;
				public int content1;
				public int content2;
				public int content3;
				public int time1;
				public int time2;
				public Values() {}
				public override ReaL.Protocol Create () { return new Data.Values(); }
				public override string repository_id() { return "TBL.X_Push.Data"; }
				public override void Init() { Init(this); }
				public static void Init(Data.Values self) {
					self.id = 0;
					self.type = 0;
					self.date1 = 0;
					self.date2 = 0;
					self.content1 = 0;
					self.content2 = 0;
					self.content3 = 0;
					self.time1 = 0;
					self.time2 = 0;
				}
				public class Factory : ReaL.ProtocolFactory
				{
					public Factory() {}
					public static void Init() {
						if (selfInstance != null) return;
						selfInstance = (Data.Values.Factory)ReaL.ProtocolBroker.registProtocolFactory("X_Push", 0, new Data.Values.Factory());
					}
					public static Data.Values.Factory Instance()
					{
						return selfInstance;
					}
					public override string repository_id() { return "TBL.X_Push.Data"; }
					public override ReaL.Protocol Create() { return new Data.Values(); }
					public static Data.Values.Factory selfInstance = null;
				}
				public override ReaL.ProtocolFactory factoryObject() { return Data.Values.Factory.Instance(); }
				public void CopyFrom(Values arg) {
					id = arg.id;
					type = arg.type;
					date1 = arg.date1;
					date2 = arg.date2;
					content1 = arg.content1;
					content2 = arg.content2;
					content3 = arg.content3;
					time1 = arg.time1;
					time2 = arg.time2;
				}
				public bool Compare(Values arg) {
					bool ret = true;
					ret &= id == arg.id;
					ret &= type == arg.type;
					ret &= date1 == arg.date1;
					ret &= date2 == arg.date2;
					ret &= content1 == arg.content1;
					ret &= content2 == arg.content2;
					ret &= content3 == arg.content3;
					ret &= time1 == arg.time1;
					ret &= time2 == arg.time2;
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
				public static void Write(ReaL.Packet packet, Values arg)
				{
					ReaL.Protocol.Write(packet, arg.id);
					ReaL.Protocol.Write(packet, arg.type);
					ReaL.Protocol.Write(packet, arg.date1);
					ReaL.Protocol.Write(packet, arg.date2);
					ReaL.Protocol.Write(packet, arg.content1);
					ReaL.Protocol.Write(packet, arg.content2);
					ReaL.Protocol.Write(packet, arg.content3);
					ReaL.Protocol.Write(packet, arg.time1);
					ReaL.Protocol.Write(packet, arg.time2);
				}
				public static void Read(ReaL.Packet packet, ref Values arg)
				{
					ReaL.Protocol.Read(packet, ref arg.id);
					ReaL.Protocol.Read(packet, ref arg.type);
					ReaL.Protocol.Read(packet, ref arg.date1);
					ReaL.Protocol.Read(packet, ref arg.date2);
					ReaL.Protocol.Read(packet, ref arg.content1);
					ReaL.Protocol.Read(packet, ref arg.content2);
					ReaL.Protocol.Read(packet, ref arg.content3);
					ReaL.Protocol.Read(packet, ref arg.time1);
					ReaL.Protocol.Read(packet, ref arg.time2);
				}
			}
			public static List<Data.Values> list = new List<Data.Values>();
			public static Dictionary<int, Data.Values>  map = new Dictionary<int, Data.Values>();
			public Data() {}
			/// <summary>
			/// map is keyed by id. If an id repeats, both rows stay in list and the later one wins
			/// in map.
			/// </summary>
			public static void Add(Data.Values item)
			{
				list.Add(item);
				map[item.id] = item;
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
					for(row = 3; row < sheet.GetLength(0); ++row) {
						col = 0;
						Data.Values arg = new Data.Values();
						// Rows start at index 3. A first cell of "EOF" in any case, or an empty
						// first cell, ends the load.
						if(sheet[row, 0].ToUpper() == "EOF" || sheet[row, 0].Length == 0) break;
						arg.id = Convert.ToInt32(sheet[row, 0]); col++;
						arg.type = Convert.ToInt32(sheet[row, 1]); col++;
						arg.date1 = Convert.ToInt32(sheet[row, 2]); col++;
						arg.date2 = Convert.ToInt32(sheet[row, 3]); col++;
						arg.content1 = Convert.ToInt32(sheet[row, 4]); col++;
						arg.content2 = Convert.ToInt32(sheet[row, 5]); col++;
						arg.content3 = Convert.ToInt32(sheet[row, 6]); col++;
						arg.time1 = Convert.ToInt32(sheet[row, 7]); col++;
						// col now equals the number of converted cells, so a failure at time2
						// reports column I.
						arg.time2 = Convert.ToInt32(sheet[row, 8]); col++;
						// A duplicate id is only printed; the row is still added.
						foreach(Data.Values prevItem in Data.list)
						{
							if(prevItem.id == arg.id)
							{
								Console.WriteLine("Data.id:" + prevItem.id + ") Duplicated!!");
							}
						}
						Data.Add(arg);
					}
				}
				catch(Exception e)
				{
					// The message reports row+1 and a column letter taken from col, with the
					// original exception text appended.
					throw new Exception(" convert failure : excel(X_Push).sheet(Data) row:" + (row+1) + " col:" + Convert.ToChar(col + (int)'A') + "\n" + e);
				}
				finally
				{
					excel.Dispose();
				}
			}
			public static void WriteFile(System.IO.Stream stream)
			{
				ReaL.Packet packet = new ReaL.Packet();
				// Each row is serialized into the cleared, reused packet and appended to the
				// stream in list order.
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
