/*
 * Holds the rows of the X_RaffleItem table as Data.Values records of seven integers, kept in a
 * static list and in a map keyed by id. ExcelLoad fills them from the sheet named Data. WriteFile
 * serialises list through ReaL packets, one record per packet. Values carries matching Write and
 * Read methods so the same field order is used both ways. Factory.Instance, and so factoryObject,
 * return null until Factory.Init has run.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ReaL;

namespace TBL.X_RaffleItem {
	public class Data {
		/// <summary>
		/// One table row. Write, Read, Init, CopyFrom, Compare and ExcelLoad each list the fields
		/// in the same order, so a new field has to be added to all of them. Write and Read must
		/// agree, or every later field is read shifted.
		/// </summary>
		[System.SerializableAttribute]
		public class Values : ReaL.Protocol {
			public int id =  0;
			public int group_id =  0;
			public int position =  0;
			public int item_id =  0;
			public int item_count =  0;
			public int weight =  0;
			public int background =  0;
			public Values() {}

			public override ReaL.Protocol Create() {
				return new Data.Values();
			}
			public override string repository_id() {
				return "TBL.X_RaffleItem.Data";
			}
			public override void Init() {
				Init( this );
			}
			public static void Init(Data.Values self) {
				self.id =  0; 
				self.group_id =  0; 
				self.position =  0; 
				self.item_id =  0; 
				self.item_count =  0; 
				self.weight =  0; 
				self.background =  0; 
			}

			public override ReaL.ProtocolFactory factoryObject() {
				return Data.Values.Factory.Instance();
			}
			public class Factory : ReaL.ProtocolFactory {
				/// <summary>
				/// Set by Init, which returns early once it is set, so repeated Init calls register
				/// the factory with ProtocolBroker only once.
				/// </summary>
				public static Data.Values.Factory selfInstance = null;

				public Factory() {}

				public static void Init() {
					if( selfInstance != null ) return;
					selfInstance = (Data.Values.Factory)ReaL.ProtocolBroker.registProtocolFactory("X_RaffleItem", 0, new Data.Values.Factory() );
				}

				public static Data.Values.Factory Instance() {
					return selfInstance;
				}
				public override string repository_id() {
					return "TBL.X_RaffleItem.Data";
				}
				public override ReaL.Protocol Create() {
					return new Data.Values();
				}
			}

			public void CopyFrom(Data.Values arg) {
				id = arg.id;
				group_id = arg.group_id;
				position = arg.position;
				item_id = arg.item_id;
				item_count = arg.item_count;
				weight = arg.weight;
				background = arg.background;
			}
			/// <summary>
			/// Uses &amp;= rather than &amp;&amp;, so every field is compared even after a
			/// mismatch; the result is true only when all seven fields are equal.
			/// </summary>
			public bool Compare( Data.Values arg ) {
				bool ret = true ;
				ret &= id == arg.id ;
				ret &= group_id == arg.group_id ;
				ret &= position == arg.position ;
				ret &= item_id == arg.item_id ;
				ret &= item_count == arg.item_count ;
				ret &= weight == arg.weight ;
				ret &= background == arg.background ;
				return ret;
			}
			public override void WritePacket(ReaL.Packet packet) {
				// Writes the Protocol part of the object, then the seven fields through the static
				// Write in declaration order.
				ReaL.Protocol.Write( packet, (ReaL.Protocol)this );
				Write( packet, this );
			}
			public override void ReadPacket(ReaL.Packet packet) {
				Data.Values self_object = this;
				Read( packet, ref self_object );
			}
			public static void Write(ReaL.Packet packet, Data.Values arg) {
				ReaL.Protocol.Write( packet, arg.id );
				ReaL.Protocol.Write( packet, arg.group_id );
				ReaL.Protocol.Write( packet, arg.position );
				ReaL.Protocol.Write( packet, arg.item_id );
				ReaL.Protocol.Write( packet, arg.item_count );
				ReaL.Protocol.Write( packet, arg.weight );
				ReaL.Protocol.Write( packet, arg.background );
			}
			public static void Read(ReaL.Packet packet, ref Data.Values arg) {
				ReaL.Protocol.Read( packet, ref arg.id);
				ReaL.Protocol.Read( packet, ref arg.group_id);
				ReaL.Protocol.Read( packet, ref arg.position);
				ReaL.Protocol.Read( packet, ref arg.item_id);
				ReaL.Protocol.Read( packet, ref arg.item_count);
				ReaL.Protocol.Read( packet, ref arg.weight);
				ReaL.Protocol.Read( packet, ref arg.background);
			}
		}// class Values

		public static List<Data.Values> list = new List<Data.Values>();
		public static Dictionary<int, Data.Values> map = new Dictionary<int, Data.Values>();

		public static void Add( Data.Values item ) {
			list.Add( item );
			// The indexer overwrites, so with duplicate ids list keeps both rows while map keeps
			// the last one added.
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

				// Data rows begin at index 3; indices 0 to 2 of the sheet are never read as
				// records.
				row = 3;
				for(;row < t.GetLength(0); ++row)
				{ // row 為 sheet 中的row
					Data.Values u = new Data.Values();
					col = 0;

					// ToUpper makes the check case-insensitive, so "eof" or "Eof" also ends the
					// table.
					if(t[row,0].ToUpper() == "EOF" || t[row,0].Length == 0)
					{ // 如果第一個欄位為EOF 或是 長度為0，就跳出..
						break;
					}

					// Each conversion is followed by col++, so when a conversion throws, col holds
					// the index of the failing cell. A blank cell fails here because
					// Convert.ToInt32 rejects an empty string.
					u.id =  System.Convert.ToInt32 ( t[row, 0]);col++;
					u.group_id =  System.Convert.ToInt32 ( t[row, 1]);col++;
					u.position =  System.Convert.ToInt32 ( t[row, 2]);col++;
					u.item_id =  System.Convert.ToInt32 ( t[row, 3]);col++;
					u.item_count =  System.Convert.ToInt32 ( t[row, 4]);col++;
					u.weight =  System.Convert.ToInt32 ( t[row, 5]);col++;
					u.background =  System.Convert.ToInt32 ( t[row, 6]);col++;
					// Duplicates are only reported on the console; the row is still added.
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
				// row+1 and col+65 turn indices into sheet coordinates: a bad group_id at row
				// index 5 fails with col at 1 and reports row:6 col:B.
				throw( new Exception(" convert failure : excel(X_RaffleItem).sheet(Data) row:" + (row+1) + " col:" + Convert.ToChar(col+65) + "\n" + e.ToString() ) );
			}
			finally {
				importer.Dispose();
			}
		}

		public static void WriteFile(System.IO.Stream stream) {
			ReaL.Packet packet = new ReaL.Packet();
			foreach( Data.Values value in Data.list ) {
				// The one packet is cleared before each record, so each write carries only that
				// record.
				packet.clear();
				value.WritePacket(packet);
				packet.setValidPacket( false );
				stream.Write( packet.getPacketBuffer(), 0, packet.getPacketSize() );
			}
		}
	}// class Data

}// namespace TBL.X_RaffleItem
