/*
 * Holds the X_RankSeasonReward table rows and moves them between a spreadsheet, memory and a
 * packet stream. Each row has an id, a season, a rank level and two reward id/count pairs.
 * ExcelLoad parses the "Data" sheet into Values objects and stores each one through Add into the
 * shared static list and id-keyed map. WriteFile then serializes every list entry as one packet.
 * Values.Factory registers with ReaL.ProtocolBroker, and factoryObject returns null until
 * Factory.Init has run.
 */
using System;
using System.Collections.Generic;
using TBL;

namespace TBL.X_RankSeasonReward
{
	public class Data
	{
		public Data()
		{
		}
		
		[Serializable]
		public class Values : ReaL.Protocol
		{
			public int id;
			public int season_id;
			public int rank_level;
			/// <summary>
			/// Both arrays hold exactly two slots. ExcelLoad, CopyFrom, Compare and Read index into
			/// them directly, so the size has to match the sheet's two reward pairs.
			/// </summary>
			public int[] reward_id = new int[2];
			public int[] reward_count = new int[2];

			public Values()
			{
			}
			
			public override ReaL.Protocol Create()
			{
				return new Values();
			}

			public override string repository_id()
			{
				return "TBL.X_RankSeasonReward.Data";
			}
			
			public override void Init()
			{
				Init(this);
			}
			
			static public void Init(Values self)
			{
				self.id = 0;
				self.season_id = 0;
				self.rank_level = 0;
				self.reward_id = new int[2];
				self.reward_count = new int[2];
			}

			public class Factory : ReaL.ProtocolFactory
			{
				public static Factory selfInstance = null;
				
				public Factory()
				{
				}
				
				static public void Init()
				{
					// Repeated calls keep the first registered factory instead of registering
					// again.
					if (selfInstance != null) return;
					selfInstance = (Factory)ReaL.ProtocolBroker.registProtocolFactory("X_RankSeasonReward", 0, new Factory());
				}
				
				static public Factory Instance()
				{
					return selfInstance;
				}
				
				public override string repository_id()
				{
					return "TBL.X_RankSeasonReward.Data";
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
			/// Copies array elements into this object's own arrays rather than taking the source's
			/// arrays, so later edits to arg's arrays do not show through here.
			/// </summary>
			public void CopyFrom(Values arg)
			{
				id = arg.id;
				season_id = arg.season_id;
				rank_level = arg.rank_level;
				reward_id[0] = arg.reward_id[0];
				reward_count[0] = arg.reward_count[0];
				reward_id[1] = arg.reward_id[1];
				reward_count[1] = arg.reward_count[1];
			}
			
			/// <summary>
			/// Uses &amp;= so every field is evaluated; the result is true only when all seven
			/// values match.
			/// </summary>
			public bool Compare(Values arg)
			{
				bool ret = true;
				ret &= id == arg.id;
				ret &= season_id == arg.season_id;
				ret &= rank_level == arg.rank_level;
				ret &= reward_id[0] == arg.reward_id[0];
				ret &= reward_count[0] == arg.reward_count[0];
				ret &= reward_id[1] == arg.reward_id[1];
				ret &= reward_count[1] == arg.reward_count[1];
				return ret;
			}
			
			public override void WritePacket(ReaL.Packet packet)
			{
				// The base Protocol part goes into the packet before the fields. Read must consume
				// the fields in exactly the order Write emits them.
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
				ReaL.Protocol.Write(packet, arg.season_id);
				ReaL.Protocol.Write(packet, arg.rank_level);
				// Each array goes out as its length followed by its elements; for example,
				// reward_id {101, 102} becomes 2, 101, 102.
				ReaL.Protocol.Write(packet, arg.reward_id.Length);
				foreach (var i in arg.reward_id) 
					ReaL.Protocol.Write(packet, i);
				ReaL.Protocol.Write(packet, arg.reward_count.Length);
				foreach (var i in arg.reward_count) 
					ReaL.Protocol.Write(packet, i);
			}
			
			static public void Read(ReaL.Packet packet, ref Values arg)
			{
				ReaL.Protocol.Read(packet, ref arg.id);
				ReaL.Protocol.Read(packet, ref arg.season_id);
				ReaL.Protocol.Read(packet, ref arg.rank_level);
				int reward_idSize = 0;
				ReaL.Protocol.Read(packet, ref reward_idSize);
				// The count comes from the packet, but elements are stored into the arrays the
				// constructor already allocated with two slots.
				for (int i = 0; i < reward_idSize; ++i)
					ReaL.Protocol.Read(packet, ref arg.reward_id[i]);
				int reward_countSize = 0;
				ReaL.Protocol.Read(packet, ref reward_countSize);
				for (int i = 0; i < reward_countSize; ++i)
					ReaL.Protocol.Read(packet, ref arg.reward_count[i]);
			}
			
		};// class Values
		

		static public List<TBL.X_RankSeasonReward.Data.Values> list = new List<TBL.X_RankSeasonReward.Data.Values>();
		static public Dictionary<int, TBL.X_RankSeasonReward.Data.Values> map = new Dictionary<int, TBL.X_RankSeasonReward.Data.Values>();

		static public void Add(TBL.X_RankSeasonReward.Data.Values item)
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
				// Data starts at row index 3, so rows 0 to 2 are skipped. Reading stops at the
				// first row whose first cell is EOF in any letter case, or is empty.
				for(Row = 3; Row < sheet.GetLength(0); ++Row)
				{
					Col = 0;
					var values = new TBL.X_RankSeasonReward.Data.Values();
					if (sheet[Row,0].ToUpper() == "EOF")
						break;
					if (sheet[Row,0].Length == 0)
						break;
					values.id = System.Convert.ToInt32(sheet[Row,0]);
					// Col advances after each successful conversion, so it names the column that
					// failed. For example, a bad season_id at Row 7 reports row:8 col:B.
					Col++;
					values.season_id = System.Convert.ToInt32(sheet[Row,1]);
					Col++;
					values.rank_level = System.Convert.ToInt32(sheet[Row,2]);
					Col++;
					values.reward_id[0] = System.Convert.ToInt32(sheet[Row,3]);
					Col++;
					values.reward_count[0] = System.Convert.ToInt32(sheet[Row,4]);
					Col++;
					values.reward_id[1] = System.Convert.ToInt32(sheet[Row,5]);
					Col++;
					values.reward_count[1] = System.Convert.ToInt32(sheet[Row,6]);
					Col++;
					// A repeated id is only printed. The row is still added, so list keeps both
					// rows and map ends up holding the later one.
					foreach(var data in list)
						if (data.id == values.id)
							System.Console.WriteLine("Data.id:" + data.id + ") Duplicated!!");
					Add(values);
				}
			}
			catch(System.Exception e)
			{
				throw new System.Exception(" convert failure : excel(X_RankSeasonReward).sheet(Data) row:" + (Row + 1) + " col:" + System.Convert.ToChar(Col + 'A') + "\n" + e);
			}
			finally
			{
				excel.Dispose();
			}
		}

		static public void WriteFile(System.IO.Stream stream)
		{
			ReaL.Packet packet = new ReaL.Packet();
			foreach(var item in list)
			{
				// The packet is cleared for each record, so every write emits one record's bytes
				// at the size the packet reports.
				packet.clear();
				item.WritePacket(packet);
				packet.setValidPacket(false);
				stream.Write(packet.getPacketBuffer(), 0, packet.getPacketSize());
			}
		}
	}
}
