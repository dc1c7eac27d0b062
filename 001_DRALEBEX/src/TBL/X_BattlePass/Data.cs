/*
 * Holds the battle pass season table as Values rows, kept both in list in load order and in map
 * keyed by Season_ID. ExcelLoad converts the "Data" sheet of a spreadsheet cell by cell into rows
 * and adds each one. WriteFile serializes the rows into a stream for Loader.WriteFile.
 * Loader.ReadFile later rebuilds rows from those bytes and adds them here again. Values.Factory
 * has to be registered through Factory.Init before factoryObject returns anything but null.
 */
namespace TBL.X_BattlePass {
	public class Data {
		/// <summary>
		/// All rows in insertion order, duplicates included; WriteFile emits rows in this order.
		/// </summary>
		public static System.Collections.Generic.List<Values>				list = new System.Collections.Generic.List<Values>();
		/// <summary>
		/// Rows by Season_ID; a repeated id leaves only the last added row here.
		/// </summary>
		public static System.Collections.Generic.Dictionary<int, Values>	map = new System.Collections.Generic.Dictionary<int, Values>();

		/// <summary>
		/// One season row of nineteen fields, all ints except the two date strings. There are no
		/// arrays, so the packet layout is fixed.
		/// </summary>
		[System.Serializable]
		public class Values: ReaL.Protocol {
			public int				Season_ID;
			/// <summary>
			/// An int filled with ToInt32, so its cell must hold a number.
			/// </summary>
			public int				Season_Name;
			/// <summary>
			/// Kept as the raw cell text; nothing here parses it as a date.
			/// </summary>
			public string			Date_start_dt = string.Empty;
			public string			Date_end_dt = string.Empty;
			public int				BattlePass_ItemID;
			public int				NormalCard_RechargeID;
			public int				SuperCard_RechargeID;
			public int				SeasonPass_RechargeID;
			public int				digital_RechargeID;
			public int				QA_Title;
			public int				QA_Context;
			public int				Buy_item_ID;
			public int				Buy_item_Count;
			public int				Reimburse_Itemtype;
			public int				Reimburse_Itemcount;
			public int				compensation_buy_consume_id;
			public int				compensation_buy_consume_count;
			public int				compensation_buy_production_id;
			public int				compensation_buy_production_count;

			public override ReaL.Protocol			Create() { return new Data.Values(); }
			/// <summary>
			/// Must equal the case label in Loader.ReadFile, which only adds a protocol to Data
			/// when this string matches.
			/// </summary>
			public override string					repository_id() { return "TBL.X_BattlePass.Data"; }
			public override void					Init() { Init(this); }
			/// <summary>
			/// Returns the row to its defaults: zero for every int and empty text for both dates.
			/// </summary>
			static public void						Init(Data.Values self) {
														self.Season_ID						 = 0;
														self.Season_Name					 = 0;
														self.Date_start_dt					 = string.Empty;
														self.Date_end_dt					 = string.Empty;
														self.BattlePass_ItemID				 = 0;
														self.NormalCard_RechargeID			 = 0;
														self.SuperCard_RechargeID			 = 0;
														self.SeasonPass_RechargeID			 = 0;
														self.digital_RechargeID				 = 0;
														self.QA_Title						 = 0;
														self.QA_Context						 = 0;
														self.Buy_item_ID					 = 0;
														self.Buy_item_Count					 = 0;
														self.Reimburse_Itemtype				 = 0;
														self.Reimburse_Itemcount			 = 0;
														self.compensation_buy_consume_id	 = 0;
														self.compensation_buy_consume_count	 = 0;
														self.compensation_buy_production_id	 = 0;
														self.compensation_buy_production_count	 = 0;
													}

