/*
 * Keeps one table's records as Data.Values objects in the static list, with map indexing them by
 * ID. ExcelLoad builds records from the "Data" sheet of a workbook and stores each through Add.
 * WriteFile turns every record in list into one packet via WritePacket and writes the packets to a
 * stream in list order. Values.Read must take the fields in the order Values.Write puts them,
 * because only position tells them apart. Values.factoryObject returns whatever Factory.Init
 * stored, so it is null until Factory.Init has run.
 */
namespace TBL.X_BattlePassChallenge
{
	public class Data
	{
		[System.Serializable]
		public class Values : ReaL.Protocol 
		{
			public Values()
			{
			}


			public int ID;

			public int Season_ID;

			public int Challenge_Level;

			public int Challenge_Des;

			public int Rule_ID;

			public int Event_Param;

			public int Max_progress;

			public override ReaL.Protocol Create()
			{
				return new Data.Values();
			}

			public override string repository_id()
			{
				return "TBL.X_BattlePassChallenge.Data";
			}

			public override void Init()
			{
				Init(this);
			}

			public static void Init(Data.Values self)
			{
				self.ID = 0;
				self.Season_ID = 0;
				self.Challenge_Level = 0;
				self.Challenge_Des = 0;
				self.Rule_ID = 0;
				self.Event_Param = 0;
				self.Max_progress = 0;
			}

			public override ReaL.ProtocolFactory factoryObject()
			{
				return Data.Values.Factory.Instance();
			}

			public void CopyFrom(Data.Values arg)
			{
				this.ID = arg.ID;
				this.Season_ID = arg.Season_ID;
				this.Challenge_Level = arg.Challenge_Level;
				this.Challenge_Des = arg.Challenge_Des;
				this.Rule_ID = arg.Rule_ID;
				this.Event_Param = arg.Event_Param;
				this.Max_progress = arg.Max_progress;
			}

			/// <summary>
			/// Uses &amp;= rather than &amp;&amp; so every field is compared, and returns true only
			/// when all seven match; two records differing only in Max_progress give false.
			/// </summary>
			public bool Compare(Data.Values arg)
			{
				bool result = true;
				result &= this.ID == arg.ID;
				result &= this.Season_ID == arg.Season_ID;
				result &= this.Challenge_Level == arg.Challenge_Level;
				result &= this.Challenge_Des == arg.Challenge_Des;
				result &= this.Rule_ID == arg.Rule_ID;
				result &= this.Event_Param == arg.Event_Param;
				result &= this.Max_progress == arg.Max_progress;
				return result;
			}

			/// <summary>
			/// Writes the base ReaL.Protocol part before the seven fields, while ReadPacket reads
			/// only the fields.
			/// </summary>
			public override void WritePacket(ReaL.Packet packet)
			{
				ReaL.Protocol.Write(packet, this);
				Data.Values.Write(packet, this);
			}

			public override void ReadPacket(ReaL.Packet packet)
			{
				Data.Values arg = this;
				Data.Values.Read(packet, ref arg);
			}

			/// <summary>
			/// This order is the record layout, and Read mirrors it, so adding or moving a field
			/// means changing both methods together.
			/// </summary>
			public static void Write(ReaL.Packet packet, Data.Values arg)
			{
				ReaL.Protocol.Write(packet, arg.ID);
				ReaL.Protocol.Write(packet, arg.Season_ID);
				ReaL.Protocol.Write(packet, arg.Challenge_Level);
				ReaL.Protocol.Write(packet, arg.Challenge_Des);
				ReaL.Protocol.Write(packet, arg.Rule_ID);
				ReaL.Protocol.Write(packet, arg.Event_Param);
				ReaL.Protocol.Write(packet, arg.Max_progress);
			}

			public static void Read(ReaL.Packet packet, ref Data.Values arg)
			{
				ReaL.Protocol.Read(packet, ref arg.ID);
				ReaL.Protocol.Read(packet, ref arg.Season_ID);
				ReaL.Protocol.Read(packet, ref arg.Challenge_Level);
				ReaL.Protocol.Read(packet, ref arg.Challenge_Des);
				ReaL.Protocol.Read(packet, ref arg.Rule_ID);
				ReaL.Protocol.Read(packet, ref arg.Event_Param);
				ReaL.Protocol.Read(packet, ref arg.Max_progress);
			}

			public class Factory : ReaL.ProtocolFactory 
			{
				public Factory()
				{
				}


