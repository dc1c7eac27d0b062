/*
 * Loads the X_RankV2 table into the static Data.list and Data.map, either from a spreadsheet or
 * from a packed .bytes stream, and writes it back out. Loader drives the flow. Init registers the
 * Values factory and empties both collections. ExcelLoad or ReadFile then fill them. WriteFile
 * serializes the list into a temp file and replaces the target only when the bytes differ. Each
 * record is a Values object that writes and reads its fields in one fixed order, with each int
 * array sent as a length followed by its elements.
 */
using System;
using System.Collections.Generic;
using TBL;

namespace TBL.X_RankV2
{
	public class Loader : ReaL.ILoader
	{
		public Loader()
		{
		}
		
		public void Init()
		{
			// Registration happens before the collections are cleared and before any load.
			// Values.factoryObject returns null until this has run.
			Data.Values.Factory.Init();
			Data.list.Clear();
			Data.map.Clear();
		}

		public void ExcelLoad(string path)
		{
			Data.ExcelLoad(path);
		}

		public void CheckReplaceFile(string tempFileName, string fileName)
		{
			// The target is written only when it is missing or its content differs, so an
			// unchanged table leaves the existing file and its modification time as they were.
			if (System.IO.File.Exists(fileName))
			{
				bool isSame = true;
				System.IO.BinaryReader src = new System.IO.BinaryReader(System.IO.File.OpenRead(fileName));
				System.IO.BinaryReader tempReader = new System.IO.BinaryReader(System.IO.File.OpenRead(tempFileName));
				// When the lengths differ, the byte loop is skipped entirely. When they are equal,
				// the loop compares byte by byte and stops at the first difference.
				if (src.BaseStream.Length != tempReader.BaseStream.Length)
					isSame = false;
				while(isSame && src.BaseStream.Length > src.BaseStream.Position)
				{
					if (src.ReadByte() != tempReader.ReadByte())
					{
						isSame = false;
						break;
					}
				}
				// Both streams are closed before the copy, so neither file is still held open when
				// the target is overwritten.
				src.BaseStream.Close();
				tempReader.BaseStream.Close();
				if (isSame == false)
					System.IO.File.Copy(tempFileName, fileName, true);
			}
			else
			{
				System.IO.File.Copy(tempFileName, fileName, true);
			}
		}

		public void WriteFile(string path)
		{
			// Output goes to a fresh temp file first. That file is closed before the comparison
			// and deleted after it.
			string tempFileName = System.IO.Path.GetTempFileName();
			System.IO.Stream stream = new System.IO.FileStream(tempFileName, System.IO.FileMode.Create);
			Data.WriteFile(stream);
			stream.Close();
			// Appending a backslash before GetDirectoryName keeps the whole path as the directory;
			// for example, path C:\out gives C:\out\X_RankV2.bytes.
			CheckReplaceFile(tempFileName, System.IO.Path.GetDirectoryName(path + "\\") + "\\" + GetFileName() + ".bytes");
			System.IO.File.Delete(tempFileName);
		}

		public string GetFileName()
		{
			return "X_RankV2";
		}

		public void ReadFile(System.IO.Stream stream, string language)
		{
			if (language.Length > 0) { }

			// Chunks of up to 1024 bytes are appended to pbuffer. The inner loop then takes out
			// packets for as long as readPacket returns true on what has arrived so far.
			byte[] buffer = new byte[1024];
			ReaL.Packet packet = new ReaL.Packet();
			ReaL.PacketBuffer pbuffer = new ReaL.PacketBuffer();

			pbuffer.Init();
			// Starts at 1 so the loop runs at least once. A read of 0 bytes at the end of the
			// stream ends it.
			int readSize = 1;
			while(readSize > 0)
			{
				try
				{
					readSize = stream.Read(buffer, 0, buffer.GetLength(0));
					pbuffer.addBuffer(buffer, readSize);
					while(pbuffer.readPacket(ref packet))
					{
                        var protocol = ReaL.ProtocolBroker.createProtocol(packet);
                        // A null protocol leaves only the inner loop; reading carries on with the
                        // next chunk.
                        if (protocol == null)
                            break;
                        // Only records whose repository_id is TBL.X_RankV2.Data are added; other
                        // protocols are built and dropped.
                        switch(protocol.repository_id())
						{
							case "TBL.X_RankV2.Data":
								Data.Add((Data.Values)protocol);
								break;
						}
					}
				}
                catch (Exception e)
                {
                    // Any exception is printed and ends the read loop. Records already added stay
                    // in Data.list and Data.map.
                    Console.WriteLine(e.ToString());
                    readSize = 0;
                }
			}
			// The stream is closed here, so callers cannot reuse it afterwards.
			stream.Close();
		}
	};