			/// <summary>
			/// Returns null until Factory.Init has stored selfInstance.
			/// </summary>
			public override ReaL.ProtocolFactory	factoryObject() { return Values.Factory.Instance(); }
			public class Factory: ReaL.ProtocolFactory {
				public static Factory		selfInstance = null;
				public Factory() { }
				public static void			Init() {
												// Later calls return at once, so the factory is
												// registered under "X_BattlePass" with 0 only once
												// while selfInstance is set. Loader.Init calls this
												// before anything is loaded.
												if (selfInstance != null) { return; }
												selfInstance = (Factory)ReaL.ProtocolBroker.registProtocolFactory("X_BattlePass", 0, new Factory());
											}
				public static Factory		Instance() { return selfInstance; }
				public override string		repository_id() { return "TBL.X_BattlePass.Data"; }
				public override ReaL.Protocol	Create() { return new Data.Values(); }
			}
		
			/// <summary>
			/// A plain field copy. The two strings are assigned by reference, which leaves no
			/// shared mutable state because strings cannot be changed.
			/// </summary>
			public void							CopyFrom(Values arg) {
													Season_ID							 = arg.Season_ID;
													Season_Name							 = arg.Season_Name;
													Date_start_dt						 = arg.Date_start_dt;
													Date_end_dt							 = arg.Date_end_dt;
													BattlePass_ItemID					 = arg.BattlePass_ItemID;
													NormalCard_RechargeID				 = arg.NormalCard_RechargeID;
													SuperCard_RechargeID				 = arg.SuperCard_RechargeID;
													SeasonPass_RechargeID				 = arg.SeasonPass_RechargeID;
													digital_RechargeID					 = arg.digital_RechargeID;
													QA_Title							 = arg.QA_Title;
													QA_Context							 = arg.QA_Context;
													Buy_item_ID							 = arg.Buy_item_ID;
													Buy_item_Count						 = arg.Buy_item_Count;
													Reimburse_Itemtype					 = arg.Reimburse_Itemtype;
													Reimburse_Itemcount					 = arg.Reimburse_Itemcount;
													compensation_buy_consume_id			 = arg.compensation_buy_consume_id;
													compensation_buy_consume_count		 = arg.compensation_buy_consume_count;
													compensation_buy_production_id		 = arg.compensation_buy_production_id;
													compensation_buy_production_count	 = arg.compensation_buy_production_count;
												}
			/// <summary>
			/// Uses &amp;= so all nineteen fields are evaluated even after a mismatch. The dates
			/// compare as text, so "2020-1-1" and "2020-01-01" count as different.
			/// </summary>
			public bool							Compare(Values arg) {
													bool		r = true;
													r &= Season_ID						 == arg.Season_ID;
													r &= Season_Name					 == arg.Season_Name;
													r &= Date_start_dt					 == arg.Date_start_dt;
													r &= Date_end_dt					 == arg.Date_end_dt;
													r &= BattlePass_ItemID				 == arg.BattlePass_ItemID;
													r &= NormalCard_RechargeID			 == arg.NormalCard_RechargeID;
													r &= SuperCard_RechargeID			 == arg.SuperCard_RechargeID;
													r &= SeasonPass_RechargeID			 == arg.SeasonPass_RechargeID;
													r &= digital_RechargeID				 == arg.digital_RechargeID;
													r &= QA_Title						 == arg.QA_Title;
													r &= QA_Context						 == arg.QA_Context;
													r &= Buy_item_ID					 == arg.Buy_item_ID;
													r &= Buy_item_Count					 == arg.Buy_item_Count;
													r &= Reimburse_Itemtype				 == arg.Reimburse_Itemtype;
													r &= Reimburse_Itemcount			 == arg.Reimburse_Itemcount;
													r &= compensation_buy_consume_id	 == arg.compensation_buy_consume_id;
													r &= compensation_buy_consume_count	 == arg.compensation_buy_consume_count;
													r &= compensation_buy_production_id	 == arg.compensation_buy_production_id;
													r &= compensation_buy_production_count	 == arg.compensation_buy_production_count;
													return r;
												}
			/// <summary>
			/// The ReaL.Protocol overload writes first and the field writer second, so the fields
			/// follow whatever the first call puts in the packet.
			/// </summary>
			public override void				WritePacket(ReaL.Packet packet) {
													Write(packet, (ReaL.Protocol)this);
													Write(packet, this);
												}
			public override void				ReadPacket(ReaL.Packet packet) {
													// Read takes the row by ref, so this goes through a
													// local. Read only fills its fields, so this row is
													// updated.
													Values self = this;
													Read(packet, ref self);
												}
			/// <summary>
			/// Writes all nineteen fields as scalars in declaration order, with no length prefixes.
			/// Read must take them in exactly this order, or every later field shifts.
			/// </summary>
			static public void					Write(ReaL.Packet packet, Values arg) {
													Write(packet, arg.Season_ID);
													Write(packet, arg.Season_Name);
													Write(packet, arg.Date_start_dt);
													Write(packet, arg.Date_end_dt);
													Write(packet, arg.BattlePass_ItemID);
													Write(packet, arg.NormalCard_RechargeID);
													Write(packet, arg.SuperCard_RechargeID);
													Write(packet, arg.SeasonPass_RechargeID);
													Write(packet, arg.digital_RechargeID);
													Write(packet, arg.QA_Title);
													Write(packet, arg.QA_Context);
													Write(packet, arg.Buy_item_ID);
													Write(packet, arg.Buy_item_Count);
													Write(packet, arg.Reimburse_Itemtype);
													Write(packet, arg.Reimburse_Itemcount);
													Write(packet, arg.compensation_buy_consume_id);
													Write(packet, arg.compensation_buy_consume_count);
													Write(packet, arg.compensation_buy_production_id);
													Write(packet, arg.compensation_buy_production_count);
												}
			/// <summary>
			/// Reads the fields in the same order Write produced them.
			/// </summary>
			static public void					Read(ReaL.Packet packet, ref Values arg) {
													Read(packet, ref arg.Season_ID);
													Read(packet, ref arg.Season_Name);
													Read(packet, ref arg.Date_start_dt);
													Read(packet, ref arg.Date_end_dt);
													Read(packet, ref arg.BattlePass_ItemID);
													Read(packet, ref arg.NormalCard_RechargeID);
													Read(packet, ref arg.SuperCard_RechargeID);
													Read(packet, ref arg.SeasonPass_RechargeID);
													Read(packet, ref arg.digital_RechargeID);
													Read(packet, ref arg.QA_Title);
													Read(packet, ref arg.QA_Context);
													Read(packet, ref arg.Buy_item_ID);
													Read(packet, ref arg.Buy_item_Count);
													Read(packet, ref arg.Reimburse_Itemtype);
													Read(packet, ref arg.Reimburse_Itemcount);
													Read(packet, ref arg.compensation_buy_consume_id);
													Read(packet, ref arg.compensation_buy_consume_count);
													Read(packet, ref arg.compensation_buy_production_id);
													Read(packet, ref arg.compensation_buy_production_count);
												}
		}

