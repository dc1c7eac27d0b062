/*
 * Moves the X_RuneV3_Hero table between a spreadsheet, a binary file of packets and the static
 * collections Data.list and Data.map, keyed by id. Loader drives it: Init registers the record
 * factory and empties the collections, and ExcelLoad fills them from the Data sheet. WriteFile
 * serializes them to X_RuneV3_Hero.bytes, and ReadFile rebuilds them from such a stream. Each
 * Values record writes and reads its thirteen fields in one fixed order.
 */
namespace TBL.X_RuneV3_Hero {

	public class Loader : ReaL.ILoader {
		public Loader() {
		}
		
		/// <summary>
		/// Factory.Init returns early once registered, so Init can be called again; each call still
		/// empties both collections.
		/// </summary>
		public void Init() {
			TBL.X_RuneV3_Hero.Data.Values.Factory.Init();
			Data.list.Clear();
			Data.map.Clear();
		}
		
		public void ExcelLoad(string path) {
			Data.ExcelLoad(path);
		}
		
		/// <summary>
		/// Replaces fileName with tempFileName only when the target is missing or its bytes differ,
		/// so an unchanged table leaves the existing file untouched.
		/// </summary>
		public void CheckReplaceFile(string tempFileName, string fileName) {
			if (System.IO.File.Exists(fileName)) {
				bool isSame = true;
				System.IO.BinaryReader reaFile1 = new System.IO.BinaryReader(System.IO.File.OpenRead(fileName));
				System.IO.BinaryReader reaFile2 = new System.IO.BinaryReader(System.IO.File.OpenRead(tempFileName));
				// Different lengths settle the result at once. The byte loop below runs only on
				// equal lengths, so bounding it by the first reader's position also bounds the
				// second.
				if (reaFile1.BaseStream.Length != reaFile2.BaseStream.Length) {
					isSame = false;
				} else {
					while (isSame && reaFile1.BaseStream.Length > reaFile1.BaseStream.Position) {
						byte byPkData1 = reaFile1.ReadByte();
						byte byPkData2 = reaFile2.ReadByte();
						if (byPkData1 != byPkData2) {
							isSame = false;
							break;
						}
					}
				}
				// Both streams are closed before File.Copy, so the target is no longer held open
				// when it is overwritten.
				reaFile1.BaseStream.Close();
				reaFile2.BaseStream.Close();
				if (isSame == false) {
					System.IO.File.Copy(tempFileName, fileName, true);
				}
			} else {
				System.IO.File.Copy(tempFileName, fileName, true);
			}
		}

		public void WriteFile(string path) {
			string tempfile = System.IO.Path.GetTempFileName();

			System.IO.FileStream stream = new System.IO.FileStream(tempfile, System.IO.FileMode.Create);
			TBL.X_RuneV3_Hero.Data.WriteFile(stream);
			stream.Close();

			// Appending a separator makes GetDirectoryName return path itself, so path is taken as
			// a directory: C:\out becomes C:\out\X_RuneV3_Hero.bytes.
			CheckReplaceFile(tempfile, System.IO.Path.GetDirectoryName(path + "\\") + "\\X_RuneV3_Hero.bytes");
			System.IO.File.Delete(tempfile);
		}

		public string GetFileName() {
			return "X_RuneV3_Hero";
		}
		
		/// <summary>
		/// Records found in the stream are appended through Data.Add without clearing first.
		/// Calling Loader.Init beforehand gives a table holding only this stream's rows.
		/// </summary>
		public void ReadFile(System.IO.Stream stream, string language) {
			if (language.Length > 0) { }
			byte[] btBuffer = new byte[1024];
			ReaL.Packet packet = new ReaL.Packet();
			ReaL.PacketBuffer packetbuffer = new ReaL.PacketBuffer();
			packetbuffer.Init();
			int recv = 1;
			while (recv > 0) {
				try {
					// Reads up to 1024 bytes at a time. A return of 0 at end of stream still
					// passes through the inner loop once and then ends the outer one.
					recv = stream.Read(btBuffer, 0, btBuffer.GetLength(0));
					packetbuffer.addBuffer(btBuffer, recv);
					// Drains every packet readPacket yields from the bytes added so far before the
					// next chunk is read. A null protocol ends only this pass.
					while (packetbuffer.readPacket(ref packet)) {
						ReaL.Protocol protocol = ReaL.ProtocolBroker.createProtocol(packet);
						if (protocol == null) break;
						// Packets for any other repository_id are skipped, since the switch has no
						// default.
						switch (protocol.repository_id()) {
							case "TBL.X_RuneV3_Hero.Data":
							Data.Add((Data.Values)protocol);
							break;
						}
					}
				} catch (System.Exception e) {
					// Any failure is printed and stops reading. Records already added stay in list
					// and map, and the stream is still closed below.
					System.Console.WriteLine(e.ToString());
					recv = 0;
				}
			}
			stream.Close();
		}
	}

