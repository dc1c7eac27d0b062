/*
 * Holds the rows of one spreadsheet sheet as Values records and moves them between three forms:
 * cells read by ExcelLoad, the shared static list and map filled by Add, and a binary stream of
 * packets written by WriteFile. Each Values record serializes itself through Protocol, writing its
 * nine integer fields in a fixed order. Its nested Factory registers the type once with
 * ProtocolBroker, so that records can be created from packets. ExcelLoad has to run before
 * WriteFile, because WriteFile emits exactly what the list holds at that moment.
 */
using System;
using System.IO;
using System.Collections.Generic;

using ReaL;

namespace TBL.X_MysteryMall {
	public class Data {
		[Serializable]
		public new class Values : Protocol {

			public int id;
			public int item_id;
			public int item_count;
			public int buy_times;
			public int consume_item_id;
			public int consume_item_count;
			public int consume_item_discount;
			public int group_id;
			public int probability;

			public Values() : base() {
			}

			public override Protocol Create() {
				return new Values();
			}
			/// <summary>
			/// Factory.repository_id returns the same string. A reader loop that switches on this
			/// value uses it to decide which table a decoded record belongs to.
			/// </summary>
			public override string repository_id() { 
				return "TBL.X_MysteryMall.Data"; 
			}
			public override void Init() {
				Init(this);
			}
			/// <summary>
			/// Resets all nine fields to zero. The instance Init forwards here.
			/// </summary>
			static public void Init( Values self ) {
				self.id			                = 0;
				self.item_id                    = 0;
				self.item_count                 = 0;
				self.buy_times                  = 0;
				self.consume_item_id            = 0;
				self.consume_item_count         = 0;
				self.consume_item_discount      = 0;
				self.group_id                   = 0;
				self.probability                = 0;
			}
			public override ProtocolFactory factoryObject() { 
				return Values.Factory.Instance(); 
			}
			/// <summary>
			/// Copies field by field into this record, so arg must not be null. Any field added to
			/// the class has to be added here as well.
			/// </summary>
			public void CopyFrom( Values arg ) {
				this.id			                = arg.id;
				this.item_id                    = arg.item_id;
				this.item_count                 = arg.item_count;
				this.buy_times                  = arg.buy_times;
				this.consume_item_id            = arg.consume_item_id;
				this.consume_item_count         = arg.consume_item_count;
				this.consume_item_discount      = arg.consume_item_discount;
				this.group_id                   = arg.group_id;
				this.probability                = arg.probability;
			}
			/// <summary>
			/// Uses &amp;= rather than &amp;&amp; so that every field is compared. The result is
			/// true only when all nine fields match.
			/// </summary>
			public bool Compare( Values arg ) {
				bool ret = true;
				ret &= id == arg.id;
				ret &= item_id == arg.item_id;
				ret &= item_count == arg.item_count;
				ret &= buy_times == arg.buy_times;
				ret &= consume_item_id == arg.consume_item_id;
				ret &= consume_item_count == arg.consume_item_count;
				ret &= consume_item_discount == arg.consume_item_discount;
				ret &= group_id == arg.group_id;
				ret &= probability == arg.probability;
				return ret;
			}

			public override void WritePacket( Packet packet ) {
				Protocol.Write( packet, (Protocol)this );
				Write( packet, this );
			}
			public override void ReadPacket( Packet packet ) {
				Values my = this;
				Read( packet, ref my );
			}
			/// <summary>
			/// Read must list the fields in exactly the same order as this method. If the orders
			/// differ, every value after the first mismatch lands in the wrong field.
			/// </summary>
			static public void Write( Packet packet, Values arg ){
				Protocol.Write( packet, arg.id );
				Protocol.Write( packet, arg.item_id );
				Protocol.Write( packet, arg.item_count );
				Protocol.Write( packet, arg.buy_times );
				Protocol.Write( packet, arg.consume_item_id );
				Protocol.Write( packet, arg.consume_item_count );
				Protocol.Write( packet, arg.consume_item_discount );
				Protocol.Write( packet, arg.group_id );
				Protocol.Write( packet, arg.probability );
			}
			static public void Read( Packet packet, ref Values arg ){
				Protocol.Read( packet, ref arg.id );
				Protocol.Read( packet, ref arg.item_id );
				Protocol.Read( packet, ref arg.item_count );
				Protocol.Read( packet, ref arg.buy_times );
				Protocol.Read( packet, ref arg.consume_item_id );
				Protocol.Read( packet, ref arg.consume_item_count );
				Protocol.Read( packet, ref arg.consume_item_discount );
				Protocol.Read( packet, ref arg.group_id );
				Protocol.Read( packet, ref arg.probability );
			}

			public new class Factory : ProtocolFactory {
				public static Factory selfInstance = null;

				public Factory()
				:
				base()
				{
				}
				/// <summary>
				/// Registers at most once, because later calls return early. Instance() and
				/// factoryObject() return null until this has run.
				/// </summary>
				static public void Init() {
					if( selfInstance != null ) return;
						selfInstance = (Factory)ProtocolBroker.registProtocolFactory( "X_MysteryMall", 0, new Factory() );
				}
				static public Factory Instance() {
					return selfInstance;
				}
				public override string repository_id() { 
					return "TBL.X_MysteryMall.Data"; 
				}
				public override Protocol Create() { return new Values(); }
			}
		}

