/*
 * Carries the X_RuneV3_attri_des table, three fields per record, between a spreadsheet's Data
 * sheet, a packet file and the static Data.list and Data.map collections, keyed by id. Loader.Init
 * registers the factory and empties both collections. ExcelLoad fills them from the sheet,
 * WriteFile stores list as X_RuneV3_attri_des.bytes, and ReadFile refills them from such a file.
 * The Write and Read pair on Values fixes the field order that both directions depend on.
 */
namespace TBL.X_RuneV3_attri_des {

	public class Loader : ReaL.ILoader {
		public Loader() {
		}
		
		public void Init() {
			TBL.X_RuneV3_attri_des.Data.Values.Factory.Init();
			Data.list.Clear();
			Data.map.Clear();
		}
		
		public void ExcelLoad(string path) {
			Data.ExcelLoad(path);
		}
		
		/// <summary>
		/// Overwrites fileName only when it is absent or differs from tempFileName in length or in
		/// any byte.
		/// </summary>
		public void CheckReplaceFile(string tempFileName, string fileName) {
			if (System.IO.File.Exists(fileName)) {
				bool isSame = true;
				System.IO.BinaryReader reaFile1 = new System.IO.BinaryReader(System.IO.File.OpenRead(fileName));
				System.IO.BinaryReader reaFile2 = new System.IO.BinaryReader(System.IO.File.OpenRead(tempFileName));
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
				// The streams are closed first so the target is not held open during File.Copy.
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
			TBL.X_RuneV3_attri_des.Data.WriteFile(stream);
			stream.Close();

			// The separator-plus-GetDirectoryName step treats path as a directory even without a
			// trailing backslash.
			CheckReplaceFile(tempfile, System.IO.Path.GetDirectoryName(path + "\\") + "\\X_RuneV3_attri_des.bytes");
			System.IO.File.Delete(tempfile);
		}

		public string GetFileName() {
			return "X_RuneV3_attri_des";
		}
		
		/// <summary>
		/// Records are added through Data.Add on top of whatever the collections already hold.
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
					recv = stream.Read(btBuffer, 0, btBuffer.GetLength(0));
					packetbuffer.addBuffer(btBuffer, recv);
					// The inner loop turns each packet available so far into a record before
					// reading more; a null protocol ends the pass.
					while (packetbuffer.readPacket(ref packet)) {
						ReaL.Protocol protocol = ReaL.ProtocolBroker.createProtocol(packet);
						if (protocol == null) break;
						switch (protocol.repository_id()) {
							case "TBL.X_RuneV3_attri_des.Data":
							Data.Add((Data.Values)protocol);
							break;
						}
					}
				} catch (System.Exception e) {
					// Errors end the read without rethrowing; earlier records are kept, and the
					// stream is closed below.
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
			public string des = string.Empty;
			public int type;

			public Values() {
			}

			public override ReaL.Protocol Create() {
				return new TBL.X_RuneV3_attri_des.Data.Values();
			}
			public override string repository_id() {
				return "TBL.X_RuneV3_attri_des.Data";
			}
				
			public override void Init() {
				Init(this);
			}

			public static void Init(Data.Values self) {
				self.id = 0;
				self.des = string.Empty;
				self.type = 0;
			}

			public override ReaL.ProtocolFactory factoryObject() {
				return Factory.Instance();
			}

			public void CopyFrom(Data.Values arg) {
				this.id = arg.id;
				this.des = arg.des;
				this.type = arg.type;
			}

			/// <summary>
			/// The non-short-circuit &amp;= checks all three fields, and des compares by string
			/// value.
			/// </summary>
			public bool Compare(Data.Values arg) {
				bool global_compare_flag = true;
				global_compare_flag &= this.id == arg.id;
				global_compare_flag &= this.des == arg.des;
				global_compare_flag &= this.type == arg.type;
				return global_compare_flag;
			}
			
			public override void WritePacket(ReaL.Packet packet) {
				// The cast selects the base ReaL.Protocol overload, so the base part goes first,
				// then id, des and type in the order Read expects.
				Write(packet, (ReaL.Protocol)this);
				Write(packet, this);
			}

			public override void ReadPacket(ReaL.Packet packet) {
				Data.Values info = this;
				// this cannot be a ref argument in a class, so a local copy of the reference
				// stands in.
				Read(packet, ref info);
			}
			
			public static void Write(ReaL.Packet packet, Data.Values arg) {
				Write(packet, arg.id);
				Write(packet, arg.des);
				Write(packet, arg.type);
			}

			public static void Read(ReaL.Packet packet, ref Data.Values arg) {
				Read(packet, ref arg.id);
				Read(packet, ref arg.des);
				Read(packet, ref arg.type);
			}

			public class Factory : ReaL.ProtocolFactory {
				public Factory() {
				}
				public static void Init() {
					if (selfInstance != null) return;
					selfInstance = (TBL.X_RuneV3_attri_des.Data.Values.Factory) ReaL.ProtocolBroker.registProtocolFactory("X_RuneV3_attri_des", 0, new TBL.X_RuneV3_attri_des.Data.Values.Factory());
				}
				public static TBL.X_RuneV3_attri_des.Data.Values.Factory Instance() {
					return selfInstance;
				}
				
				public override string repository_id() {
					return "TBL.X_RuneV3_attri_des.Data";
				}
				public override ReaL.Protocol Create() {
					return new TBL.X_RuneV3_attri_des.Data.Values();
				}

				public static Factory selfInstance = null;
			} // class Factory
		} //class Values
		public static System.Collections.Generic.List<Data.Values> list = new System.Collections.Generic.List<Data.Values>();
		public static System.Collections.Generic.Dictionary<int, Data.Values> map = new System.Collections.Generic.Dictionary<int, Data.Values>();

