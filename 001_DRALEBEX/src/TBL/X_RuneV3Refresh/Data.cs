/*
 * Parses the Data sheet of a spreadsheet into Values records held in two static collections: list
 * in sheet order and map keyed by Time. ExcelLoad converts the rows and passes each one to Add,
 * and WriteFile serializes every record in list as consecutive packets. Values defines its packet
 * layout through a matched Write and Read pair. Its nested Factory registers one instance with
 * ReaL.ProtocolBroker.
 */
namespace TBL.X_RuneV3Refresh {

	public class Data {
		[System.Serializable]
		public class Values : ReaL.Protocol {
			public int Time;
			public int refresh_cost;
			public int refresh_cost_item_id;
			public int refresh_cost_item_count;

			public Values() {
			}

			public override ReaL.Protocol Create() {
				return new TBL.X_RuneV3Refresh.Data.Values();
			}
			public override string repository_id() {
				return "TBL.X_RuneV3Refresh.Data";
			}
				
			public override void Init() {
				Init(this);
			}

			public static void Init(Data.Values self) {
				self.Time = 0;
				self.refresh_cost = 0;
				self.refresh_cost_item_id = 0;
				self.refresh_cost_item_count = 0;
			}

			public override ReaL.ProtocolFactory factoryObject() {
				return Factory.Instance();
			}

			public void CopyFrom(Data.Values arg) {
				this.Time = arg.Time;
				this.refresh_cost = arg.refresh_cost;
				this.refresh_cost_item_id = arg.refresh_cost_item_id;
				this.refresh_cost_item_count = arg.refresh_cost_item_count;
			}

			/// <summary>
			/// The &amp;= form does not short-circuit, so all four fields are always compared; the
			/// result is true only when every one matches.
			/// </summary>
			public bool Compare(Data.Values arg) {
				bool global_compare_flag = true;
				global_compare_flag &= this.Time == arg.Time;
				global_compare_flag &= this.refresh_cost == arg.refresh_cost;
				global_compare_flag &= this.refresh_cost_item_id == arg.refresh_cost_item_id;
				global_compare_flag &= this.refresh_cost_item_count == arg.refresh_cost_item_count;
				return global_compare_flag;
			}
			
			public override void WritePacket(ReaL.Packet packet) {
				// The cast makes overload resolution pick the base ReaL.Protocol overload, so the
				// base part is written first. The field order in the Write below must match Read,
				// or values shift into the wrong fields.
				Write(packet, (ReaL.Protocol)this);
				Write(packet, this);
			}

			public override void ReadPacket(ReaL.Packet packet) {
				// A class's this cannot be passed by ref, so a local holding the same reference is
				// used and Read fills this object in place.
				Data.Values info = this;
				Read(packet, ref info);
			}
			
			public static void Write(ReaL.Packet packet, Data.Values arg) {
				Write(packet, arg.Time);
				Write(packet, arg.refresh_cost);
				Write(packet, arg.refresh_cost_item_id);
				Write(packet, arg.refresh_cost_item_count);
			}

			public static void Read(ReaL.Packet packet, ref Data.Values arg) {
				Read(packet, ref arg.Time);
				Read(packet, ref arg.refresh_cost);
				Read(packet, ref arg.refresh_cost_item_id);
				Read(packet, ref arg.refresh_cost_item_count);
			}

			public class Factory : ReaL.ProtocolFactory {
				public Factory() {
				}
				public static void Init() {
					if (selfInstance != null) return;
					selfInstance = (TBL.X_RuneV3Refresh.Data.Values.Factory) ReaL.ProtocolBroker.registProtocolFactory("X_RuneV3Refresh", 0, new TBL.X_RuneV3Refresh.Data.Values.Factory());
				}
				public static TBL.X_RuneV3Refresh.Data.Values.Factory Instance() {
					return selfInstance;
				}
				
				public override string repository_id() {
					return "TBL.X_RuneV3Refresh.Data";
				}
				public override ReaL.Protocol Create() {
					return new TBL.X_RuneV3Refresh.Data.Values();
				}

				public static Factory selfInstance = null;
			} // class Factory
		} //class Values
		public static System.Collections.Generic.List<Data.Values> list = new System.Collections.Generic.List<Data.Values>();
		public static System.Collections.Generic.Dictionary<int, Data.Values> map = new System.Collections.Generic.Dictionary<int, Data.Values>();

		public static void Add(Data.Values item) {
			list.Add(item);
			// Indexer assignment overwrites, so when two rows share a Time, list keeps both and
			// map keeps the later one.
			map[item.Time] = item;
		}

		public static void ExcelLoad(string path) {
			int row = 0;
			int col = 0;
			ExcelImporter importer = new ExcelImporter();

			
			try {
				importer.Open(path);
				string[,] sheet = importer.GetSheet("Data");

				// Only list is emptied here, so map keeps earlier entries whose Time does not
				// reappear in this load.
				list.Clear();
				// Row indexes 0 to 2 are skipped. Reading ends at the last row, at a first cell
				// reading EOF in any letter case, or at an empty first cell.
				for (row = 3; row < sheet.GetLength(0); ++row) {
					Data.Values info = new Data.Values();
					col = 0;

					if (sheet[row, 0].ToUpper() == "EOF" || sheet[row, 0].Length == 0) break;

					info.Time = System.Convert.ToInt32(sheet[row, 0]);
					// col advances only after a successful conversion, so on failure it still
					// holds the failing column. Text that is not a whole number throws
					// FormatException, which is caught below.
					col++;
					info.refresh_cost = System.Convert.ToInt32(sheet[row, 1]);
					col++;
					info.refresh_cost_item_id = System.Convert.ToInt32(sheet[row, 2]);
					col++;
					info.refresh_cost_item_count = System.Convert.ToInt32(sheet[row, 3]);
					col++;

					foreach(Data.Values already in list) {
						if (already.Time == info.Time) {
							System.Console.WriteLine("Data.Time:" + already.Time.ToString() + ") Duplicated!!");
						}
					}
					Add(info);
				}
			} catch (System.Exception e) {
				// Reports a 1-based row and a column letter: row index 5 with col 2 gives row:6
				// col:C.
				throw new System.Exception(" convert failure : excel(X_RuneV3Refresh).sheet(Data) row:" + (row+1).ToString() + " col:" + System.Convert.ToChar(col+65) + "\n" + e.ToString());
			} finally {
				importer.Dispose();
			}
		}

		public static void WriteFile(System.IO.Stream stream) {
			ReaL.Packet packet = new ReaL.Packet();
			foreach (TBL.X_RuneV3Refresh.Data.Values item in list) {
				packet.clear();
				item.WritePacket(packet);

				packet.setValidPacket(false);
				stream.Write(packet.getPacketBuffer(), 0, packet.getPacketSize());
			}
		}
	}
}
