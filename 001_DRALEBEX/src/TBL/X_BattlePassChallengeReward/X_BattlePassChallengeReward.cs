/*
 * Moves one table between a workbook sheet, a packet-encoded .bytes file and the static Data.list
 * and Data.map. Loader.Init registers the record factory and empties both collections. ExcelLoad
 * then fills them from the "Data" sheet, and WriteFile serializes them to a temporary file that
 * replaces X_BattlePassChallengeReward.bytes only when the bytes differ. ReadFile goes the other
 * way: it decodes packets from a stream through ReaL.ProtocolBroker and adds those whose
 * repository id names this table. Each record's Write and Read must list the fields in the same
 * order.
 */
using System.IO;

namespace TBL.X_BattlePassChallengeReward
{
	public class Loader : ReaL.ILoader
	{
		public Loader()
		{
		}


		/// <summary>
		/// Runs the factory registration before the collections are filled, so records built by
		/// ReaL.ProtocolBroker while reading can find their factory.
		/// </summary>
		public void Init()
		{
			Data.Values.Factory.Init();
			Data.list.Clear();
			Data.map.Clear();
		}

		public void ExcelLoad(string path)
		{
			Data.ExcelLoad(path);
		}

		/// <summary>
		/// Copies tempFileName over fileName only when fileName is missing or its content differs,
		/// so identical output leaves the existing file untouched.
		/// </summary>
		public void CheckReplaceFile(string tempFileName, string fileName)
		{
			if (File.Exists(fileName))
			{
				bool isSame = true;
				BinaryReader fileReader = new BinaryReader(File.OpenRead(fileName));
				BinaryReader tempReader = new BinaryReader(File.OpenRead(tempFileName));
				if (fileReader.BaseStream.Length != tempReader.BaseStream.Length)
				{
					isSame = false;
				}
				// The loop runs only when both lengths are equal, so stopping at the end of
				// fileReader never reads tempReader past its end.
				while (isSame && fileReader.BaseStream.Length > fileReader.BaseStream.Position)
				{
					if (fileReader.ReadByte() != tempReader.ReadByte())
					{
						isSame = false;
						break;
					}
				}
				// Both streams are closed before the copy, so neither file is still held open when
				// File.Copy overwrites the target.
				fileReader.BaseStream.Close();
				tempReader.BaseStream.Close();
				if (!isSame)
				{
					File.Copy(tempFileName, fileName, true);
				}
			}
			else
			{
				File.Copy(tempFileName, fileName, true);
			}
		}

		/// <summary>
		/// The appended backslash makes GetDirectoryName return path itself: "C:\data" becomes
		/// "C:\data\X_BattlePassChallengeReward.bytes". The temporary file is deleted after the
		/// comparison step.
		/// </summary>
		public void WriteFile(string path)
		{
			string tempFileName = Path.GetTempFileName();
			FileStream fileStream = new FileStream(tempFileName, FileMode.Create);
			Data.WriteFile(fileStream);
			fileStream.Close();
			this.CheckReplaceFile(tempFileName, Path.GetDirectoryName(path + "\\") + "\\X_BattlePassChallengeReward.bytes");
			File.Delete(tempFileName);
		}

		public string GetFileName()
		{
			return "X_BattlePassChallengeReward";
		}

		/// <summary>
		/// Reads the stream in 1024-byte chunks and adds each chunk to packetBuffer. The inner loop
		/// then takes packets from it while readPacket returns true. The stream is closed at the
		/// end, also after a failure.
		/// </summary>
		public void ReadFile(Stream stream, string language)
		{
			if (language.Length > 0)
			{
			}
			byte[] buffer = new byte[1024];
			ReaL.Packet packet = new ReaL.Packet();
			ReaL.PacketBuffer packetBuffer = new ReaL.PacketBuffer();
			packetBuffer.Init();
			int readSize = 1;
			// readSize starts at 1 only to enter the loop; a read of 0 bytes ends it after the final
			// chunk is fed to the buffer.
			while (readSize > 0)
			{
				try
				{
					readSize = stream.Read(buffer, 0, buffer.GetLength(0));
					packetBuffer.addBuffer(buffer, readSize);
					while (packetBuffer.readPacket(ref packet))
					{
						ReaL.Protocol protocol = ReaL.ProtocolBroker.createProtocol(packet);
						// A packet the broker cannot turn into a protocol stops draining the
						// buffer for this chunk, but reading of the stream goes on.
						if (protocol == null)
						{
							break;
						}
						string repositoryId = protocol.repository_id();
						// Records of other tables in the same stream are skipped; only the id this
						// table's Values returns is added.
						if (repositoryId != null && repositoryId == "TBL.X_BattlePassChallengeReward.Data")
						{
							Data.Add((protocol as Data.Values));
						}
					}
				}
				catch (System.Exception e)
				{
					// An exception is logged and ends the outer loop by zeroing readSize instead
					// of propagating to the caller.
					System.Console.WriteLine(e);
					readSize = 0;
				}
			}
			stream.Close();
		}
	}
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