		public static void Add(Data.Values item) {
			list.Add(item);
			// When an id repeats, list grows and map keeps the newest record.
			map[item.id] = item;
		}

		public static void ExcelLoad(string path) {
			int row = 0;
			int col = 0;
			ExcelImporter importer = new ExcelImporter();

			
			try {
				importer.Open(path);
				string[,] sheet = importer.GetSheet("Data");

				list.Clear();
				// Sheet rows start at index 3; an EOF or empty first cell, or the end of the
				// sheet, stops the load.
				for (row = 3; row < sheet.GetLength(0); ++row) {
					Data.Values info = new Data.Values();
					col = 0;

					if (sheet[row, 0].ToUpper() == "EOF" || sheet[row, 0].Length == 0) break;

					info.id = System.Convert.ToInt32(sheet[row, 0]);
					col++;
					// Text is taken as it stands, so in this row only id and type can fail
					// conversion.
					info.des = System.Convert.ToString(sheet[row, 1]);
					col++;
					info.type = System.Convert.ToInt32(sheet[row, 2]);
					col++;

					// Duplicate ids are only reported on the console; the row is added anyway.
					foreach(Data.Values already in list) {
						if (already.id == info.id) {
							System.Console.WriteLine("Data.id:" + already.id.ToString() + ") Duplicated!!");
						}
					}
					Add(info);
				}
			} catch (System.Exception e) {
				// row+1 and col+65 give a 1-based row and a column letter: type failing at row
				// index 4 gives row:5 col:C.
				throw new System.Exception(" convert failure : excel(X_RuneV3_attri_des).sheet(Data) row:" + (row+1).ToString() + " col:" + System.Convert.ToChar(col+65) + "\n" + e.ToString());
			} finally {
				importer.Dispose();
			}
		}

		public static void WriteFile(System.IO.Stream stream) {
			ReaL.Packet packet = new ReaL.Packet();
			foreach (TBL.X_RuneV3_attri_des.Data.Values item in list) {
				// The Packet is cleared before each record, since one Packet serves the whole
				// list.
				packet.clear();
				item.WritePacket(packet);

				packet.setValidPacket(false);
				stream.Write(packet.getPacketBuffer(), 0, packet.getPacketSize());
			}
		}
	}
}
