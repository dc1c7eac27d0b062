/*
 * Holds the drop-item table rows in memory and moves them between a spreadsheet and a packet
 * stream. ExcelLoad turns each row of the "Data" sheet into a Values object and passes it to Add,
 * which appends it to list and indexes it in map by id. WriteFile later serializes every entry of
 * list as its own packet. Values holds the five integer columns and writes and reads them in one
 * fixed order. Its Factory registers with ProtocolBroker under the same repository id, so packets
 * tagged with that id can be rebuilt as Values.
 */
using System;
using System.Collections.Generic;
using ReaL;


namespace TBL.X_DropItem
{
	public class Data {
		[System.Serializable]
	public class Values : ReaL.Protocol {
		public Values() {
		}
		public override ReaL.Protocol Create() {
			return new Data.Values();
		}
		public override string repository_id() {
			return "TBL.X_DropItem.Data";
		}
		public int			id;
		public int			drop_group_id;
		public int			item_id;
		public int			item_num;
		public int			drop_pro;

		public override void Init() {
			Data.Values.Init( this ); 
		}
		public static void Init(Data.Values self) {
			
			self.id			 = 0	;
			self.drop_group_id			 = 0	;
			self.item_id			 = 0	;
			self.item_num			 = 0	;
			self.drop_pro			 = 0	;
		}
		public override ReaL.ProtocolFactory factoryObject() {
			return Data.Values.Factory.Instance();
		}
		public void CopyFrom( Data.Values arg ) {
			id		= arg.id			;
			drop_group_id		= arg.drop_group_id			;
			item_id		= arg.item_id			;
			item_num		= arg.item_num			;
			drop_pro		= arg.drop_pro			;
		}
		/// <summary>
		/// Uses &amp;= rather than &amp;&amp; so that every field is checked. The result is true
		/// only when all five fields match.
		/// </summary>
		public bool Compare( Data.Values arg ) {
			bool compare_result = true;
			compare_result &= id == arg.id;
			compare_result &= drop_group_id == arg.drop_group_id;
			compare_result &= item_id == arg.item_id;
			compare_result &= item_num == arg.item_num;
			compare_result &= drop_pro == arg.drop_pro;
			return compare_result;
		}
        /// <summary>
        /// The base Protocol part goes into the packet first, then the five fields through the
        /// static Write.
        /// </summary>
        public override void WritePacket(ReaL.Packet packet) {
			ReaL.Protocol.Write(packet, this);
			Write(packet, this);
		}
		public override void ReadPacket(ReaL.Packet packet) {
			Data.Values self = this;
			Read(packet, ref self);
		}
		public static void Write(ReaL.Packet packet, Data.Values arg) {
			ReaL.Protocol.Write(packet, arg.id);
			ReaL.Protocol.Write(packet, arg.drop_group_id);
			ReaL.Protocol.Write(packet, arg.item_id);
			ReaL.Protocol.Write(packet, arg.item_num);
			ReaL.Protocol.Write(packet, arg.drop_pro);
		}
		public static void Read(ReaL.Packet packet, ref Data.Values arg) {
			ReaL.Protocol.Read(packet, ref arg.id);
			ReaL.Protocol.Read(packet, ref arg.drop_group_id);
			ReaL.Protocol.Read(packet, ref arg.item_id);
			ReaL.Protocol.Read(packet, ref arg.item_num);
			ReaL.Protocol.Read(packet, ref arg.drop_pro);
		}
		public class Factory : ReaL.ProtocolFactory {

			public override string repository_id() {
				return "TBL.X_DropItem.Data";
			}
			public override ReaL.Protocol Create() {
				return new Data.Values();
			}
			public static void Init( ) {
				// Only the first call registers a factory, and later calls return at once.
				// Instance returns null until this has run.
				if (null != selfInstance) {
					return;
				}
				selfInstance = (Factory)ReaL.ProtocolBroker.registProtocolFactory( "X_DropItem", 0, new Factory() );
			}
			public static Factory Instance() {
				return selfInstance;
			}
			public static Factory selfInstance = null;
		}
	}
		public static List<Values> list = new List<Values>();
		public static Dictionary<int, Values> map = new Dictionary<int, Values>();

		/// <summary>
		/// A repeated id is appended to list a second time, while map keeps only the latest item
		/// for that id.
		/// </summary>
		public static void Add(Values item) {
			list.Add( item );
			map[ item.id ] = item;
		}
		
		
		public static void ExcelLoad(string path) {
			int line = 0;
			int col = 0;
			ExcelImporter importer = new ExcelImporter();
			try {
				importer.Open(path);
				string[,] sheet = importer.GetSheet("Data");
				list.Clear();
 
				// Rows 0 to 2 are skipped. An id cell reading "EOF" in any letter case, or an
				// empty id cell, ends the table early.
				for (line = 3; line < sheet.GetLength(0); ++line) {
					Values value = new Values();
					col = 0;

					if (sheet[line, 0].ToUpper() == "EOF" ||  sheet[line, 0].Length == 0)
						break;
				
					value.id = System.Convert.ToInt32(sheet[line, 0]);
					++col;
					value.drop_group_id = System.Convert.ToInt32(sheet[line, 1]);
					++col;
					value.item_id = System.Convert.ToInt32(sheet[line, 2]);
					++col;
					value.item_num = System.Convert.ToInt32(sheet[line, 3]);
					++col;
					value.drop_pro = System.Convert.ToInt32(sheet[line, 4]);
					++col;

					foreach (Values d in list) {
						if (d.id == value.id) 							System.Console.WriteLine("Data.id:" + d.id + ") Duplicated!!");
					}

					Add(value);
				}
				
				} catch (Exception e) {
					throw new Exception(
						" convert failure : excel(X_DropItem).sheet(Data) row:" + (line + 1) + " col:" + System.Convert.ToChar(col + 65) + 
						"\n" + e.ToString()
					);
				} finally {
					importer.Dispose();
				}
		}
		public static void WriteFile(System.IO.Stream stream) {
			ReaL.Packet packet = new ReaL.Packet();
			// Each row becomes one packet. The single Packet object is cleared before every row so
			// that rows do not run together.
			foreach (Values d in list) {
				packet.clear();
				d.WritePacket(packet);
				packet.setValidPacket(false);
				stream.Write(packet.getPacketBuffer(), 0, packet.getPacketSize());
			}
		}
	}
}