	public class Data {
		[System.Serializable]
		public class Values : ReaL.Protocol {
			public int id;
			public int hero_id;
			public int color;
			public int rune_pool_sn;
			public int probability;
			public int attr_type;
			public int desc;
			public int attr_add_type;
			public float attr_value;
			public string rune_icon = string.Empty;
			public int name;
			public int level;
			public int Is_best_des;

			public Values() {
			}

			public override ReaL.Protocol Create() {
				return new TBL.X_RuneV3_Hero.Data.Values();
			}
			public override string repository_id() {
				return "TBL.X_RuneV3_Hero.Data";
			}
				
			public override void Init() {
				Init(this);
			}

			public static void Init(Data.Values self) {
				self.id = 0;
				self.hero_id = 0;
				self.color = 0;
				self.rune_pool_sn = 0;
				self.probability = 0;
				self.attr_type = 0;
				self.desc = 0;
				self.attr_add_type = 0;
				self.attr_value = (float)0;
				self.rune_icon = string.Empty;
				self.name = 0;
				self.level = 0;
				self.Is_best_des = 0;
			}

			public override ReaL.ProtocolFactory factoryObject() {
				return Factory.Instance();
			}

			public void CopyFrom(Data.Values arg) {
				this.id = arg.id;
				this.hero_id = arg.hero_id;
				this.color = arg.color;
				this.rune_pool_sn = arg.rune_pool_sn;
				this.probability = arg.probability;
				this.attr_type = arg.attr_type;
				this.desc = arg.desc;
				this.attr_add_type = arg.attr_add_type;
				this.attr_value = arg.attr_value;
				this.rune_icon = arg.rune_icon;
				this.name = arg.name;
				this.level = arg.level;
				this.Is_best_des = arg.Is_best_des;
			}

			public bool Compare(Data.Values arg) {
				bool global_compare_flag = true;
				global_compare_flag &= this.id == arg.id;
				global_compare_flag &= this.hero_id == arg.hero_id;
				global_compare_flag &= this.color == arg.color;
				global_compare_flag &= this.rune_pool_sn == arg.rune_pool_sn;
				global_compare_flag &= this.probability == arg.probability;
				global_compare_flag &= this.attr_type == arg.attr_type;
				global_compare_flag &= this.desc == arg.desc;
				global_compare_flag &= this.attr_add_type == arg.attr_add_type;
				// The float is compared with ==, so values must match exactly; every field is
				// checked because &= does not short-circuit.
				global_compare_flag &= this.attr_value == arg.attr_value;
				global_compare_flag &= this.rune_icon == arg.rune_icon;
				global_compare_flag &= this.name == arg.name;
				global_compare_flag &= this.level == arg.level;
				global_compare_flag &= this.Is_best_des == arg.Is_best_des;
				return global_compare_flag;
			}
			
			public override void WritePacket(ReaL.Packet packet) {
				Write(packet, (ReaL.Protocol)this);
				Write(packet, this);
			}

			public override void ReadPacket(ReaL.Packet packet) {
				// this cannot be passed by ref in a class, so a local with the same reference is
				// passed and filled in place.
				Data.Values info = this;
				Read(packet, ref info);
			}
			
			/// <summary>
			/// The field order here must stay identical to Read below; a field added to one and not
			/// the other shifts every later value.
			/// </summary>
			public static void Write(ReaL.Packet packet, Data.Values arg) {
				Write(packet, arg.id);
				Write(packet, arg.hero_id);
				Write(packet, arg.color);
				Write(packet, arg.rune_pool_sn);
				Write(packet, arg.probability);
				Write(packet, arg.attr_type);
				Write(packet, arg.desc);
				Write(packet, arg.attr_add_type);
				Write(packet, arg.attr_value);
				Write(packet, arg.rune_icon);
				Write(packet, arg.name);
				Write(packet, arg.level);
				Write(packet, arg.Is_best_des);
			}

			public static void Read(ReaL.Packet packet, ref Data.Values arg) {
				Read(packet, ref arg.id);
				Read(packet, ref arg.hero_id);
				Read(packet, ref arg.color);
				Read(packet, ref arg.rune_pool_sn);
				Read(packet, ref arg.probability);
				Read(packet, ref arg.attr_type);
				Read(packet, ref arg.desc);
				Read(packet, ref arg.attr_add_type);
				Read(packet, ref arg.attr_value);
				Read(packet, ref arg.rune_icon);
				Read(packet, ref arg.name);
				Read(packet, ref arg.level);
				Read(packet, ref arg.Is_best_des);
			}

