/*
 * Holds the per-hero battle coefficient table as Values rows, kept both in list in load order and
 * in map keyed by hero_id. ExcelLoad turns the "Data" sheet of a spreadsheet into rows and passes
 * each one through Add. WriteFile serializes every row into a stream, one packet after another.
 * Each row writes and reads its fields in one fixed order through the ReaL packet overloads. Its
 * nested Factory registers the row type with ReaL.ProtocolBroker, and until Factory.Init has run,
 * factoryObject returns null.
 */
namespace TBL.X_BattleData {
	public class Data {
		/// <summary>
		/// Every row in the order it was added, duplicates included; WriteFile walks this list, so
		/// it also fixes the output order.
		/// </summary>
		public static System.Collections.Generic.List<Values>				list = new System.Collections.Generic.List<Values>();
		/// <summary>
		/// Rows by hero_id; when an id repeats, Add leaves the later row here while list keeps
		/// both.
		/// </summary>
		public static System.Collections.Generic.Dictionary<int, Values>	map = new System.Collections.Generic.Dictionary<int, Values>();

		/// <summary>
		/// One table row. The four int arrays start with two slots each, and CopyFrom, Compare and
		/// ExcelLoad only touch indices 0 and 1, so each array is expected to keep length 2.
		/// </summary>
		[System.Serializable]
		public class Values: ReaL.Protocol {
			public int				hero_id;
			public string			hero_name = string.Empty;

			public float			hit_coefficient_hero;
			public float			hit_coefficient_other;

			public float			cure_coefficient;
			public float			damage_coefficient;

			public float			kill_coefficient;
			public float			kda_coefficient;
			public float			occupy_coefficient;

			/// <summary>
			/// Read fills these arrays in place using the length stored in the packet, so a packet
			/// must carry no more than two elements for any of them.
			/// </summary>
			public int[]			individuality_skill_id = new int[2];
			public int[]			individuality_type = new int[2];
			public int[]			individuality_value = new int[2];

			public int[]			skill_coefficient_id = new int[2];

			public override ReaL.Protocol			Create() { return new Data.Values(); }
			public override string					repository_id() { return "TBL.X_BattleData.Data"; }
			public override void					Init() { Init(this); }
			/// <summary>
			/// Resets every field to its default. The arrays are replaced with new two-slot arrays
			/// rather than zeroed, so an array reference taken from this row before the reset keeps
			/// its old values.
			/// </summary>
			static public void						Init(Data.Values self) {
														self.hero_id						 = 0;
														self.hero_name						 = string.Empty;
														self.hit_coefficient_hero			 = 0f;
														self.hit_coefficient_other			 = 0f;
														self.cure_coefficient				 = 0f;
														self.damage_coefficient				 = 0f;
														self.kill_coefficient				 = 0f;
														self.kda_coefficient				 = 0f;
														self.occupy_coefficient				 = 0f;
														self.individuality_skill_id			 = new int[2];
														self.individuality_type				 = new int[2];
														self.individuality_value			 = new int[2];
														self.skill_coefficient_id			 = new int[2];
													}

			/// <summary>
			/// Instance only hands back the stored selfInstance, so this is null until Factory.Init
			/// has run.
			/// </summary>
			public override ReaL.ProtocolFactory	factoryObject() { return Values.Factory.Instance(); }
			public class Factory: ReaL.ProtocolFactory {
				public static Factory		selfInstance = null;
				public Factory() { }
				/// <summary>
				/// Later calls return at once, so registration under "X_BattleData" with 0 happens
				/// only while selfInstance is still null. The broker's return value is cast to
				/// Factory and kept.
				/// </summary>
				public static void			Init() {
												if (selfInstance != null) { return; }
												selfInstance = (Factory)ReaL.ProtocolBroker.registProtocolFactory("X_BattleData", 0, new Factory());
											}
				public static Factory		Instance() { return selfInstance; }
				public override string		repository_id() { return "TBL.X_BattleData.Data"; }
				public override ReaL.Protocol	Create() { return new Data.Values(); }
			}
		
