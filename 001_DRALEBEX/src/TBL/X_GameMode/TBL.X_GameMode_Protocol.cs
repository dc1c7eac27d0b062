/*
 * Defines one game-mode record type and keeps the loaded table in two static collections, list in
 * load order and map by id. ExcelLoad reads the "Data" sheet row by row into Values objects and
 * passes each one to Add, while WriteFile serializes list into a stream as back-to-back packets.
 * Values implements the ReaL.Protocol contract: WritePacket and ReadPacket convert a record to and
 * from a packet through the static Write and Read, which must use the same field order. The nested
 * Factory, once Factory.Init has registered it with ProtocolBroker, creates empty records and is
 * what factoryObject returns.
 */
using System;
using System.Collections.Generic;
using ReaL;
using System.IO;

namespace TBL.X_GameMode
{
	public class Data
	{
		/// <summary>
		/// A single row of the game-mode table: every value is an int, and rand_list and
		/// rand_weight each hold two slots, filled from alternating sheet columns 9 to 12.
		/// </summary>
		[System.Serializable]
		public class Values : ReaL.Protocol
		{
			public int id;
			public int name;
			public int type;
			public int number;
			public int is_open;
			public int mode;
			public int palyer_num;
			public int same_hero;
			public int WinExp;
			public int GoldMedalExp;
			public int SilverMedalExp;
			public int WinFixedExp;
			public int FailFixedExp;
			public int MinuteWinExp;
			public int MinuteFailExp;
			public int TeamAmendExp;
			public int WinGold;
			public int GoldMedalGold;
			public int SilverMedalGold;
			public int WinFixedGold;
			public int FailFixedGold;
			public int MinuteWinGold;
			public int MinuteFailGold;
			public int TeamAmendGold;
			public int WinSilverKey;
			public int GoldMedalSilverKey;
			public int SilverMedalSilverKey;
			public int WinFixedSilverKey;
			public int FailFixedSilverKey;
			public int MinuteWinSilverKey;
			public int MinuteFailSilverKey;
			public int TeamAmendSilverKey;
			public int WinRuneDrop;
			public int FailRuneDrop;
			public int modeName;
			public int modeDescription;
			public int EstimatedTime;
			/// <summary>
			/// Both arrays start with two slots; CopyFrom, Compare and ExcelLoad use only indexes 0
			/// and 1, and Read stores into the existing array, so neither array may be shorter than
			/// two or than the count stored in a packet.
			/// </summary>
			public int[] rand_list = new int[2];
			public int[] rand_weight = new int[2];
			public Values()
			{
			}
      public override ReaL.Protocol Create()
			{
          return new TBL.X_GameMode.Data.Values();
			}
			public override string repository_id()
			{		
          return "TBL.X_GameMode.Data";
			}
			public override void Init()
			{
				Init(this);
			}
			/// <summary>
			/// Sets every scalar to 0 and replaces both arrays with new two-slot arrays instead of
			/// zeroing them, so the old array objects are left unchanged.
			/// </summary>
			public static void Init(Values self)
			{
				self.id = 0;
				self.name = 0;
				self.type = 0;
				self.number = 0;
				self.is_open = 0;
				self.mode = 0;
				self.palyer_num = 0;
				self.same_hero = 0;
				self.rand_list = new int[2];
				self.rand_weight = new int[2];
				self.WinExp = 0;
				self.GoldMedalExp = 0;
				self.SilverMedalExp = 0;
				self.WinFixedExp = 0;
				self.FailFixedExp = 0;
				self.MinuteWinExp = 0;
				self.MinuteFailExp = 0;
				self.TeamAmendExp = 0;
				self.WinGold = 0;
				self.GoldMedalGold = 0;
				self.SilverMedalGold = 0;
				self.WinFixedGold = 0;
				self.FailFixedGold = 0;
				self.MinuteWinGold = 0;
				self.MinuteFailGold = 0;
				self.TeamAmendGold = 0;
				self.WinSilverKey = 0;
				self.GoldMedalSilverKey = 0;
				self.SilverMedalSilverKey = 0;
				self.WinFixedSilverKey = 0;
				self.FailFixedSilverKey = 0;
				self.MinuteWinSilverKey = 0;
				self.MinuteFailSilverKey = 0;
				self.TeamAmendSilverKey = 0;
				self.WinRuneDrop = 0;
				self.FailRuneDrop = 0;
				self.modeName = 0;
				self.modeDescription = 0;
				self.EstimatedTime = 0;
			}					
			/// <summary>
			/// Returns null until Factory.Init has stored the registered instance.
			/// </summary>
			public override ReaL.ProtocolFactory factoryObject()
			{
        return TBL.X_GameMode.Data.Values.Factory.Instance();
			}
			/// <summary>
			/// Copies array items one by one into this object's own arrays instead of taking arg's
			/// array references, so later changes to arg's arrays do not show up here; both objects
			/// need at least two slots per array.
			/// </summary>
			public void CopyFrom(Values arg)
			{
				id = arg.id;
				name = arg.name;
				type = arg.type;
				number = arg.number;
				is_open = arg.is_open;
				mode = arg.mode;
				palyer_num = arg.palyer_num;
				same_hero = arg.same_hero;
				rand_list[0] = arg.rand_list[0];
				rand_weight[0] = arg.rand_weight[0];
				rand_list[1] = arg.rand_list[1];
				rand_weight[1] = arg.rand_weight[1];
				WinExp = arg.WinExp;
				GoldMedalExp = arg.GoldMedalExp;
				SilverMedalExp = arg.SilverMedalExp;
				WinFixedExp = arg.WinFixedExp;
				FailFixedExp = arg.FailFixedExp;
				MinuteWinExp = arg.MinuteWinExp;
				MinuteFailExp = arg.MinuteFailExp;
				TeamAmendExp = arg.TeamAmendExp;
				WinGold = arg.WinGold;
				GoldMedalGold = arg.GoldMedalGold;
				SilverMedalGold = arg.SilverMedalGold;
				WinFixedGold = arg.WinFixedGold;
				FailFixedGold = arg.FailFixedGold;
				MinuteWinGold = arg.MinuteWinGold;
				MinuteFailGold = arg.MinuteFailGold;
				TeamAmendGold = arg.TeamAmendGold;
				WinSilverKey = arg.WinSilverKey;
				GoldMedalSilverKey = arg.GoldMedalSilverKey;
				SilverMedalSilverKey = arg.SilverMedalSilverKey;
				WinFixedSilverKey = arg.WinFixedSilverKey;
				FailFixedSilverKey = arg.FailFixedSilverKey;
				MinuteWinSilverKey = arg.MinuteWinSilverKey;
				MinuteFailSilverKey = arg.MinuteFailSilverKey;
				TeamAmendSilverKey = arg.TeamAmendSilverKey;
				WinRuneDrop = arg.WinRuneDrop;
				FailRuneDrop = arg.FailRuneDrop;
				modeName = arg.modeName;
				modeDescription = arg.modeDescription;
				EstimatedTime = arg.EstimatedTime;
			}
			/// <summary>
			/// The &amp;= operator does not short-circuit, so every comparison runs even after a
			/// mismatch; the result is true only when all 37 scalar fields and the four array slots
			/// match, and a null arg throws.
			/// </summary>
			public bool Compare(Values arg)
			{
				bool isSame = true;
				isSame &= this.id == arg.id;
				isSame &= this.name == arg.name;
				isSame &= this.type == arg.type;
				isSame &= this.number == arg.number;
				isSame &= this.is_open == arg.is_open;
				isSame &= this.mode == arg.mode;
				isSame &= this.palyer_num == arg.palyer_num;
				isSame &= this.same_hero == arg.same_hero;
				isSame &= this.rand_list[0] == arg.rand_list[0];
				isSame &= this.rand_weight[0] == arg.rand_weight[0];
				isSame &= this.rand_list[1] == arg.rand_list[1];
				isSame &= this.rand_weight[1] == arg.rand_weight[1];
				isSame &= this.WinExp == arg.WinExp;
				isSame &= this.GoldMedalExp == arg.GoldMedalExp;
				isSame &= this.SilverMedalExp == arg.SilverMedalExp;
				isSame &= this.WinFixedExp == arg.WinFixedExp;
				isSame &= this.FailFixedExp == arg.FailFixedExp;
				isSame &= this.MinuteWinExp == arg.MinuteWinExp;
				isSame &= this.MinuteFailExp == arg.MinuteFailExp;
				isSame &= this.TeamAmendExp == arg.TeamAmendExp;
				isSame &= this.WinGold == arg.WinGold;
				isSame &= this.GoldMedalGold == arg.GoldMedalGold;
				isSame &= this.SilverMedalGold == arg.SilverMedalGold;
				isSame &= this.WinFixedGold == arg.WinFixedGold;
				isSame &= this.FailFixedGold == arg.FailFixedGold;
				isSame &= this.MinuteWinGold == arg.MinuteWinGold;
				isSame &= this.MinuteFailGold == arg.MinuteFailGold;
				isSame &= this.TeamAmendGold == arg.TeamAmendGold;
				isSame &= this.WinSilverKey == arg.WinSilverKey;
				isSame &= this.GoldMedalSilverKey == arg.GoldMedalSilverKey;
				isSame &= this.SilverMedalSilverKey == arg.SilverMedalSilverKey;
				isSame &= this.WinFixedSilverKey == arg.WinFixedSilverKey;
				isSame &= this.FailFixedSilverKey == arg.FailFixedSilverKey;
				isSame &= this.MinuteWinSilverKey == arg.MinuteWinSilverKey;
				isSame &= this.MinuteFailSilverKey == arg.MinuteFailSilverKey;
				isSame &= this.TeamAmendSilverKey == arg.TeamAmendSilverKey;
				isSame &= this.WinRuneDrop == arg.WinRuneDrop;
				isSame &= this.FailRuneDrop == arg.FailRuneDrop;
				isSame &= this.modeName == arg.modeName;
				isSame &= this.modeDescription == arg.modeDescription;
				isSame &= this.EstimatedTime == arg.EstimatedTime;
				return isSame;
			}
			/// <summary>
			/// Writes the part handled by the base Protocol.Write first, then this record's own
			/// fields through the static Write.
			/// </summary>
			public override void WritePacket(Packet packet)
			{
				ReaL.Protocol.Write(packet, (ReaL.Protocol)this);
				Write(packet, this);
			}
			public override void ReadPacket(Packet packet)
			{
				// A class instance cannot pass this by ref, so a local copy of the reference is
				// passed, and Read fills the fields of this same object.
				Values rw = this;
				Read(packet, ref rw);
			}
			/// <summary>
			/// The field order here is the binary layout, and it differs from declaration order: id
			/// through same_hero, then both arrays, then the reward and text fields. Read must
			/// follow exactly the same order, or every later field is decoded into the wrong
			/// member.
			/// </summary>
			public static void Write(Packet packet, Values arg)
			{
				Write(packet, arg.id);
				Write(packet, arg.name);
				Write(packet, arg.type);
				Write(packet, arg.number);
				Write(packet, arg.is_open);
				Write(packet, arg.mode);
				Write(packet, arg.palyer_num);
				Write(packet, arg.same_hero);
				// Each array is written as its length followed by its items, e.g. rand_list {7, 9}
				// writes 2, 7, 9.
				Write(packet, arg.rand_list.Length);
				foreach(int item in arg.rand_list)
				{
					Write(packet, item);
				}
				Write(packet, arg.rand_weight.Length);
				foreach(int item in arg.rand_weight)
				{
					Write(packet, item);
				}
				Write(packet, arg.WinExp);
				Write(packet, arg.GoldMedalExp);
				Write(packet, arg.SilverMedalExp);
				Write(packet, arg.WinFixedExp);
				Write(packet, arg.FailFixedExp);
				Write(packet, arg.MinuteWinExp);
				Write(packet, arg.MinuteFailExp);
				Write(packet, arg.TeamAmendExp);
				Write(packet, arg.WinGold);
				Write(packet, arg.GoldMedalGold);
				Write(packet, arg.SilverMedalGold);
				Write(packet, arg.WinFixedGold);
				Write(packet, arg.FailFixedGold);
				Write(packet, arg.MinuteWinGold);
				Write(packet, arg.MinuteFailGold);
				Write(packet, arg.TeamAmendGold);
				Write(packet, arg.WinSilverKey);
				Write(packet, arg.GoldMedalSilverKey);
				Write(packet, arg.SilverMedalSilverKey);
				Write(packet, arg.WinFixedSilverKey);
				Write(packet, arg.FailFixedSilverKey);
				Write(packet, arg.MinuteWinSilverKey);
				Write(packet, arg.MinuteFailSilverKey);
				Write(packet, arg.TeamAmendSilverKey);
				Write(packet, arg.WinRuneDrop);
				Write(packet, arg.FailRuneDrop);
				Write(packet, arg.modeName);
				Write(packet, arg.modeDescription);
				Write(packet, arg.EstimatedTime);
			}
			public static void Read(Packet packet, ref Values arg)
			{
				Read(packet, ref arg.id);
				Read(packet, ref arg.name);
				Read(packet, ref arg.type);
				Read(packet, ref arg.number);
				Read(packet, ref arg.is_open);
				Read(packet, ref arg.mode);
				Read(packet, ref arg.palyer_num);
				Read(packet, ref arg.same_hero);
				// The stored count decides how many items are read, but they go into the existing
				// array: a count above its length throws IndexOutOfRangeException, and a smaller
				// count leaves the remaining slots as they were.
				int numrand_list = 0;
				Read(packet, ref numrand_list);
				for (int i = 0; i < numrand_list; i++)
				{
					Read(packet, ref arg.rand_list[i]);
				}
				int numrand_weight = 0;
				Read(packet, ref numrand_weight);
				for (int i = 0; i < numrand_weight; i++)
				{
					Read(packet, ref arg.rand_weight[i]);
				}
				Read(packet, ref arg.WinExp);
				Read(packet, ref arg.GoldMedalExp);
				Read(packet, ref arg.SilverMedalExp);
				Read(packet, ref arg.WinFixedExp);
				Read(packet, ref arg.FailFixedExp);
				Read(packet, ref arg.MinuteWinExp);
				Read(packet, ref arg.MinuteFailExp);
				Read(packet, ref arg.TeamAmendExp);
				Read(packet, ref arg.WinGold);
				Read(packet, ref arg.GoldMedalGold);
				Read(packet, ref arg.SilverMedalGold);
				Read(packet, ref arg.WinFixedGold);
				Read(packet, ref arg.FailFixedGold);
				Read(packet, ref arg.MinuteWinGold);
				Read(packet, ref arg.MinuteFailGold);
				Read(packet, ref arg.TeamAmendGold);
				Read(packet, ref arg.WinSilverKey);
				Read(packet, ref arg.GoldMedalSilverKey);
				Read(packet, ref arg.SilverMedalSilverKey);
				Read(packet, ref arg.WinFixedSilverKey);
				Read(packet, ref arg.FailFixedSilverKey);
				Read(packet, ref arg.MinuteWinSilverKey);
				Read(packet, ref arg.MinuteFailSilverKey);
				Read(packet, ref arg.TeamAmendSilverKey);
				Read(packet, ref arg.WinRuneDrop);
				Read(packet, ref arg.FailRuneDrop);
				Read(packet, ref arg.modeName);
				Read(packet, ref arg.modeDescription);
				Read(packet, ref arg.EstimatedTime);
			}
			public class Factory : ReaL.ProtocolFactory
			{
				/// <summary>
				/// Stays null until Init runs; Instance and factoryObject return whatever is stored
				/// here.
				/// </summary>
				public static Factory selfInstance = null;
        public Factory()
				{
				}