		/// <summary>
		/// pos and col live outside the try so the catch can report the failing cell.
		/// </summary>
		public static void						ExcelLoad(string path) {
													int pos = 0;
													int col = 0;
		
													ExcelImporter importer = new ExcelImporter();
													try {
														importer.Open(path);
														string[,]	strings = importer.GetSheet("Data");
														// Only list is emptied here; Loader.Init clears map
														// as well.
														list.Clear();
														// The first three rows are skipped, so data begins
														// at sheet row 4. Reading ends at the sheet's end,
														// at an empty first cell, or at "EOF" in any letter
														// case.
														for (pos = 3; pos < strings.GetLength(0); pos++) {
															Values item = new Values();
															col = 0;
															if (strings[pos, 0].ToUpper() == "EOF" || strings[pos, 0].Length == 0) { break; }
															// col++ after each conversion keeps col on the
															// column being converted. Columns 0 to 18 map to
															// letters A to S in the error text.
															item.Season_ID						 = System.Convert.ToInt32(strings[pos, 0]);					col++;
															item.Season_Name					 = System.Convert.ToInt32(strings[pos, 1]);					col++;
															item.Date_start_dt					 = System.Convert.ToString(strings[pos, 2]);				col++;
															item.Date_end_dt					 = System.Convert.ToString(strings[pos, 3]);				col++;
															item.BattlePass_ItemID				 = System.Convert.ToInt32(strings[pos, 4]);					col++;
															item.NormalCard_RechargeID			 = System.Convert.ToInt32(strings[pos, 5]);					col++;
															item.SuperCard_RechargeID			 = System.Convert.ToInt32(strings[pos, 6]);					col++;
															item.SeasonPass_RechargeID			 = System.Convert.ToInt32(strings[pos, 7]);					col++;
															item.digital_RechargeID				 = System.Convert.ToInt32(strings[pos, 8]);					col++;
															item.QA_Title						 = System.Convert.ToInt32(strings[pos, 9]);					col++;
															item.QA_Context						 = System.Convert.ToInt32(strings[pos, 10]);				col++;
															item.Buy_item_ID					 = System.Convert.ToInt32(strings[pos, 11]);				col++;
															item.Buy_item_Count					 = System.Convert.ToInt32(strings[pos, 12]);				col++;
															item.Reimburse_Itemtype				 = System.Convert.ToInt32(strings[pos, 13]);				col++;
															item.Reimburse_Itemcount			 = System.Convert.ToInt32(strings[pos, 14]);				col++;
															item.compensation_buy_consume_id	 = System.Convert.ToInt32(strings[pos, 15]);				col++;
															item.compensation_buy_consume_count	 = System.Convert.ToInt32(strings[pos, 16]);				col++;
															item.compensation_buy_production_id	 = System.Convert.ToInt32(strings[pos, 17]);				col++;
															item.compensation_buy_production_count	 = System.Convert.ToInt32(strings[pos, 18]);				col++;
															// A repeated Season_ID only prints a console line;
															// Add still appends the row and replaces the map
															// entry.
															foreach (Values rdata in list) {
																if (rdata.Season_ID == item.Season_ID) {
																	System.Console.WriteLine("Data.Season_ID:" + rdata.Season_ID.ToString() + ") Duplicated!!");
																}
															}
															Add(item);
														}
													}
													catch (System.Exception exception) {
														// Wraps any failure with a 1-based row and a column
														// letter. For example, a bad cell at pos 7 and col
														// 18 reports row:8 col:S, because 18 + 65 is the
														// code of 'S'.
														throw new System.Exception(" convert failure : excel(X_BattlePass).sheet(Data) row:" + (pos + 1) + " col:" + System.Convert.ToChar(col + 65) + "\n" + exception);
													}
													finally {
														// Runs whether or not conversion failed, so the
														// importer is disposed either way.
														importer.Dispose();
													}
		}
		/// <summary>
		/// Reuses one packet, clearing it before each row and writing its buffer up to
		/// getPacketSize. Rows are concatenated in list order, and an empty list produces an empty
		/// stream.
		/// </summary>
		public static void						WriteFile(System.IO.Stream stream) {
													ReaL.Packet packet = new ReaL.Packet();
													foreach (Values item in list) {
														packet.clear();
														item.WritePacket(packet);
														packet.setValidPacket(false);
														stream.Write(packet.getPacketBuffer(), 0, packet.getPacketSize());
													}
		}

		/// <summary>
		/// list keeps every row while map keeps the last row for each Season_ID.
		/// </summary>
		public static void						Add(Values item) {
													list.Add(item);
													map[item.Season_ID] = item;
		}
	}
}