				/// <summary>
				/// Registers a new Factory with ReaL.ProtocolBroker and keeps the result; once
				/// selfInstance is non-null, later calls return at once.
				/// </summary>
				public static void Init()
				{
					if (Data.Values.Factory.selfInstance != null)
					{
						return;
					}
					Data.Values.Factory.selfInstance = (ReaL.ProtocolBroker.registProtocolFactory("X_BattlePassChallenge", 0, new Data.Values.Factory()) as Data.Values.Factory);
				}

				public static Data.Values.Factory Instance()
				{
					return Data.Values.Factory.selfInstance;
				}

				public override string repository_id()
				{
					return "TBL.X_BattlePassChallenge.Data";
				}

				public override ReaL.Protocol Create()
				{
					return new Data.Values();
				}

				public static Data.Values.Factory selfInstance = null;
			}
		}


		public Data()
		{
		}

		public static System.Collections.Generic.List<Data.Values> list = new System.Collections.Generic.List<Data.Values>();

		/// <summary>
		/// Holds one record per ID; for a repeated ID the record added last wins.
		/// </summary>
		public static System.Collections.Generic.Dictionary<int, Data.Values> map = new System.Collections.Generic.Dictionary<int, Data.Values>();

		/// <summary>
		/// The indexer assignment overwrites an existing ID instead of throwing as Dictionary.Add
		/// would, so list can hold more entries than map.
		/// </summary>
		public static void Add(Data.Values item)
		{
            Data.list.Add(item);
            Data.map[item.ID] = item;
        }

		/// <summary>
		/// Starts at row index 3, so the first three sheet rows are skipped. Only list is cleared
		/// here; map keeps older entries until an ID overwrites them. The importer is disposed
		/// whether loading succeeds or fails.
		/// </summary>
		public static void ExcelLoad(string path)
		{
			int row = 0;
			int col = 0;
			ExcelImporter excelImporter = new ExcelImporter();
			try
			{
				excelImporter.Open(path);
				string[,] sheet = excelImporter.GetSheet("Data");
				Data.list.Clear();
				for (row = 3; row < sheet.GetLength(0); row++)
				{
					col = 0;
					Data.Values values = new Data.Values();
					// The first row whose first cell is "EOF" in any letter case, or empty, ends
					// the load; later rows are ignored even if filled.
					if (sheet[row, 0].ToUpper() == "EOF" || sheet[row, 0].Length == 0)
					{
						break;
					}
					values.ID = System.Convert.ToInt32(sheet[row, 0]);
					col++;
					values.Season_ID = System.Convert.ToInt32(sheet[row, 1]);
					col++;
					values.Challenge_Level = System.Convert.ToInt32(sheet[row, 2]);
					col++;
					values.Challenge_Des = System.Convert.ToInt32(sheet[row, 3]);
					col++;
					values.Rule_ID = System.Convert.ToInt32(sheet[row, 4]);
					col++;
					values.Event_Param = System.Convert.ToInt32(sheet[row, 5]);
					col++;
					values.Max_progress = System.Convert.ToInt32(sheet[row, 6]);
					col++;
					// A repeated ID is only reported on the console: with IDs 5, 7, 5 the list
					// holds three records and map[5] holds the third.
					foreach (Data.Values existing in Data.list)
					{
						if (existing.ID == values.ID)
						{
							System.Console.WriteLine(string.Concat(new string[]
							{
								"Data.ID:",
								existing.ID.ToString(),
								") Duplicated!!"
							}));
						}
					}
					Data.Add(values);
				}
			}
			catch (System.Exception ex)
			{
				// col counts the columns already converted, so col + 65 gives the failing column
				// letter: col = 2 gives 'C'. Rows are reported 1-based, so index 3 prints as row
				// 4.
				throw new System.Exception(string.Concat(new string[]
				{
					" convert failure : excel(X_BattlePassChallenge).sheet(Data) row:",
					(row + 1).ToString(),
					" col:",
					System.Convert.ToChar(col + 65).ToString(),
					"\n",
					ex.ToString()
				}));
			}
			finally
			{
				excelImporter.Dispose();
			}
		}

		/// <summary>
		/// One packet is reused and cleared before each record, and each record writes exactly
		/// getPacketSize bytes; an empty list writes nothing.
		/// </summary>
		public static void WriteFile(System.IO.Stream stream)
		{
			ReaL.Packet packet = new ReaL.Packet();
			foreach (Data.Values values in Data.list)
			{
				packet.clear();
				values.WritePacket(packet);
				packet.setValidPacket(false);
				stream.Write(packet.getPacketBuffer(), 0, packet.getPacketSize());
			}
		}
	}
}