				public static void Init()
				{
					if (selfInstance != null)
						return;
					// The first call registers a new Factory under "X_GameMode" and keeps the
					// object the broker returns; later calls return at the check above.
					selfInstance = (Factory)ReaL.ProtocolBroker.registProtocolFactory("X_GameMode", 0, new Factory());
				}

				public static Factory Instance()
				{
					return selfInstance;
				}
				public override string repository_id()
				{
            return "TBL.X_GameMode.Data";
				}
				public override ReaL.Protocol Create()
				{
					return new TBL.X_GameMode.Data.Values();
				}
			}
		};
		/// <summary>
		/// list keeps every record in the order it was added, including repeated ids; map keeps one
		/// record per id, and a later Add with the same id replaces the earlier one.
		/// </summary>
		public static List<Values> list = new List<Values>();
		public static Dictionary<int, Values> map = new Dictionary<int, Values>();

		public static void Add(Values item) 
		{
			list.Add(item);
			map[item.id] = item;
		}

		/// <summary>
		/// Reads the "Data" sheet from row index 3 onward and stops at the first row whose first
		/// cell is empty or reads EOF in any letter case; each used cell goes through
		/// Convert.ToInt32, which throws on text that is not a number or is out of range.
		/// </summary>
		public static void ExcelLoad(string path)
		{
			int row = 0, col = 0;
			ExcelImporter excel = new ExcelImporter();
			try
			{
				excel.Open(path);
				string[,] sh = excel.GetSheet("Data");
                // Only list is cleared here; map keeps entries from an earlier load until Add
                // replaces their id or Loader.Init clears it.
                list.Clear();
				for (row = 3; row < sh.GetLength(0); row++)
				{
					Values item = new Values();
					if(sh[row,0].ToUpper() == "EOF" || (sh[row,0].Length == 0))
						break;
					// Columns are fixed by index: column 2 is not read, type starts at column 3,
					// and the remaining fields follow one column each up to column 41.
					item.id = Convert.ToInt32(sh[row,0]);col++;
					item.name = Convert.ToInt32(sh[row,1]);col++;
					item.type = Convert.ToInt32(sh[row,3]);col++;
					item.number = Convert.ToInt32(sh[row,4]);col++;
					item.is_open = Convert.ToInt32(sh[row,5]);col++;
					item.mode = Convert.ToInt32(sh[row,6]);col++;
					item.palyer_num = Convert.ToInt32(sh[row,7]);col++;
					item.same_hero = Convert.ToInt32(sh[row,8]);col++;
					item.rand_list[0] = Convert.ToInt32(sh[row,9]);col++;
					item.rand_weight[0] = Convert.ToInt32(sh[row,10]);col++;
					item.rand_list[1] = Convert.ToInt32(sh[row,11]);col++;
					item.rand_weight[1] = Convert.ToInt32(sh[row,12]);col++;
					item.WinExp = Convert.ToInt32(sh[row,13]);col++;
					item.GoldMedalExp = Convert.ToInt32(sh[row,14]);col++;
					item.SilverMedalExp = Convert.ToInt32(sh[row,15]);col++;
					item.WinFixedExp = Convert.ToInt32(sh[row,16]);col++;
					item.FailFixedExp = Convert.ToInt32(sh[row,17]);col++;
					item.MinuteWinExp = Convert.ToInt32(sh[row,18]);col++;
					item.MinuteFailExp = Convert.ToInt32(sh[row,19]);col++;
					item.TeamAmendExp = Convert.ToInt32(sh[row,20]);col++;
					item.WinGold = Convert.ToInt32(sh[row,21]);col++;
					item.GoldMedalGold = Convert.ToInt32(sh[row,22]);col++;
					item.SilverMedalGold = Convert.ToInt32(sh[row,23]);col++;
					item.WinFixedGold = Convert.ToInt32(sh[row,24]);col++;
					item.FailFixedGold = Convert.ToInt32(sh[row,25]);col++;
					item.MinuteWinGold = Convert.ToInt32(sh[row,26]);col++;
					item.MinuteFailGold = Convert.ToInt32(sh[row,27]);col++;
					item.TeamAmendGold = Convert.ToInt32(sh[row,28]);col++;
					item.WinSilverKey = Convert.ToInt32(sh[row,29]);col++;
					item.GoldMedalSilverKey = Convert.ToInt32(sh[row,30]);col++;
					item.SilverMedalSilverKey = Convert.ToInt32(sh[row,31]);col++;
					item.WinFixedSilverKey = Convert.ToInt32(sh[row,32]);col++;
					item.FailFixedSilverKey = Convert.ToInt32(sh[row,33]);col++;
					item.MinuteWinSilverKey = Convert.ToInt32(sh[row,34]);col++;
					item.MinuteFailSilverKey = Convert.ToInt32(sh[row,35]);col++;
					item.TeamAmendSilverKey = Convert.ToInt32(sh[row,36]);col++;
					item.WinRuneDrop = Convert.ToInt32(sh[row,37]);col++;
					item.FailRuneDrop = Convert.ToInt32(sh[row,38]);col++;
					item.modeName = Convert.ToInt32(sh[row,39]);col++;
					item.modeDescription = Convert.ToInt32(sh[row,40]);col++;
					item.EstimatedTime = Convert.ToInt32(sh[row,41]);col++;
					// A repeated id only prints a warning and the row is still added; e.g. two
					// rows with id 5 leave both in list and the second one in map[5].
					foreach(Values data in list)
					{
						if(data.id == item.id)
							Console.WriteLine("Data.id:" + data.id + ") Duplicated!!");
					}
					Add(item);
				}
			}
			catch(Exception ex)
			{
				// Wraps any read or conversion error with a 1-based row number, so row index 3 is
				// reported as row 4, and a column letter derived from col, where 0 gives A and 2
				// gives C.
				throw new Exception(" convert failure : excel(" + "X_GameMode" + ").sheet(Data) row:" + (row+1) + " col:" + Convert.ToChar(col + 'A') + "\n" + ex); 
			}
			finally
			{
				// excel.Dispose is called whether the load finishes, breaks early or throws.
				excel.Dispose();
			}
		}
		/// <summary>
		/// Serializes list rather than map, so repeated ids become separate packets. The single
		/// packet object is cleared before each record, and getPacketSize bytes of its buffer are
		/// appended, which gives back-to-back packets in list order. The stream is not closed here,
		/// so the caller must close it.
		/// </summary>
		public static void WriteFile(Stream stream)
		{
			Packet packet = new Packet();
			foreach(Values item in list)
			{
				packet.clear();
				item.WritePacket(packet);
				packet.setValidPacket(false);
				stream.Write(packet.getPacketBuffer(), 0, packet.getPacketSize());
			}
		}
	}
}