			/// <summary>
			/// Array elements are copied into this row's own arrays instead of sharing arg's
			/// arrays, so later edits to arg's arrays do not reach this row. Both rows need at
			/// least two slots in each array.
			/// </summary>
			public void							CopyFrom(Values arg) {
													hero_id						 = arg.hero_id;
													hero_name					 = arg.hero_name;
													hit_coefficient_hero		 = arg.hit_coefficient_hero;
													hit_coefficient_other		 = arg.hit_coefficient_other;
													cure_coefficient			 = arg.cure_coefficient;
													damage_coefficient			 = arg.damage_coefficient;
													kill_coefficient			 = arg.kill_coefficient;
													kda_coefficient				 = arg.kda_coefficient;
													occupy_coefficient			 = arg.occupy_coefficient;
													individuality_skill_id[0]	 = arg.individuality_skill_id[0];
													individuality_skill_id[1]	 = arg.individuality_skill_id[1];
													individuality_type[0]		 = arg.individuality_type[0];
													individuality_type[1]		 = arg.individuality_type[1];
													individuality_value[0]		 = arg.individuality_value[0];
													individuality_value[1]		 = arg.individuality_value[1];
													skill_coefficient_id[0]		 = arg.skill_coefficient_id[0];
													skill_coefficient_id[1]		 = arg.skill_coefficient_id[1];
												}
			/// <summary>
			/// Uses &amp;= instead of &amp;&amp; so every field is evaluated even after a mismatch.
			/// Floats are compared exactly, and only the first two elements of each array are
			/// checked.
			/// </summary>
			public bool							Compare(Values arg) {
													bool		r = true;
													r &= hero_id						 == arg.hero_id;
													r &= hero_name						 == arg.hero_name;
													r &= hit_coefficient_hero			 == arg.hit_coefficient_hero;
													r &= hit_coefficient_other			 == arg.hit_coefficient_other;
													r &= cure_coefficient				 == arg.cure_coefficient;
													r &= damage_coefficient				 == arg.damage_coefficient;
													r &= kill_coefficient				 == arg.kill_coefficient;
													r &= kda_coefficient				 == arg.kda_coefficient;
													r &= occupy_coefficient				 == arg.occupy_coefficient;
													r &= individuality_skill_id[0]		 == arg.individuality_skill_id[0];
													r &= individuality_skill_id[1]		 == arg.individuality_skill_id[1];
													r &= individuality_type[0]			 == arg.individuality_type[0];
													r &= individuality_type[1]			 == arg.individuality_type[1];
													r &= individuality_value[0]			 == arg.individuality_value[0];
													r &= individuality_value[1]			 == arg.individuality_value[1];
													r &= skill_coefficient_id[0]		 == arg.skill_coefficient_id[0];
													r &= skill_coefficient_id[1]		 == arg.skill_coefficient_id[1];
													return r;
												}
			/// <summary>
			/// The ReaL.Protocol overload runs first and the field writer second, so the field data
			/// follows whatever that first call puts in the packet.
			/// </summary>
			public override void				WritePacket(ReaL.Packet packet) {
													Write(packet, (ReaL.Protocol)this);
													Write(packet, this);
												}
			public override void				ReadPacket(ReaL.Packet packet) {
													// Read takes the row by ref, so this is passed
													// through a local. Read only assigns into its
													// fields, so this row itself is the one filled.
													Values self = this;
													Read(packet, ref self);
												}
			/// <summary>
			/// Writes the scalars in declaration order, then each array as its length followed by
			/// its elements. With default arrays that is the count 2 and two ints, four times. Read
			/// must consume them in exactly this order.
			/// </summary>
			static public void					Write(ReaL.Packet packet, Values arg) {
													Write(packet, arg.hero_id);
													Write(packet, arg.hero_name);
													Write(packet, arg.hit_coefficient_hero);
													Write(packet, arg.hit_coefficient_other);
													Write(packet, arg.cure_coefficient);
													Write(packet, arg.damage_coefficient);
													Write(packet, arg.kill_coefficient);
													Write(packet, arg.kda_coefficient);
													Write(packet, arg.occupy_coefficient);
													Write(packet, arg.individuality_skill_id.Length);
													for (int i = 0; i < arg.individuality_skill_id.Length; i++) { Write(packet, arg.individuality_skill_id[i]); }
													Write(packet, arg.individuality_type.Length);
													for (int i = 0; i < arg.individuality_type.Length; i++) { Write(packet, arg.individuality_type[i]); }
													Write(packet, arg.individuality_value.Length);
													for (int i = 0; i < arg.individuality_value.Length; i++) { Write(packet, arg.individuality_value[i]); }
													Write(packet, arg.skill_coefficient_id.Length);
													for (int i = 0; i < arg.skill_coefficient_id.Length; i++) { Write(packet, arg.skill_coefficient_id[i]); }
												}
			/// <summary>
			/// Mirrors Write: the scalars in the same order, then for each array a length and that
			/// many ints, stored into the existing array.
			/// </summary>
			static public void					Read(ReaL.Packet packet, ref Values arg) {
													Read(packet, ref arg.hero_id);
													Read(packet, ref arg.hero_name);
													Read(packet, ref arg.hit_coefficient_hero);
													Read(packet, ref arg.hit_coefficient_other);
													Read(packet, ref arg.cure_coefficient);
													Read(packet, ref arg.damage_coefficient);
													Read(packet, ref arg.kill_coefficient);
													Read(packet, ref arg.kda_coefficient);
													Read(packet, ref arg.occupy_coefficient);
													{ int len = 0; Read(packet, ref len); for (int i = 0; i < len; i++) { Read(packet, ref arg.individuality_skill_id[i]); } }
													{ int len = 0; Read(packet, ref len); for (int i = 0; i < len; i++) { Read(packet, ref arg.individuality_type[i]); } }
													{ int len = 0; Read(packet, ref len); for (int i = 0; i < len; i++) { Read(packet, ref arg.individuality_value[i]); } }
													{ int len = 0; Read(packet, ref len); for (int i = 0; i < len; i++) { Read(packet, ref arg.skill_coefficient_id[i]); } }
												}
		}