			public class Factory : ReaL.ProtocolFactory {
				public Factory() {
				}
				public static void Init() {
					if (selfInstance != null) return;
					selfInstance = (TBL.X_RuneV3_Hero.Data.Values.Factory) ReaL.ProtocolBroker.registProtocolFactory("X_RuneV3_Hero", 0, new TBL.X_RuneV3_Hero.Data.Values.Factory());
				}
				public static TBL.X_RuneV3_Hero.Data.Values.Factory Instance() {
					return selfInstance;
				}
				
				public override string repository_id() {
					return "TBL.X_RuneV3_Hero.Data";
				}
				public override ReaL.Protocol Create() {
					return new TBL.X_RuneV3_Hero.Data.Values();
				}

				public static Factory selfInstance = null;
			} // class Factory
		} //class Values
		public static System.Collections.Generic.List<Data.Values> list = new System.Collections.Generic.List<Data.Values>();
		public static System.Collections.Generic.Dictionary<int, Data.Values> map = new System.Collections.Generic.Dictionary<int, Data.Values>();

		public static void Add(Data.Values item) {
			list.Add(item);
			// A later row with the same id replaces the earlier one in map, while list keeps both.
			map[item.id] = item;
		}

		public static void ExcelLoad(string path) {
			int row = 0;
			int col = 0;
			ExcelImporter importer = new ExcelImporter();

			
			try {
				importer.Open(path);
				string[,] sheet = importer.GetSheet("Data");

				// ExcelLoad empties only list; map is emptied by Loader.Init, and without that
				// call, ids from an earlier load linger in map.
				list.Clear();
				// Data starts at row index 3 and stops at the sheet end, at an EOF first cell in
				// any case, or at an empty first cell.
				for (row = 3; row < sheet.GetLength(0); ++row) {
					Data.Values info = new Data.Values();
					col = 0;

					if (sheet[row, 0].ToUpper() == "EOF" || sheet[row, 0].Length == 0) break;

					info.id = System.Convert.ToInt32(sheet[row, 0]);
					// col counts the converted cells so a failure names its column; a non-numeric
					// cell throws FormatException.
					col++;
					info.hero_id = System.Convert.ToInt32(sheet[row, 1]);
					col++;
					info.color = System.Convert.ToInt32(sheet[row, 2]);
					col++;
					info.rune_pool_sn = System.Convert.ToInt32(sheet[row, 3]);
					col++;
					info.probability = System.Convert.ToInt32(sheet[row, 4]);
					col++;
					info.attr_type = System.Convert.ToInt32(sheet[row, 5]);
					col++;
					info.desc = System.Convert.ToInt32(sheet[row, 6]);
					col++;
					info.attr_add_type = System.Convert.ToInt32(sheet[row, 7]);
					col++;
					// Parsed with the current culture's number format, so the decimal separator
					// depends on the machine running the import.
					info.attr_value = System.Convert.ToSingle(sheet[row, 8]);
					col++;
					info.rune_icon = System.Convert.ToString(sheet[row, 9]);
					col++;
					info.name = System.Convert.ToInt32(sheet[row, 10]);
					col++;
					info.level = System.Convert.ToInt32(sheet[row, 11]);
					col++;
					info.Is_best_des = System.Convert.ToInt32(sheet[row, 12]);
					col++;

					// Scans every earlier row, so n rows cost about n²/2 comparisons. A duplicate
					// is only printed, and the row is still added.
					foreach(Data.Values already in list) {
						if (already.id == info.id) {
							System.Console.WriteLine("Data.id:" + already.id.ToString() + ") Duplicated!!");
						}
					}
					Add(info);
				}
			} catch (System.Exception e) {
				// col+65 turns the column index into a letter. A bad value at index 8 (attr_value)
				// yields col:I, and row index 10 yields row:11.
				throw new System.Exception(" convert failure : excel(X_RuneV3_Hero).sheet(Data) row:" + (row+1).ToString() + " col:" + System.Convert.ToChar(col+65) + "\n" + e.ToString());
			} finally {
				importer.Dispose();
			}
		}

		public static void WriteFile(System.IO.Stream stream) {
			ReaL.Packet packet = new ReaL.Packet();
			foreach (TBL.X_RuneV3_Hero.Data.Values item in list) {
				packet.clear();
				item.WritePacket(packet);

				packet.setValidPacket(false);
				// Each record's packet bytes are written back to back in list order.
				stream.Write(packet.getPacketBuffer(), 0, packet.getPacketSize());
			}
		}
	}
}