	public class Data
	{
		public Data()
		{
		}
		
		[Serializable]
		public class Values : ReaL.Protocol
		{
			public int id;
			public int name_id;
			public string icon = string.Empty;
			public int Max_Upgrade_Rank;
			public int Min_Downgrade_Rank;
			public int Settlement_Type;
			/// <summary>
			/// Each array has one slot, and ExcelLoad, CopyFrom and Compare use only index 0.
			/// </summary>
			public int[] Compensation_Reward = new int[1];
			public int[] Compensation_Reward_Count = new int[1];
			public int Leaderboard_Text;

			public Values()
			{
			}
			
			public override ReaL.Protocol Create()
			{
				return new Values();
			}

			public override string repository_id()
			{
				return "TBL.X_RankV2.Data";
			}
			
			public override void Init()
			{
				Init(this);
			}
			
			static public void Init(Values self)
			{
				self.id = 0;
				self.name_id = 0;
				self.icon = string.Empty;
				self.Max_Upgrade_Rank = 0;
				self.Min_Downgrade_Rank = 0;
				self.Settlement_Type = 0;
				self.Compensation_Reward = new int[1];
				self.Compensation_Reward_Count = new int[1];
				self.Leaderboard_Text = 0;
			}

			public class Factory : ReaL.ProtocolFactory
			{
				public static Factory selfInstance = null;
				
				public Factory()
				{
				}
				
				static public void Init()
				{
					if (selfInstance != null) return;
					selfInstance = (Factory)ReaL.ProtocolBroker.registProtocolFactory("X_RankV2", 0, new Factory());
				}
				
				static public Factory Instance()
				{
					return selfInstance;
				}
				
				public override string repository_id()
				{
					return "TBL.X_RankV2.Data";
				}
				
				public override ReaL.Protocol Create()
				{
					return new Values();
				}
			};
			
			public override ReaL.ProtocolFactory factoryObject()
			{
				return Factory.Instance();
			}
			
			/// <summary>
			/// Array contents are copied element by element into this object's own one-slot arrays,
			/// so the two records do not share arrays.
			/// </summary>
			public void CopyFrom(Values arg)
			{
				id = arg.id;
				name_id = arg.name_id;
				icon = arg.icon;
				Max_Upgrade_Rank = arg.Max_Upgrade_Rank;
				Min_Downgrade_Rank = arg.Min_Downgrade_Rank;
				Settlement_Type = arg.Settlement_Type;
				Compensation_Reward[0] = arg.Compensation_Reward[0];
				Compensation_Reward_Count[0] = arg.Compensation_Reward_Count[0];
				Leaderboard_Text = arg.Leaderboard_Text;
			}
			
			public bool Compare(Values arg)
			{
				bool ret = true;
				ret &= id == arg.id;
				ret &= name_id == arg.name_id;
				ret &= icon == arg.icon;
				ret &= Max_Upgrade_Rank == arg.Max_Upgrade_Rank;
				ret &= Min_Downgrade_Rank == arg.Min_Downgrade_Rank;
				ret &= Settlement_Type == arg.Settlement_Type;
				ret &= Compensation_Reward[0] == arg.Compensation_Reward[0];
				ret &= Compensation_Reward_Count[0] == arg.Compensation_Reward_Count[0];
				ret &= Leaderboard_Text == arg.Leaderboard_Text;
				return ret;
			}
			
			public override void WritePacket(ReaL.Packet packet)
			{
				// Fields follow the base Protocol part in the order Read consumes them: id,
				// name_id, icon, the two rank limits, Settlement_Type, each array as a length then
				// its element, and Leaderboard_Text last.
				ReaL.Protocol.Write(packet, this);
				Write(packet, this);
			}
			
			public override void ReadPacket(ReaL.Packet packet)
			{
				var self = this;
				Read(packet, ref self);
			}

			static public void Write(ReaL.Packet packet, Values arg)
			{
				ReaL.Protocol.Write(packet, arg.id);
				ReaL.Protocol.Write(packet, arg.name_id);
				ReaL.Protocol.Write(packet, arg.icon);
				ReaL.Protocol.Write(packet, arg.Max_Upgrade_Rank);
				ReaL.Protocol.Write(packet, arg.Min_Downgrade_Rank);
				ReaL.Protocol.Write(packet, arg.Settlement_Type);
				ReaL.Protocol.Write(packet, arg.Compensation_Reward.Length);
				foreach (var i in arg.Compensation_Reward) 
					ReaL.Protocol.Write(packet, i);
				ReaL.Protocol.Write(packet, arg.Compensation_Reward_Count.Length);
				foreach (var i in arg.Compensation_Reward_Count) 
					ReaL.Protocol.Write(packet, i);
				ReaL.Protocol.Write(packet, arg.Leaderboard_Text);
			}
			
