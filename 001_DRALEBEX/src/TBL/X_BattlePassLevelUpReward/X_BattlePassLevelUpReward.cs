/*
 * Moves one table of level-up reward rows between a workbook sheet, a packet-encoded .bytes file
 * and the static Data.list and Data.map. Loader.Init registers the record factory and clears both
 * collections. ExcelLoad fills them from the "Data" sheet, and WriteFile serializes them to a
 * temporary file that replaces X_BattlePassLevelUpReward.bytes only when the bytes change.
 * ReadFile decodes packets from a stream back into records of this table. Each record carries
 * three six-slot int arrays; these are laid out slot by slot in the sheet but array by array in
 * packets.
 */
using System.IO;

namespace TBL.X_BattlePassLevelUpReward
{
	public class Loader : ReaL.ILoader
	{
		public Loader()
		{
		}


		/// <summary>
		/// Registration comes first, so ReaL.ProtocolBroker can build this table's records when
		/// ReadFile runs.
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
		/// Compares the two files by length and then byte by byte, and copies over fileName only
		/// when it is missing or different.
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
				// Entered only when both lengths are equal, so tempReader cannot run out before
				// fileReader.
				while (isSame && fileReader.BaseStream.Length > fileReader.BaseStream.Position)
				{
					if (fileReader.ReadByte() != tempReader.ReadByte())
					{
						isSame = false;
						break;
					}
				}
				// The readers are closed before any copy, so the target file is no longer open
				// when File.Copy overwrites it.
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
		/// The record packets are written into a file from Path.GetTempFileName, which
		/// FileMode.Create truncates. Adding a backslash before GetDirectoryName keeps path as the
		/// folder: "D:\out" gives "D:\out\X_BattlePassLevelUpReward.bytes". The temporary file is
		/// deleted after the comparison.
		/// </summary>
		public void WriteFile(string path)
		{
			string tempFileName = Path.GetTempFileName();
			FileStream fileStream = new FileStream(tempFileName, FileMode.Create);
			Data.WriteFile(fileStream);
			fileStream.Close();
			this.CheckReplaceFile(tempFileName, Path.GetDirectoryName(path + "\\") + "\\X_BattlePassLevelUpReward.bytes");
			File.Delete(tempFileName);
		}

		public string GetFileName()
		{
			return "X_BattlePassLevelUpReward";
		}

