/*
 * Converts the X_RuneV3_Occupation table between a spreadsheet's Data sheet, a file of
 * back-to-back packets and the static collections Data.list and Data.map, keyed by id. Loader
 * drives the flow: Init registers the factory once and empties both collections, and ExcelLoad
 * fills them from the sheet. WriteFile serializes list to X_RuneV3_Occupation.bytes, and ReadFile
 * rebuilds the collections from that format. Values writes and reads its eleven fields in one
 * shared order.
 */
namespace TBL.X_RuneV3_Occupation {

	public class Loader : ReaL.ILoader {
		public Loader() {
		}
		
		/// <summary>
		/// Repeat calls register nothing new but still empty both collections.
		/// </summary>
		public void Init() {
			TBL.X_RuneV3_Occupation.Data.Values.Factory.Init();
			Data.list.Clear();
			Data.map.Clear();
		}
		
		public void ExcelLoad(string path) {
			Data.ExcelLoad(path);
		}
		
		/// <summary>
		/// Copies tempFileName over fileName only when fileName is missing or differs in length or
		/// in any byte, keeping an identical file as it is.
		/// </summary>
		public void CheckReplaceFile(string tempFileName, string fileName) {
			if (System.IO.File.Exists(fileName)) {
				bool isSame = true;
				System.IO.BinaryReader reaFile1 = new System.IO.BinaryReader(System.IO.File.OpenRead(fileName));
				System.IO.BinaryReader reaFile2 = new System.IO.BinaryReader(System.IO.File.OpenRead(tempFileName));
				if (reaFile1.BaseStream.Length != reaFile2.BaseStream.Length) {
					isSame = false;
				} else {
					// Lengths are known to be equal here, so bounding the loop by the first
					// reader's position also bounds the second; the first mismatch ends it.
					while (isSame && reaFile1.BaseStream.Length > reaFile1.BaseStream.Position) {
						byte byPkData1 = reaFile1.ReadByte();
						byte byPkData2 = reaFile2.ReadByte();
						if (byPkData1 != byPkData2) {
							isSame = false;
							break;
						}
					}
				}
				// Closing both streams before File.Copy releases the target so it can be
				// overwritten.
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
			TBL.X_RuneV3_Occupation.Data.WriteFile(stream);
			stream.Close();

			// Passing path + "\\" through GetDirectoryName yields path unchanged, so D:\tbl
			// targets D:\tbl\X_RuneV3_Occupation.bytes.
			CheckReplaceFile(tempfile, System.IO.Path.GetDirectoryName(path + "\\") + "\\X_RuneV3_Occupation.bytes");
			System.IO.File.Delete(tempfile);
		}

		public string GetFileName() {
			return "X_RuneV3_Occupation";
		}
		
		/// <summary>
		/// Appends to the current collections without clearing them; run Init first to get a table
		/// holding only this stream's records.
		/// </summary>
		public void ReadFile(System.IO.Stream stream, string language) {
			if (language.Length > 0) { }
			byte[] btBuffer = new byte[1024];
			ReaL.Packet packet = new ReaL.Packet();
			ReaL.PacketBuffer packetbuffer = new ReaL.PacketBuffer();
			packetbuffer.Init();
			int recv = 1;
			// recv starts at 1 so the loop runs at least once. It ends after a Read returns 0 or
			// an exception sets recv to 0.
			while (recv > 0) {
				try {
					recv = stream.Read(btBuffer, 0, btBuffer.GetLength(0));
					packetbuffer.addBuffer(btBuffer, recv);
					// Every packet available so far is turned into a record before the next chunk
					// is read; a null protocol ends this pass early.
					while (packetbuffer.readPacket(ref packet)) {
						ReaL.Protocol protocol = ReaL.ProtocolBroker.createProtocol(packet);
						if (protocol == null) break;
						// Only records whose repository_id matches this table are kept; others
						// fall through the switch unused.
						switch (protocol.repository_id()) {
							case "TBL.X_RuneV3_Occupation.Data":
							Data.Add((Data.Values)protocol);
							break;
						}
					}
				} catch (System.Exception e) {
					// A failure is logged and stops reading; records added before it remain.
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
			public int Occupation_id;
			public int color;
			public int level;
			public int attr_type;
			public int desc;
			public int attr_add_type;
			public float attr_value;
			public string rune_icon = string.Empty;
			public float super_attr_value;
			public string super_rune_icon = string.Empty;

			public Values() {
			}

			public override ReaL.Protocol Create() {
				return new TBL.X_RuneV3_Occupation.Data.Values();
			}
			public override string repository_id() {
				return "TBL.X_RuneV3_Occupation.Data";
			}
				
			public override void Init() {
				Init(this);
			}

			public static void Init(Data.Values self) {
				self.id = 0;
				self.Occupation_id = 0;
				self.color = 0;
				self.level = 0;
				self.attr_type = 0;
				self.desc = 0;
				self.attr_add_type = 0;
				self.attr_value = (float)0;
				self.rune_icon = string.Empty;
				self.super_attr_value = (float)0;
				self.super_rune_icon = string.Empty;
			}

			public override ReaL.ProtocolFactory factoryObject() {
				return Factory.Instance();
			}

			public void CopyFrom(Data.Values arg) {
				this.id = arg.id;
				this.Occupation_id = arg.Occupation_id;
				this.color = arg.color;
				this.level = arg.level;
				this.attr_type = arg.attr_type;
				this.desc = arg.desc;
				this.attr_add_type = arg.attr_add_type;
				this.attr_value = arg.attr_value;
				this.rune_icon = arg.rune_icon;
				this.super_attr_value = arg.super_attr_value;
				this.super_rune_icon = arg.super_rune_icon;
			}

			/// <summary>
			/// All eleven fields are always compared, since &amp;= does not short-circuit. Floats
			/// must match exactly, and strings compare by value.
			/// </summary>
			public bool Compare(Data.Values arg) {
				bool global_compare_flag = true;
				global_compare_flag &= this.id == arg.id;
				global_compare_flag &= this.Occupation_id == arg.Occupation_id;
				global_compare_flag &= this.color == arg.color;
				global_compare_flag &= this.level == arg.level;
				global_compare_flag &= this.attr_type == arg.attr_type;
				global_compare_flag &= this.desc == arg.desc;
				global_compare_flag &= this.attr_add_type == arg.attr_add_type;
				global_compare_flag &= this.attr_value == arg.attr_value;
				global_compare_flag &= this.rune_icon == arg.rune_icon;
				global_compare_flag &= this.super_attr_value == arg.super_attr_value;
				global_compare_flag &= this.super_rune_icon == arg.super_rune_icon;
				return global_compare_flag;
			}
			
			public override void WritePacket(ReaL.Packet packet) {
				Write(packet, (ReaL.Protocol)this);
				Write(packet, this);
			}

			public override void ReadPacket(ReaL.Packet packet) {
				// A local holds the same reference because this cannot be passed by ref in a
				// class; Read fills this object.
				Data.Values info = this;
				Read(packet, ref info);
			}
			
			/// <summary>
			/// This order is the record layout and must equal Read's order; a mismatch shifts every
			/// later field.
			/// </summary>
			public static void Write(ReaL.Packet packet, Data.Values arg) {
				Write(packet, arg.id);
				Write(packet, arg.Occupation_id);
				Write(packet, arg.color);
				Write(packet, arg.level);
				Write(packet, arg.attr_type);
				Write(packet, arg.desc);
				Write(packet, arg.attr_add_type);
				Write(packet, arg.attr_value);
				Write(packet, arg.rune_icon);
				Write(packet, arg.super_attr_value);
				Write(packet, arg.super_rune_icon);
			}

			public static void Read(ReaL.Packet packet, ref Data.Values arg) {
				Read(packet, ref arg.id);
				Read(packet, ref arg.Occupation_id);
				Read(packet, ref arg.color);
				Read(packet, ref arg.level);
				Read(packet, ref arg.attr_type);
				Read(packet, ref arg.desc);
				Read(packet, ref arg.attr_add_type);
				Read(packet, ref arg.attr_value);
				Read(packet, ref arg.rune_icon);
				Read(packet, ref arg.super_attr_value);
				Read(packet, ref arg.super_rune_icon);
			}

			public class Factory : ReaL.ProtocolFactory {
				public Factory() {
				}
				public static void Init() {
					if (selfInstance != null) return;
					selfInstance = (TBL.X_RuneV3_Occupation.Data.Values.Factory) ReaL.ProtocolBroker.registProtocolFactory("X_RuneV3_Occupation", 0, new TBL.X_RuneV3_Occupation.Data.Values.Factory());
				}
				public static TBL.X_RuneV3_Occupation.Data.Values.Factory Instance() {
					return selfInstance;
				}
				
				public override string repository_id() {
					return "TBL.X_RuneV3_Occupation.Data";
				}
				public override ReaL.Protocol Create() {
					return new TBL.X_RuneV3_Occupation.Data.Values();
				}

				public static Factory selfInstance = null;
			} // class Factory
		} //class Values
		public static System.Collections.Generic.List<Data.Values> list = new System.Collections.Generic.List<Data.Values>();
		public static System.Collections.Generic.Dictionary<int, Data.Values> map = new System.Collections.Generic.Dictionary<int, Data.Values>();

		public static void Add(Data.Values item) {
			list.Add(item);
			// A repeated id replaces the earlier entry in map, while list holds both.
			map[item.id] = item;
		}

		public static void ExcelLoad(string path) {
			int row = 0;
			int col = 0;
			ExcelImporter importer = new ExcelImporter();

			
			try {
				importer.Open(path);
				string[,] sheet = importer.GetSheet("Data");

				// Only list is emptied, so map keeps entries from earlier loads whose id does not
				// come up again.
				list.Clear();
				// The first three rows (indexes 0 to 2) are skipped. The loop ends at an EOF first
				// cell in any case, at an empty first cell, or at the last row.
				for (row = 3; row < sheet.GetLength(0); ++row) {
					Data.Values info = new Data.Values();
					col = 0;

					if (sheet[row, 0].ToUpper() == "EOF" || sheet[row, 0].Length == 0) break;

					info.id = System.Convert.ToInt32(sheet[row, 0]);
					// col tracks the converted cells so an error can name its column; non-numeric
					// text throws FormatException.
					col++;
					info.Occupation_id = System.Convert.ToInt32(sheet[row, 1]);
					col++;
					info.color = System.Convert.ToInt32(sheet[row, 2]);
					col++;
					info.level = System.Convert.ToInt32(sheet[row, 3]);
					col++;
					info.attr_type = System.Convert.ToInt32(sheet[row, 4]);
					col++;
					info.desc = System.Convert.ToInt32(sheet[row, 5]);
					col++;
					info.attr_add_type = System.Convert.ToInt32(sheet[row, 6]);
					col++;
					// Float cells use the current culture's number format.
					info.attr_value = System.Convert.ToSingle(sheet[row, 7]);
					col++;
					info.rune_icon = System.Convert.ToString(sheet[row, 8]);
					col++;
					info.super_attr_value = System.Convert.ToSingle(sheet[row, 9]);
					col++;
					info.super_rune_icon = System.Convert.ToString(sheet[row, 10]);
					col++;

					// Duplicates are only printed, once per earlier match, and the row is still
					// added.
					foreach(Data.Values already in list) {
						if (already.id == info.id) {
							System.Console.WriteLine("Data.id:" + already.id.ToString() + ") Duplicated!!");
						}
					}
					Add(info);
				}
			} catch (System.Exception e) {
				// Converts to a 1-based row and a column letter: row index 7 failing at
				// super_attr_value, col 9, reports row:8 col:J.
				throw new System.Exception(" convert failure : excel(X_RuneV3_Occupation).sheet(Data) row:" + (row+1).ToString() + " col:" + System.Convert.ToChar(col+65) + "\n" + e.ToString());
			} finally {
				importer.Dispose();
			}
		}

		public static void WriteFile(System.IO.Stream stream) {
			ReaL.Packet packet = new ReaL.Packet();
			foreach (TBL.X_RuneV3_Occupation.Data.Values item in list) {
				// Clearing the shared Packet keeps the previous record out of this one; records go
				// out back to back in list order.
				packet.clear();
				item.WritePacket(packet);

				packet.setValidPacket(false);
				stream.Write(packet.getPacketBuffer(), 0, packet.getPacketSize());
			}
		}
	}
}