			static public void Read(ReaL.Packet packet, ref Values arg)
			{
				ReaL.Protocol.Read(packet, ref arg.id);
				ReaL.Protocol.Read(packet, ref arg.name_id);
				ReaL.Protocol.Read(packet, ref arg.icon);
				ReaL.Protocol.Read(packet, ref arg.Max_Upgrade_Rank);
				ReaL.Protocol.Read(packet, ref arg.Min_Downgrade_Rank);
				ReaL.Protocol.Read(packet, ref arg.Settlement_Type);
				int Compensation_RewardSize = 0;
				ReaL.Protocol.Read(packet, ref Compensation_RewardSize);
				// Counts come from the packet and index into the one-slot arrays set up by the
				// constructor.
				for (int i = 0; i < Compensation_RewardSize; ++i)
					ReaL.Protocol.Read(packet, ref arg.Compensation_Reward[i]);
				int Compensation_Reward_CountSize = 0;
				ReaL.Protocol.Read(packet, ref Compensation_Reward_CountSize);
				for (int i = 0; i < Compensation_Reward_CountSize; ++i)
					ReaL.Protocol.Read(packet, ref arg.Compensation_Reward_Count[i]);
				ReaL.Protocol.Read(packet, ref arg.Leaderboard_Text);
			}
			
		};// class Values
		

		static public List<TBL.X_RankV2.Data.Values> list = new List<TBL.X_RankV2.Data.Values>();
		static public Dictionary<int, TBL.X_RankV2.Data.Values> map = new Dictionary<int, TBL.X_RankV2.Data.Values>();

		static public void Add(TBL.X_RankV2.Data.Values item)
		{
			list.Add(item);
			map[item.id] = item;
		}

		static public void ExcelLoad(string path)
		{
			int Row = 0;
			int Col = 0;
			ExcelImporter excel = new ExcelImporter();
			try
			{
				excel.Open(path);
				var sheet = excel.GetSheet("Data");
				list.Clear();
				// Rows from index 3 onward are data. The first EOF (in any case) or empty id cell
				// ends the sheet.
				for(Row = 3; Row < sheet.GetLength(0); ++Row)
				{
					Col = 0;
					var values = new TBL.X_RankV2.Data.Values();
					if (sheet[Row,0].ToUpper() == "EOF")
						break;
					if (sheet[Row,0].Length == 0)
						break;
					values.id = System.Convert.ToInt32(sheet[Row,0]);
					Col++;
					// name_id is taken from sheet column index 2. Column index 1 is not read, and
					// the indexes used here run up to 9.
					values.name_id = System.Convert.ToInt32(sheet[Row,2]);
					Col++;
					values.icon = System.Convert.ToString(sheet[Row,3]);
					Col++;
					values.Max_Upgrade_Rank = System.Convert.ToInt32(sheet[Row,4]);
					Col++;
					values.Min_Downgrade_Rank = System.Convert.ToInt32(sheet[Row,5]);
					Col++;
					values.Settlement_Type = System.Convert.ToInt32(sheet[Row,6]);
					Col++;
					values.Compensation_Reward[0] = System.Convert.ToInt32(sheet[Row,7]);
					Col++;
					values.Compensation_Reward_Count[0] = System.Convert.ToInt32(sheet[Row,8]);
					Col++;
					values.Leaderboard_Text = System.Convert.ToInt32(sheet[Row,9]);
					Col++;
					// A duplicate id is printed but still added, so map keeps the later row.
					foreach(var data in list)
						if (data.id == values.id)
							System.Console.WriteLine("Data.id:" + data.id + ") Duplicated!!");
					Add(values);
				}
			}
			catch(System.Exception e)
			{
				// Row + 1 turns the zero-based index into a one-based row number, and Col + 'A'
				// turns the counter into a column letter.
				throw new System.Exception(" convert failure : excel(X_RankV2).sheet(Data) row:" + (Row + 1) + " col:" + System.Convert.ToChar(Col + 'A') + "\n" + e);
			}
			finally
			{
				excel.Dispose();
			}
		}

		static public void WriteFile(System.IO.Stream stream)
		{
			ReaL.Packet packet = new ReaL.Packet();
			// Records come out in list order, one packet each, cleared between items.
			foreach(var item in list)
			{
				packet.clear();
				item.WritePacket(packet);
				packet.setValidPacket(false);
				stream.Write(packet.getPacketBuffer(), 0, packet.getPacketSize());
			}
		}
	}
}
