/*
 * Converts the X_RaffleItemController table between its Excel sheet, the
 * X_RaffleItemController.bytes packet file, and in-memory records keyed by group_id, each holding
 * a start and end time kept as text. Loader drives it: Init registers the factory and empties list
 * and map, then ExcelLoad or ReadFile fills them. WriteFile serialises list to a temporary file
 * and copies it over the target only when the bytes differ. ReadFile turns each packet back into a
 * record through ProtocolBroker and keeps only those whose repository_id is this table's.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ReaL;

namespace TBL.X_RaffleItemController {
	public class Loader : ReaL.ILoader {
		public Loader() {}

		/// <summary>
		/// Call before loading, so the factory is registered and records from any earlier load are
		/// dropped.
		/// </summary>
		public void Init() {
			Data.Values.Factory.Init();
			Data.list.Clear();
			Data.map.Clear();
		}
		public void ExcelLoad(string path) {
			Data.ExcelLoad( path );
		}
		/// <summary>
		/// The target is overwritten only when it is missing or differs in length or any byte, so
		/// an unchanged table leaves the file's timestamp alone.
		/// </summary>
		public void CheckReplaceFile(string tempFileName, string fileName) {
			if( System.IO.File.Exists(fileName)) {
				bool isSame = true;
				BinaryReader befReader = new BinaryReader(File.OpenRead(fileName));
				BinaryReader aftReader = new BinaryReader(File.OpenRead(tempFileName));
				 // Lengths are checked first and only equal lengths reach the byte loop, so a
				 // 10-byte file against a 12-byte one is replaced without reading any byte.
				 if (befReader.BaseStream.Length != aftReader.BaseStream.Length) {
					 isSame = false;
				 }
				 // The loop ends at the end of the existing file; since the lengths matched, the
				 // temporary file ends at the same point.
				 while (isSame && befReader.BaseStream.Length > befReader.BaseStream.Position) {
					 if (befReader.ReadByte() != aftReader.ReadByte()) {
						 isSame = false;
						break;
					 }
				 }
				 befReader.BaseStream.Close();
				 aftReader.BaseStream.Close();
 
				 if (!isSame) {
					 File.Copy(tempFileName,fileName,true);
				 }
			}else {
				File.Copy(tempFileName,fileName,true);
			}
		}
		public void WriteFile(string path) {
			// The table is written to a temporary file first, so CheckReplaceFile can compare the
			// whole new content against the existing file.
			string fileName = Path.GetTempFileName();
			System.IO.FileStream stream = new System.IO.FileStream( fileName, FileMode.Create );
			Data.WriteFile( stream );
			stream.Close();

			// Appending a separator makes GetDirectoryName return path itself, so path names the
			// output directory: C:\out gives C:\out\X_RaffleItemController.bytes.
			CheckReplaceFile( fileName, Path.GetDirectoryName( path + "\\" ) + "\\X_RaffleItemController.bytes" );
			File.Delete( fileName );
		}

		public string GetFileName() {
			return "X_RaffleItemController";
		}

		public void ReadFile(System.IO.Stream stream, string language) {
			if( language.Length > 0 ) {
			}
			// Bytes are fed to PacketBuffer in chunks of up to 1024, and the inner loop takes
			// packets out of it for as long as readPacket returns true.
			System.Byte[] buffer = new System.Byte[1024];
			ReaL.Packet packet = new ReaL.Packet();
			ReaL.PacketBuffer packetBuffer = new ReaL.PacketBuffer();
			packetBuffer.Init();

			int readLength = 1;
			// readLength starts at 1 only to enter the loop; a read of 0 bytes at the end of the
			// stream ends it after that empty chunk is passed to addBuffer.
			while( readLength > 0 ) {
				try {
					readLength = stream.Read( buffer, 0, buffer.GetLength(0) );
					packetBuffer.addBuffer( buffer, readLength );
					while( packetBuffer.readPacket( ref packet ) ) {
						ReaL.Protocol protocol = ReaL.ProtocolBroker.createProtocol(packet);
						// A null protocol stops only this chunk's packet loop; the outer loop
						// keeps reading the stream.
						if( protocol == null ) {
							break;
						}

						switch(protocol.repository_id())
						{
							// This string must equal repository_id() of Data.Values; packets of
							// other types fall through and are dropped.
							case "TBL.X_RaffleItemController.Data" :
								Data.Add((Data.Values)protocol);
								break;
						}
					}
				}
				catch( Exception e ) {
					// Any exception is logged and ends reading; records already added stay in list
					// and map.
					Console.WriteLine(e.ToString());
					readLength = 0;
				}
			}
			stream.Close();
		}
	} // class Loader

}// namespace TBL.X_RaffleItemController
namespace TBL.X_RaffleItemController {
	public class Data {
		[System.SerializableAttribute]
		public class Values : ReaL.Protocol {
			public int group_id =  0;
			public string start_time_dt = string.Empty;
			public string end_time_dt = string.Empty;
			public Values() {}

			public override ReaL.Protocol Create() {
				return new Data.Values();
			}
			public override string repository_id() {
				return "TBL.X_RaffleItemController.Data";
			}
			public override void Init() {
				Init( this );
			}
			public static void Init(Data.Values self) {
				self.group_id =  0; 
				self.start_time_dt = string.Empty; 
				self.end_time_dt = string.Empty; 
			}

			public override ReaL.ProtocolFactory factoryObject() {
				return Data.Values.Factory.Instance();
			}
			public class Factory : ReaL.ProtocolFactory {
				public static Data.Values.Factory selfInstance = null;

				public Factory() {}

				public static void Init() {
					if( selfInstance != null ) return;
					selfInstance = (Data.Values.Factory)ReaL.ProtocolBroker.registProtocolFactory("X_RaffleItemController", 0, new Data.Values.Factory() );
				}

				public static Data.Values.Factory Instance() {
					return selfInstance;
				}
				public override string repository_id() {
					return "TBL.X_RaffleItemController.Data";
				}
				public override ReaL.Protocol Create() {
					return new Data.Values();
				}
			}

			public void CopyFrom(Data.Values arg) {
				group_id = arg.group_id;
				start_time_dt = arg.start_time_dt;
				end_time_dt = arg.end_time_dt;
			}
			public bool Compare( Data.Values arg ) {
				bool ret = true ;
				ret &= group_id == arg.group_id ;
				ret &= start_time_dt == arg.start_time_dt ;
				ret &= end_time_dt == arg.end_time_dt ;
				return ret;
			}
			public override void WritePacket(ReaL.Packet packet) {
				ReaL.Protocol.Write( packet, (ReaL.Protocol)this );
				Write( packet, this );
			}
			public override void ReadPacket(ReaL.Packet packet) {
				Data.Values self_object = this;
				Read( packet, ref self_object );
			}
			public static void Write(ReaL.Packet packet, Data.Values arg) {
				ReaL.Protocol.Write( packet, arg.group_id );
				ReaL.Protocol.Write( packet, arg.start_time_dt );
				ReaL.Protocol.Write( packet, arg.end_time_dt );
			}
			public static void Read(ReaL.Packet packet, ref Data.Values arg) {
				ReaL.Protocol.Read( packet, ref arg.group_id);
				ReaL.Protocol.Read( packet, ref arg.start_time_dt);
				ReaL.Protocol.Read( packet, ref arg.end_time_dt);
			}
		}// class Values

		public static List<Data.Values> list = new List<Data.Values>();
		public static Dictionary<int, Data.Values> map = new Dictionary<int, Data.Values>();

		public static void Add( Data.Values item ) {
			list.Add( item );
			// map is keyed by group_id, so a repeated group_id keeps the last row in map and every
			// row in list.
			map[item.group_id] = item;
		}

		public static void ExcelLoad( string path ) {
			int row = 0;
			int col = 0;
			ExcelImporter importer = new ExcelImporter();
			try 
			{
				importer.Open( path );
				string[,] t = importer.GetSheet("Data");
				list.Clear();

				row = 3;
				for(;row < t.GetLength(0); ++row)
				{ // row 為 sheet 中的row
					Data.Values u = new Data.Values();
					col = 0;

					if(t[row,0].ToUpper() == "EOF" || t[row,0].Length == 0)
					{ // 如果第一個欄位為EOF 或是 長度為0，就跳出..
						break;
					}

					u.group_id =  System.Convert.ToInt32 ( t[row, 0]);col++;
					// The times are copied as text without parsing, so any content of columns B
					// and C is accepted.
					u.start_time_dt =  System.Convert.ToString ( t[row, 1]);col++;
					u.end_time_dt =  System.Convert.ToString ( t[row, 2]);col++;
					foreach( Data.Values existing in list ) {
						if( existing.group_id == u.group_id ) {
							Console.WriteLine( "Data.group_id:" + existing.group_id.ToString() + ") Duplicated!!"); 
						}
					}
					Add( u );
				}
				
			}
			catch(Exception e)
			{
				throw( new Exception(" convert failure : excel(X_RaffleItemController).sheet(Data) row:" + (row+1) + " col:" + Convert.ToChar(col+65) + "\n" + e.ToString() ) );
			}
			finally {
				importer.Dispose();
			}
		}

		public static void WriteFile(System.IO.Stream stream) {
			ReaL.Packet packet = new ReaL.Packet();
			foreach( Data.Values value in Data.list ) {
				packet.clear();
				value.WritePacket(packet);
				packet.setValidPacket( false );
				stream.Write( packet.getPacketBuffer(), 0, packet.getPacketSize() );
			}
		}
	}// class Data

}// namespace TBL.X_RaffleItemController