		/// <summary>
		/// pos and col are declared outside the try so the catch can report where conversion
		/// stopped.
		/// </summary>
		public static void						ExcelLoad(string path) {
													int pos = 0;
													int col = 0;
		
													ExcelImporter importer = new ExcelImporter();
													try {
														importer.Open(path);
														string[,]	strings = importer.GetSheet("Data");
														// Only list is emptied here; map keeps earlier
														// entries, and reloaded rows overwrite those with
														// the same hero_id.
														list.Clear();
														// Rows 0 to 2 are skipped, so data starts at the
														// fourth sheet row. Reading stops at the sheet's
														// end, at an empty first cell, or at a first cell
														// reading "EOF" in any letter case.
														for (pos = 3; pos < strings.GetLength(0); pos++) {
															Values item = new Values();
															col = 0;
															if (strings[pos, 0].ToUpper() == "EOF" || strings[pos, 0].Length == 0) { break; }
															// Each conversion is followed by col++, so col names
															// the column being converted when an exception
															// escapes. One cell that ToInt32 or ToSingle cannot
															// parse fails the whole load.
															item.hero_id						 = System.Convert.ToInt32(strings[pos, 0]);					col++;
															item.hero_name						 = System.Convert.ToString(strings[pos, 1]);				col++;
															item.hit_coefficient_hero			 = System.Convert.ToSingle(strings[pos, 2]);				col++;
															item.hit_coefficient_other			 = System.Convert.ToSingle(strings[pos, 3]);				col++;
															item.cure_coefficient				 = System.Convert.ToSingle(strings[pos, 4]);				col++;
															item.damage_coefficient				 = System.Convert.ToSingle(strings[pos, 5]);				col++;
															item.kill_coefficient				 = System.Convert.ToSingle(strings[pos, 6]);				col++;
															item.kda_coefficient				 = System.Convert.ToSingle(strings[pos, 7]);				col++;
															item.occupy_coefficient				 = System.Convert.ToSingle(strings[pos, 8]);				col++;
															item.individuality_skill_id[0]		 = System.Convert.ToInt32(strings[pos, 9]);					col++;
															item.individuality_skill_id[1]		 = System.Convert.ToInt32(strings[pos, 10]);				col++;
															item.individuality_type[0]			 = System.Convert.ToInt32(strings[pos, 11]);				col++;
															item.individuality_type[1]			 = System.Convert.ToInt32(strings[pos, 12]);				col++;
															item.individuality_value[0]			 = System.Convert.ToInt32(strings[pos, 13]);				col++;
															item.individuality_value[1]			 = System.Convert.ToInt32(strings[pos, 14]);				col++;
															item.skill_coefficient_id[0]		 = System.Convert.ToInt32(strings[pos, 15]);				col++;
															item.skill_coefficient_id[1]		 = System.Convert.ToInt32(strings[pos, 16]);				col++;
															// A repeated hero_id is only reported on the
															// console; the row is still added.
															foreach (Values rdata in list) {
																if (rdata.hero_id == item.hero_id) {
																	System.Console.WriteLine("Data.hero_id:" + rdata.hero_id.ToString() + ") Duplicated!!");
																}
															}
															Add(item);
														}
													}
													catch (System.Exception exception) {
														// Rethrows with a 1-based row and a column letter,
														// and appends the inner exception text. For example,
														// failing at pos 5 with col 9 gives row:6 col:J,
														// since 9 + 65 is the code of 'J'.
														throw new System.Exception(" convert failure : excel(X_BattleData).sheet(Data) row:" + (pos + 1) + " col:" + System.Convert.ToChar(col + 65) + "\n" + exception);
													}
													finally {
														// Runs on both success and failure, so the importer
														// is released either way.
														importer.Dispose();
													}
		}
		/// <summary>
		/// One packet is reused for every row: it is cleared, filled by WritePacket, and then its
		/// buffer up to getPacketSize is written. The stream therefore holds the rows back to back
		/// in list order, and an empty list writes nothing.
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
		/// Appends to list and sets map by hero_id, replacing any earlier row with that id in map
		/// only.
		/// </summary>
		public static void						Add(Values item) {
													list.Add(item);
													map[item.hero_id] = item;
		}
	}
}