			public int Unlock_Level;

			public int Challenge_Name;

			public int Reward_Type;

			public int Reward_Count;

			public override ReaL.Protocol Create()
			{
				return new Data.Values();
			}

			public override string repository_id()
			{
				return "TBL.X_BattlePassChallengeReward.Data";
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
				self.Unlock_Level = 0;
				self.Challenge_Name = 0;
				self.Reward_Type = 0;
				self.Reward_Count = 0;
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
				this.Unlock_Level = arg.Unlock_Level;
				this.Challenge_Name = arg.Challenge_Name;
				this.Reward_Type = arg.Reward_Type;
				this.Reward_Count = arg.Reward_Count;
			}

			/// <summary>
			/// Every field is compared without short-circuit, and the result is true only if all
			/// seven are equal.
			/// </summary>
			public bool Compare(Data.Values arg)
			{
				bool result = true;
				result &= this.ID == arg.ID;
				result &= this.Season_ID == arg.Season_ID;
				result &= this.Challenge_Level == arg.Challenge_Level;
				result &= this.Unlock_Level == arg.Unlock_Level;
				result &= this.Challenge_Name == arg.Challenge_Name;
				result &= this.Reward_Type == arg.Reward_Type;
				result &= this.Reward_Count == arg.Reward_Count;
				return result;
			}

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
			/// Write and Read share this field order: ID, Season_ID, Challenge_Level, Unlock_Level,
			/// Challenge_Name, Reward_Type, Reward_Count.
			/// </summary>
			public static void Write(ReaL.Packet packet, Data.Values arg)
			{
				ReaL.Protocol.Write(packet, arg.ID);
				ReaL.Protocol.Write(packet, arg.Season_ID);
				ReaL.Protocol.Write(packet, arg.Challenge_Level);
				ReaL.Protocol.Write(packet, arg.Unlock_Level);
				ReaL.Protocol.Write(packet, arg.Challenge_Name);
				ReaL.Protocol.Write(packet, arg.Reward_Type);
				ReaL.Protocol.Write(packet, arg.Reward_Count);
			}

			public static void Read(ReaL.Packet packet, ref Data.Values arg)
			{
				ReaL.Protocol.Read(packet, ref arg.ID);
				ReaL.Protocol.Read(packet, ref arg.Season_ID);
				ReaL.Protocol.Read(packet, ref arg.Challenge_Level);
				ReaL.Protocol.Read(packet, ref arg.Unlock_Level);
				ReaL.Protocol.Read(packet, ref arg.Challenge_Name);
				ReaL.Protocol.Read(packet, ref arg.Reward_Type);
				ReaL.Protocol.Read(packet, ref arg.Reward_Count);
			}

			public class Factory : ReaL.ProtocolFactory 
			{
				public Factory()
				{
				}


				/// <summary>
				/// Registers under the name X_BattlePassChallengeReward and skips the call once
				/// selfInstance holds a factory.
				/// </summary>
				public static void Init()
				{
					if (Data.Values.Factory.selfInstance != null)
					{
						return;
					}
					Data.Values.Factory.selfInstance = (ReaL.ProtocolBroker.registProtocolFactory("X_BattlePassChallengeReward", 0, new Data.Values.Factory()) as Data.Values.Factory);
				}

				public static Data.Values.Factory Instance()
				{
					return Data.Values.Factory.selfInstance;
				}

				public override string repository_id()
				{
					return "TBL.X_BattlePassChallengeReward.Data";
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

		public static System.Collections.Generic.Dictionary<int, Data.Values> map = new System.Collections.Generic.Dictionary<int, Data.Values>();

		/// <summary>
		/// List keeps every added record while map keeps the last record per ID.
		/// </summary>
		public static void Add(Data.Values item)
		{
            Data.list.Add(item);
            Data.map[item.ID] = item;
        }

		/// <summary>
		/// Converts columns 0 to 6 of each row from index 3 on, tracking row and col so that the
		/// catch can name the failing cell. Only list is cleared here; Loader.Init clears both
		/// collections.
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
					// An empty first cell or "EOF" in any case ends the table; a null first cell
					// makes ToUpper throw into the catch.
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
					values.Unlock_Level = System.Convert.ToInt32(sheet[row, 3]);
					col++;
					values.Challenge_Name = System.Convert.ToInt32(sheet[row, 4]);
					col++;
					values.Reward_Type = System.Convert.ToInt32(sheet[row, 5]);
					col++;
					values.Reward_Count = System.Convert.ToInt32(sheet[row, 6]);
					col++;
					// Duplicates are only printed to the console; the row is still added, and map
					// ends up holding the later one.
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
				// With ID at index 3 failing, col is 0 and row is 3, so the message reads row:4
				// col:A.
				throw new System.Exception(string.Concat(new string[]
				{
					" convert failure : excel(X_BattlePassChallengeReward).sheet(Data) row:",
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
		/// Each record goes out as a separate packet, written in list order from a packet cleared
		/// before each record.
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