		/// <summary>
		/// list keeps every row in load order, duplicates included. map is keyed by id, so for a
		/// repeated id it holds the row added last.
		/// </summary>
		public static List <Values> list = new List<Values>();
		public static Dictionary<int, Values> map = new Dictionary<int, Values>();
		public static void Add(Values item) {
			list.Add(item);
			map[item.id] = item;
		}
		public static void ExcelLoad(string path) {
			int row = 0;
			int col = 0;
			ExcelImporter excel = new ExcelImporter();
			try {
				excel.Open(path);
				string[,] tbl = excel.GetSheet( "Data" );
				list.Clear();

				// Data starts at index 3, the fourth row of the sheet. Reading stops at the end of
				// the sheet, at a first cell reading EOF in any letter case, or at an empty first
				// cell.
				for( row = 3; row < tbl.GetLength( 0 ); row++ ) {
					Values item = new Values();
					if( tbl[row, 0].ToUpper() == "EOF" ) break;
					if( tbl[row, 0].Length == 0 ) break;
					col = 0;
					item.id = Convert.ToInt32(tbl[row,0] );
					col++;
					// Cell 1 is skipped: the fields come from cell 0 and cells 2 through 9.
					item.item_id = Convert.ToInt32(tbl[row,2] );
					col++;
					item.item_count = Convert.ToInt32(tbl[row,3] );
					col++;
					item.buy_times = Convert.ToInt32(tbl[row,4] );
					col++;
					item.consume_item_id = Convert.ToInt32(tbl[row,5] );
					col++;
					item.consume_item_count = Convert.ToInt32(tbl[row,6] );
					col++;
					item.consume_item_discount = Convert.ToInt32(tbl[row,7] );
					col++;
					item.group_id = Convert.ToInt32(tbl[row,8] );
					col++;
					item.probability = Convert.ToInt32(tbl[row,9] );
					col++;


					// A repeated id is only reported on the console, and the row is still added.
					foreach( Values existing in list ) if( existing.id == item.id ) Console.WriteLine( "Data.id:" + existing.id.ToString() + ") Duplicated!!" );
					Add( item );
				}
			} catch( Exception e ) {
				// Any conversion or sheet error is rethrown with a 1-based row number, so row
				// index 3 is reported as row 4. The column letter is built by adding 65 to col,
				// which turns col 0 into A.
				throw( new Exception
				( " convert failure : excel(X_MysteryMall).sheet(Data) row:" + (row+1).ToString() + " col:" + Convert.ToChar(col+65) + "\n" + e.ToString() ) );
			} finally {
				// Runs on both success and failure, so the importer is disposed either way.
				excel.Dispose();
			}
		}
		/// <summary>
		/// Each record goes out as its own packet. The shared Packet is cleared first so one
		/// record's contents do not carry into the next, and then getPacketSize bytes of its buffer
		/// are copied to the stream.
		/// </summary>
		static public void WriteFile( Stream stream ) {
			Packet packet = new Packet();
			foreach( Values data in list ) {
				packet.clear();
				data.WritePacket(packet);
				packet.setValidPacket(false);
				stream.Write( packet.getPacketBuffer(), 0, packet.getPacketSize() );
			}
		}
	}

}