		/// <summary>
		/// The stream is consumed in 1024-byte chunks that are fed to packetBuffer; the inner loop
		/// takes packets out while readPacket returns true.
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
			while (readSize > 0)
			{
				try
				{
					readSize = stream.Read(buffer, 0, buffer.GetLength(0));
					packetBuffer.addBuffer(buffer, readSize);
					while (packetBuffer.readPacket(ref packet))
					{
						// A null protocol stops draining the buffer for this chunk only; the outer
						// loop still reads the next chunk.
						ReaL.Protocol protocol = ReaL.ProtocolBroker.createProtocol(packet);
						if (protocol == null)
						{
							break;
						}
						string repositoryId = protocol.repository_id();
						// Only records whose repository id names this table are added; packets of
						// other tables are dropped.
						if (repositoryId != null && repositoryId == "TBL.X_BattlePassLevelUpReward.Data")
						{
							Data.Add((protocol as Data.Values));
						}
					}
				}
				catch (System.Exception e)
				{
					// Errors are printed and stop the reading, and records added before the error
					// stay in Data.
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


			public int Id;

			public int Season_Id;

			public int Level;

			public int LevelUp_Exp;

			public int Normal_RewardType;

			public int Normal_RewardCount;

			/// <summary>
			/// Premium_RewardType, Premium_RewardCount and FxID each hold six slots, with index n
			/// of all three taken from the same group of sheet columns.
			/// </summary>
			public int[] Premium_RewardType = new int[6];

			public int[] Premium_RewardCount = new int[6];

			public int[] FxID = new int[6];

			/// <summary>
			/// Starts as an empty string rather than null, and Init restores that.
			/// </summary>
			public string BackgroundID = string.Empty;

			public override ReaL.Protocol Create()
			{
				return new Data.Values();
			}

			public override string repository_id()
			{
				return "TBL.X_BattlePassLevelUpReward.Data";
			}

			public override void Init()
			{
				Init(this);
			}

			/// <summary>
			/// Replaces the three arrays with new zeroed ones instead of clearing them, so arrays
			/// obtained from this record earlier keep their old values.
			/// </summary>
			public static void Init(Data.Values self)
			{
				self.Id = 0;
				self.Season_Id = 0;
				self.Level = 0;
				self.LevelUp_Exp = 0;
				self.Normal_RewardType = 0;
				self.Normal_RewardCount = 0;
				self.Premium_RewardType = new int[6];
				self.Premium_RewardCount = new int[6];
				self.FxID = new int[6];
				self.BackgroundID = string.Empty;
			}

			public override ReaL.ProtocolFactory factoryObject()
			{
				return Data.Values.Factory.Instance();
			}

			/// <summary>
			/// Copies array elements into this record's own arrays rather than sharing arg's
			/// arrays, so later changes to arg's arrays do not reach this record. Only slots 0 to 5
			/// are copied.
			/// </summary>
			public void CopyFrom(Data.Values arg)
			{
				this.Id = arg.Id;
				this.Season_Id = arg.Season_Id;
				this.Level = arg.Level;
				this.LevelUp_Exp = arg.LevelUp_Exp;
				this.Normal_RewardType = arg.Normal_RewardType;
				this.Normal_RewardCount = arg.Normal_RewardCount;
				this.Premium_RewardType[0] = arg.Premium_RewardType[0];
				this.Premium_RewardCount[0] = arg.Premium_RewardCount[0];
				this.FxID[0] = arg.FxID[0];
				this.Premium_RewardType[1] = arg.Premium_RewardType[1];
				this.Premium_RewardCount[1] = arg.Premium_RewardCount[1];
				this.FxID[1] = arg.FxID[1];
				this.Premium_RewardType[2] = arg.Premium_RewardType[2];
				this.Premium_RewardCount[2] = arg.Premium_RewardCount[2];
				this.FxID[2] = arg.FxID[2];
				this.Premium_RewardType[3] = arg.Premium_RewardType[3];
				this.Premium_RewardCount[3] = arg.Premium_RewardCount[3];
				this.FxID[3] = arg.FxID[3];
				this.Premium_RewardType[4] = arg.Premium_RewardType[4];
				this.Premium_RewardCount[4] = arg.Premium_RewardCount[4];
				this.FxID[4] = arg.FxID[4];
				this.Premium_RewardType[5] = arg.Premium_RewardType[5];
				this.Premium_RewardCount[5] = arg.Premium_RewardCount[5];
				this.FxID[5] = arg.FxID[5];
				this.BackgroundID = arg.BackgroundID;
			}

			/// <summary>
			/// Compares every scalar, all six slots of each array, and BackgroundID by string
			/// value; the result is true only if all of them match.
			/// </summary>
			public bool Compare(Data.Values arg)
			{
				bool result = true;
				result &= this.Id == arg.Id;
				result &= this.Season_Id == arg.Season_Id;
				result &= this.Level == arg.Level;
				result &= this.LevelUp_Exp == arg.LevelUp_Exp;
				result &= this.Normal_RewardType == arg.Normal_RewardType;
				result &= this.Normal_RewardCount == arg.Normal_RewardCount;
				result &= this.Premium_RewardType[0] == arg.Premium_RewardType[0];
				result &= this.Premium_RewardCount[0] == arg.Premium_RewardCount[0];
				result &= this.FxID[0] == arg.FxID[0];
				result &= this.Premium_RewardType[1] == arg.Premium_RewardType[1];
				result &= this.Premium_RewardCount[1] == arg.Premium_RewardCount[1];
				result &= this.FxID[1] == arg.FxID[1];
				result &= this.Premium_RewardType[2] == arg.Premium_RewardType[2];
				result &= this.Premium_RewardCount[2] == arg.Premium_RewardCount[2];
				result &= this.FxID[2] == arg.FxID[2];
				result &= this.Premium_RewardType[3] == arg.Premium_RewardType[3];
				result &= this.Premium_RewardCount[3] == arg.Premium_RewardCount[3];
				result &= this.FxID[3] == arg.FxID[3];
				result &= this.Premium_RewardType[4] == arg.Premium_RewardType[4];
				result &= this.Premium_RewardCount[4] == arg.Premium_RewardCount[4];
				result &= this.FxID[4] == arg.FxID[4];
				result &= this.Premium_RewardType[5] == arg.Premium_RewardType[5];
				result &= this.Premium_RewardCount[5] == arg.Premium_RewardCount[5];
				result &= this.FxID[5] == arg.FxID[5];
				result &= this.BackgroundID == arg.BackgroundID;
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
			/// Each array is written as its length followed by its elements, all of
			/// Premium_RewardType first, then all of Premium_RewardCount, then all of FxID, with
			/// BackgroundID last.
			/// </summary>
			public static void Write(ReaL.Packet packet, Data.Values arg)
			{
				ReaL.Protocol.Write(packet, arg.Id);
				ReaL.Protocol.Write(packet, arg.Season_Id);
				ReaL.Protocol.Write(packet, arg.Level);
				ReaL.Protocol.Write(packet, arg.LevelUp_Exp);
				ReaL.Protocol.Write(packet, arg.Normal_RewardType);
				ReaL.Protocol.Write(packet, arg.Normal_RewardCount);
				ReaL.Protocol.Write(packet, arg.Premium_RewardType.Length);
				foreach (int value in arg.Premium_RewardType)
				{
					ReaL.Protocol.Write(packet, value);
				}
				ReaL.Protocol.Write(packet, arg.Premium_RewardCount.Length);
				foreach (int value in arg.Premium_RewardCount)
				{
					ReaL.Protocol.Write(packet, value);
				}
				ReaL.Protocol.Write(packet, arg.FxID.Length);
				foreach (int value in arg.FxID)
				{
					ReaL.Protocol.Write(packet, value);
				}
				ReaL.Protocol.Write(packet, arg.BackgroundID);
			}

			/// <summary>
			/// Reads each array's count and then fills the arrays this record already holds, so it
			/// relies on every written count fitting their six slots. Order must stay identical to
			/// Write.
			/// </summary>
			public static void Read(ReaL.Packet packet, ref Data.Values arg)
			{
				ReaL.Protocol.Read(packet, ref arg.Id);
				ReaL.Protocol.Read(packet, ref arg.Season_Id);
				ReaL.Protocol.Read(packet, ref arg.Level);
				ReaL.Protocol.Read(packet, ref arg.LevelUp_Exp);
				ReaL.Protocol.Read(packet, ref arg.Normal_RewardType);
				ReaL.Protocol.Read(packet, ref arg.Normal_RewardCount);
				int premiumRewardTypeSize = 0;
				ReaL.Protocol.Read(packet, ref premiumRewardTypeSize);
				for (int i = 0; i < premiumRewardTypeSize; i++)
				{
					ReaL.Protocol.Read(packet, ref arg.Premium_RewardType[i]);
				}
				int premiumRewardCountSize = 0;
				ReaL.Protocol.Read(packet, ref premiumRewardCountSize);
				for (int j = 0; j < premiumRewardCountSize; j++)
				{
					ReaL.Protocol.Read(packet, ref arg.Premium_RewardCount[j]);
				}
				int fxIdSize = 0;
				ReaL.Protocol.Read(packet, ref fxIdSize);
				for (int k = 0; k < fxIdSize; k++)
				{
					ReaL.Protocol.Read(packet, ref arg.FxID[k]);
				}
				ReaL.Protocol.Read(packet, ref arg.BackgroundID);
			}

			public class Factory : ReaL.ProtocolFactory 
			{
				public Factory()
				{
				}


				/// <summary>
				/// Registers under the name X_BattlePassLevelUpReward and does nothing once
				/// selfInstance is set.
				/// </summary>
				public static void Init()
				{
					if (Data.Values.Factory.selfInstance != null)
					{
						return;
					}
					Data.Values.Factory.selfInstance = (ReaL.ProtocolBroker.registProtocolFactory("X_BattlePassLevelUpReward", 0, new Data.Values.Factory()) as Data.Values.Factory);
				}

				public static Data.Values.Factory Instance()
				{
					return Data.Values.Factory.selfInstance;
				}

				public override string repository_id()
				{
					return "TBL.X_BattlePassLevelUpReward.Data";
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
		/// List keeps every added record, while map stores by Id, so for a repeated Id the later
		/// record replaces the earlier one.
		/// </summary>
		public static void Add(Data.Values item)
		{
            Data.list.Add(item);
            Data.map[item.Id] = item;
        }

		/// <summary>
		/// Reads rows from index 3 onward, so the first three sheet rows are skipped. Only list is
		/// cleared here; Loader.Init clears map as well. The importer is disposed whether loading
		/// succeeds or fails.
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
					// The table ends at the first row whose first cell is empty or "EOF" in any
					// case; a null first cell throws into the catch.
					if (sheet[row, 0].ToUpper() == "EOF" || sheet[row, 0].Length == 0)
					{
						break;
					}
					values.Id = System.Convert.ToInt32(sheet[row, 0]);
					col++;
					values.Season_Id = System.Convert.ToInt32(sheet[row, 1]);
					col++;
					values.Level = System.Convert.ToInt32(sheet[row, 2]);
					col++;
					values.LevelUp_Exp = System.Convert.ToInt32(sheet[row, 3]);
					col++;
					values.Normal_RewardType = System.Convert.ToInt32(sheet[row, 4]);
					col++;
					values.Normal_RewardCount = System.Convert.ToInt32(sheet[row, 5]);
					col++;
					// Columns 6 to 23 come in groups of three per slot n: type at 6+3n, count at
					// 7+3n and FxID at 8+3n. Slot 2, for example, reads columns 12, 13 and 14,
					// reported as M, N and O.
					values.Premium_RewardType[0] = System.Convert.ToInt32(sheet[row, 6]);
					col++;
					values.Premium_RewardCount[0] = System.Convert.ToInt32(sheet[row, 7]);
					col++;
					values.FxID[0] = System.Convert.ToInt32(sheet[row, 8]);
					col++;
					values.Premium_RewardType[1] = System.Convert.ToInt32(sheet[row, 9]);
					col++;
					values.Premium_RewardCount[1] = System.Convert.ToInt32(sheet[row, 10]);
					col++;
					values.FxID[1] = System.Convert.ToInt32(sheet[row, 11]);
					col++;
					values.Premium_RewardType[2] = System.Convert.ToInt32(sheet[row, 12]);
					col++;
					values.Premium_RewardCount[2] = System.Convert.ToInt32(sheet[row, 13]);
					col++;
					values.FxID[2] = System.Convert.ToInt32(sheet[row, 14]);
					col++;
					values.Premium_RewardType[3] = System.Convert.ToInt32(sheet[row, 15]);
					col++;
					values.Premium_RewardCount[3] = System.Convert.ToInt32(sheet[row, 16]);
					col++;
					values.FxID[3] = System.Convert.ToInt32(sheet[row, 17]);
					col++;
					values.Premium_RewardType[4] = System.Convert.ToInt32(sheet[row, 18]);
					col++;
					values.Premium_RewardCount[4] = System.Convert.ToInt32(sheet[row, 19]);
					col++;
					values.FxID[4] = System.Convert.ToInt32(sheet[row, 20]);
					col++;
					values.Premium_RewardType[5] = System.Convert.ToInt32(sheet[row, 21]);
					col++;
					values.Premium_RewardCount[5] = System.Convert.ToInt32(sheet[row, 22]);
					col++;
					values.FxID[5] = System.Convert.ToInt32(sheet[row, 23]);
					col++;
					// Taken as text without parsing, so this column cannot fail with a format
					// error.
					values.BackgroundID = System.Convert.ToString(sheet[row, 24]);
					col++;
					// A repeated Id is only printed; the row is still added to list, and map keeps
					// the newest.
					foreach (Data.Values existing in Data.list)
					{
						if (existing.Id == values.Id)
						{
							System.Console.WriteLine(string.Concat(new string[]
							{
								"Data.Id:",
								existing.Id.ToString(),
								") Duplicated!!"
							}));
						}
					}
					Data.Add(values);
				}
			}
			catch (System.Exception ex)
			{
				// col reaches up to 25 columns here, so the reported letter runs from 'A' to 'Y';
				// column index 24 shows as 'Y'.
				throw new System.Exception(string.Concat(new string[]
				{
					" convert failure : excel(X_BattlePassLevelUpReward).sheet(Data) row:",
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
		/// Writes one packet per record in list order, clearing the shared packet first; an empty
		/// list produces an empty stream.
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
