/*
 * Loads and writes the X_Rank table, one Data.Values record per rank row with fifteen fields,
 * including two pairs of weekly reward id and count stored in two-element arrays. Init registers
 * the factory and empties list and map, and ExcelLoad reads the sheet named Data. WriteFile packs
 * list into X_Rank.bytes only when its bytes change, and ReadFile rebuilds records from that file.
 * Arrays are written as a length followed by their elements, so Write and Read differ from the
 * plain field-by-field pattern.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ReaL;

namespace TBL.X_Rank {
	public class Loader : ReaL.ILoader {
		public Loader() {}

		/// <summary>
		/// Run before loading so list and map start empty and the factory is registered once.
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
		/// Replaces fileName with the temporary file only when it is missing, differs in length, or
		/// differs at some byte; an identical file is left untouched.
		/// </summary>
		public void CheckReplaceFile(string tempFileName, string fileName) {
			if( System.IO.File.Exists(fileName)) {
				bool isSame = true;
				BinaryReader befReader = new BinaryReader(File.OpenRead(fileName));
				BinaryReader aftReader = new BinaryReader(File.OpenRead(tempFileName));
				 if (befReader.BaseStream.Length != aftReader.BaseStream.Length) {
					 isSame = false;
				 }
				 // The byte loop stops at the first difference; for equal files it reads both to
				 // the end.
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
			string fileName = Path.GetTempFileName();
			System.IO.FileStream stream = new System.IO.FileStream( fileName, FileMode.Create );
			Data.WriteFile( stream );
			stream.Close();

			// path is used as a directory, so D:\tbl becomes D:\tbl\X_Rank.bytes. The temporary
			// file is deleted after the compare whether or not it was copied.
			CheckReplaceFile( fileName, Path.GetDirectoryName( path + "\\" ) + "\\X_Rank.bytes" );
			File.Delete( fileName );
		}

		public string GetFileName() {
			return "X_Rank";
		}

		public void ReadFile(System.IO.Stream stream, string language) {
			if( language.Length > 0 ) {
			}
			System.Byte[] buffer = new System.Byte[1024];
			ReaL.Packet packet = new ReaL.Packet();
			ReaL.PacketBuffer packetBuffer = new ReaL.PacketBuffer();
			packetBuffer.Init();

			int readLength = 1;
			while( readLength > 0 ) {
				try {
					// Each read of up to 1024 bytes is handed to PacketBuffer; readPacket then
					// yields packets one at a time until it returns false.
					readLength = stream.Read( buffer, 0, buffer.GetLength(0) );
					packetBuffer.addBuffer( buffer, readLength );
					while( packetBuffer.readPacket( ref packet ) ) {
						ReaL.Protocol protocol = ReaL.ProtocolBroker.createProtocol(packet);
						// A null result leaves the inner loop; the outer loop still reads the next
						// chunk.
						if( protocol == null ) {
							break;
						}

						switch(protocol.repository_id())
						{
							case "TBL.X_Rank.Data" :
								Data.Add((Data.Values)protocol);
								break;
						}
					}
				}
				catch( Exception e ) {
					// Errors are logged and end the read; records added before the error are kept.
					Console.WriteLine(e.ToString());
					readLength = 0;
				}
			}
			stream.Close();
		}
	} // class Loader

}// namespace TBL.X_Rank
namespace TBL.X_Rank {
	public class Data {
		/// <summary>
		/// One rank row. week_reward_id and week_reward_count are allocated with length 2, and
		/// ExcelLoad, CopyFrom and Compare index only 0 and 1.
		/// </summary>
		[System.SerializableAttribute]
		public class Values : ReaL.Protocol {
			public int id =  0;
			public int dan =  0;
			public int name_id =  0;
			public int star_count =  0;
			public int star_protection =  0;
			public int score_for_star =  0;
			public int score_for_stay =  0;
            public string icon = string.Empty;
            public int reward_count = 0;
			public int standard_elo =  0;
			public int level_transform =  0;
			public int level =  0;
			public int[] week_reward_id = new int[2];
			public int[] week_reward_count = new int[2];
			public int reset_index_id =  0;
			public Values() {}

			public override ReaL.Protocol Create() {
				return new Data.Values();
			}
			public override string repository_id() {
				return "TBL.X_Rank.Data";
			}
			public override void Init() {
				Init( this );
			}
			public static void Init(Data.Values self) {
				self.id =  0; 
				self.dan =  0; 
				self.name_id =  0; 
				self.star_count =  0; 
				self.star_protection =  0; 
				self.score_for_star =  0; 
				self.score_for_stay =  0; 
				self.icon = string.Empty; 
                self.reward_count = 0;
				self.standard_elo =  0; 
				self.level_transform =  0; 
				self.level =  0; 
				// Init assigns fresh two-element arrays rather than clearing the old ones, so
				// arrays referenced elsewhere keep their values.
				self.week_reward_id = new int[2]; 
				self.week_reward_count = new int[2]; 
				self.reset_index_id =  0; 
			}

			public override ReaL.ProtocolFactory factoryObject() {
				return Data.Values.Factory.Instance();
			}
			public class Factory : ReaL.ProtocolFactory {
				public static Data.Values.Factory selfInstance = null;

				public Factory() {}

				public static void Init() {
					// The null check means repeated Init calls keep the factory registered first.
					if( selfInstance != null ) return;
					selfInstance = (Data.Values.Factory)ReaL.ProtocolBroker.registProtocolFactory("X_Rank", 0, new Data.Values.Factory() );
				}

				public static Data.Values.Factory Instance() {
					return selfInstance;
				}
				public override string repository_id() {
					return "TBL.X_Rank.Data";
				}
				public override ReaL.Protocol Create() {
					return new Data.Values();
				}
			}

			public void CopyFrom(Data.Values arg) {
				id = arg.id;
				dan = arg.dan;
				name_id = arg.name_id;
				star_count = arg.star_count;
				star_protection = arg.star_protection;
				score_for_star = arg.score_for_star;
				score_for_stay = arg.score_for_stay;
				icon = arg.icon;
                reward_count = arg.reward_count;
				standard_elo = arg.standard_elo;
				level_transform = arg.level_transform;
				level = arg.level;
				// Array elements are copied into this object's own arrays, so after CopyFrom the
				// two records share no array; both sides need at least two elements.
				week_reward_id [ 0 ] = arg.week_reward_id [ 0 ];
				week_reward_count [ 0 ] = arg.week_reward_count [ 0 ];
				week_reward_id [ 1 ] = arg.week_reward_id [ 1 ];
				week_reward_count [ 1 ] = arg.week_reward_count [ 1 ];
				reset_index_id = arg.reset_index_id;
			}
			public bool Compare( Data.Values arg ) {
				bool ret = true ;
				ret &= id == arg.id ;
				ret &= dan == arg.dan ;
				ret &= name_id == arg.name_id ;
				ret &= star_count == arg.star_count ;
				ret &= star_protection == arg.star_protection ;
				ret &= score_for_star == arg.score_for_star ;
				ret &= score_for_stay == arg.score_for_stay ;
				ret &= icon == arg.icon ;
                ret &= reward_count == arg.reward_count;
				ret &= standard_elo == arg.standard_elo ;
				ret &= level_transform == arg.level_transform ;
				ret &= level == arg.level ;
				// Arrays are compared element by element at indices 0 and 1, since == on the
				// arrays themselves would compare only references.
				ret &= week_reward_id [ 0 ] == arg.week_reward_id [ 0 ];
				ret &= week_reward_count [ 0 ] == arg.week_reward_count [ 0 ];
				ret &= week_reward_id [ 1 ] == arg.week_reward_id [ 1 ];
				ret &= week_reward_count [ 1 ] == arg.week_reward_count [ 1 ];
				ret &= reset_index_id == arg.reset_index_id ;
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
				ReaL.Protocol.Write( packet, arg.id );
				ReaL.Protocol.Write( packet, arg.dan );
				ReaL.Protocol.Write( packet, arg.name_id );
				ReaL.Protocol.Write( packet, arg.star_count );
				ReaL.Protocol.Write( packet, arg.star_protection );
				ReaL.Protocol.Write( packet, arg.score_for_star );
				ReaL.Protocol.Write( packet, arg.score_for_stay );
				ReaL.Protocol.Write( packet, arg.icon );
                ReaL.Protocol.Write( packet, arg.reward_count );
				ReaL.Protocol.Write( packet, arg.standard_elo );
				ReaL.Protocol.Write( packet, arg.level_transform );
				ReaL.Protocol.Write( packet, arg.level );
				// Each array is written as its Length followed by the elements; for records built
				// by this class the count is 2.
				ReaL.Protocol.Write( packet, arg.week_reward_id.Length );
				foreach( int tttt in arg.week_reward_id ) {
					ReaL.Protocol.Write( packet, tttt );
				}
				ReaL.Protocol.Write( packet, arg.week_reward_count.Length );
				foreach( int tttt in arg.week_reward_count ) {
					ReaL.Protocol.Write( packet, tttt );
				}
				ReaL.Protocol.Write( packet, arg.reset_index_id );
			}
			public static void Read(ReaL.Packet packet, ref Data.Values arg) {
				ReaL.Protocol.Read( packet, ref arg.id);
				ReaL.Protocol.Read( packet, ref arg.dan);
				ReaL.Protocol.Read( packet, ref arg.name_id);
				ReaL.Protocol.Read( packet, ref arg.star_count);
				ReaL.Protocol.Read( packet, ref arg.star_protection);
				ReaL.Protocol.Read( packet, ref arg.score_for_star);
				ReaL.Protocol.Read( packet, ref arg.score_for_stay);
				ReaL.Protocol.Read( packet, ref arg.icon);
                ReaL.Protocol.Read( packet, ref arg.reward_count);
				ReaL.Protocol.Read( packet, ref arg.standard_elo);
				ReaL.Protocol.Read( packet, ref arg.level_transform);
				ReaL.Protocol.Read( packet, ref arg.level);
				{
					// The count read from the packet decides how many elements are filled, in
					// place, into the existing arrays. A count of 2 fills both, and a count of 0
					// leaves them as they were.
					int arraySize = 0;
					ReaL.Protocol.Read( packet, ref arraySize );
					for(int i = 0; i < arraySize; ++i ) {
						ReaL.Protocol.Read( packet, ref arg.week_reward_id[i]);
					}
				}
				{
					int arraySize = 0;
					ReaL.Protocol.Read( packet, ref arraySize );
					for(int i = 0; i < arraySize; ++i ) {
						ReaL.Protocol.Read( packet, ref arg.week_reward_count[i]);
					}
				}
				// reset_index_id comes after both arrays, matching the order in Write.
				ReaL.Protocol.Read( packet, ref arg.reset_index_id);
			}
		}// class Values

		public static List<Data.Values> list = new List<Data.Values>();
		public static Dictionary<int, Data.Values> map = new Dictionary<int, Data.Values>();

		public static void Add( Data.Values item ) {
			list.Add( item );
			map[item.id] = item;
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

				// Records start at sheet row index 3, the fourth row; earlier rows are not read.
				row = 3;
				for(;row < t.GetLength(0); ++row)
				{ // row 為 sheet 中的row
					Data.Values u = new Data.Values();
					col = 0;

					if(t[row,0].ToUpper() == "EOF" || t[row,0].Length == 0)
					{ // 如果第一個欄位為EOF 或是 長度為0，就跳出..
						break;
					}

					u.id =  System.Convert.ToInt32 ( t[row, 0]);col++;
					u.dan =  System.Convert.ToInt32 ( t[row, 1]);col++;
					// name_id is read from index 3 (column D), so index 2 (column C) is not read
					// into any field.
					u.name_id =  System.Convert.ToInt32 ( t[row, 3]);col++;
					u.star_count =  System.Convert.ToInt32 ( t[row, 4]);col++;
					u.star_protection =  System.Convert.ToInt32 ( t[row, 5]);col++;
					u.score_for_star =  System.Convert.ToInt32 ( t[row, 6]);col++;
					u.score_for_stay =  System.Convert.ToInt32 ( t[row, 7]);col++;
					u.icon =  System.Convert.ToString ( t[row, 8]);col++;
					u.reward_count =  System.Convert.ToInt32 ( t[row, 9]);col++;
					u.standard_elo =  System.Convert.ToInt32 ( t[row, 10]);col++;
					u.level_transform =  System.Convert.ToInt32 ( t[row, 11]);col++;
					u.level =  System.Convert.ToInt32 ( t[row, 12]);col++;
						// The two reward pairs come from indices 13 to 16, in id, count, id, count
						// order.
						u.week_reward_id[0] =  System.Convert.ToInt32 ( t[row, 13]);col++;
					u.week_reward_count[0] =  System.Convert.ToInt32 ( t[row, 14]);col++;
						u.week_reward_id[1] =  System.Convert.ToInt32 ( t[row, 15]);col++;
					u.week_reward_count[1] =  System.Convert.ToInt32 ( t[row, 16]);col++;
					u.reset_index_id =  System.Convert.ToInt32 ( t[row, 17]);col++;
					// A repeated id is reported but still added; map then points at the later row.
					foreach( Data.Values existing in list ) {
						if( existing.id == u.id ) {
							Console.WriteLine( "Data.id:" + existing.id.ToString() + ") Duplicated!!"); 
						}
					}
					Add( u );
				}
				
			}
			catch(Exception e)
			{
				// Reports a 1-based row and a column letter derived from col: col 0 gives A and
				// col 5 gives F.
				throw( new Exception(" convert failure : excel(X_Rank).sheet(Data) row:" + (row+1) + " col:" + Convert.ToChar(col+65) + "\n" + e.ToString() ) );
			}
			finally {
				importer.Dispose();
			}
		}

		public static void WriteFile(System.IO.Stream stream) {
			ReaL.Packet packet = new ReaL.Packet();
			foreach( Data.Values value in Data.list ) {
				// Clearing before each record keeps every packet to a single record, written back
				// to back in list order.
				packet.clear();
				value.WritePacket(packet);
				packet.setValidPacket( false );
				stream.Write( packet.getPacketBuffer(), 0, packet.getPacketSize() );
			}
		}
	}// class Data

}// namespace TBL.X_Rank
