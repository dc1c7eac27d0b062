/*
 * Holds the rows of the X_Mall sheet as Values records, builds them from a spreadsheet and turns
 * them into packets. ExcelLoad parses each row of the "Data" sheet into a Values, and Add stores
 * it in the shared static list and the id-keyed map. WriteFile then writes every record in list
 * order, one packet each. On the way back, Read fills a Values field by field in the same order
 * that Write emits them, so the two must always be changed together. The nested Factory must be
 * registered through Factory.Init before factoryObject returns anything but null.
 */
using System;
using System.IO;
using System.Collections.Generic;
using ReaL;

namespace TBL.X_Mall
{
	/// <summary>
	/// Static container: list and map are shared by the whole process, so every load adds into the
	/// same collections.
	/// </summary>
	public class Data
	{
		/// <summary>
		/// One shop row. The six two-slot arrays pair up by index: slot 0 of initialbuy_type,
		/// initialbuy_cnt and initialbuy_desc come from one group of columns and slot 1 from the
		/// next. The discountbuy arrays follow the same layout.
		/// </summary>
		[System.SerializableAttribute()]
		public class Values : ReaL.Protocol
		{
			public int id;
			public int itemtype;
			public int storebigtype;
			public int storesmalltype;
			public int itemid;
			public int buy_limit_type;
			public int buy_limit_num;
			/// <summary>
			/// Two slots, matching the fixed indexes 0 and 1 that CopyFrom, Compare and ExcelLoad
			/// use.
			/// </summary>
			public int[] initialbuy_type = new int[(2)];
			public int[] initialbuy_cnt = new int[(2)];
			public int[] initialbuy_desc = new int[(2)];
			public int[] discountbuy_type = new int[(2)];
			public int[] discountbuy_cnt = new int[(2)];
			public int[] discountbuy_desc = new int[(2)];
			public int tagging;
			public int refresh_time_type;
			public int daily_refresh_time;
			public int displaytype;
			/// <summary>
			/// Strings start as empty rather than null, so Write and Compare see a value even on a
			/// fresh record.
			/// </summary>
			public string sell_time_dt = string.Empty;
			public int time_limit;
			public string icon = string.Empty;
			public int hot;
			public int active;
			public int open_weekday;
			public int special_type;
	
			public Values()
			{
			}

			public override ReaL.Protocol Create()
			{	return new Values();	}
	
			public override string repository_id()
			{ return "TBL.X_Mall.Data"; }
	
			public override void Init()
			{
				Init(this);
			}
	
			/// <summary>
			/// Resets every field and allocates new arrays rather than zeroing the old ones. Any
			/// array taken from this instance earlier keeps its contents.
			/// </summary>
			public static void Init(Values self)
			{
				self.id = 0;
				self.itemtype = 0;
				self.storebigtype = 0;
				self.storesmalltype = 0;
				self.itemid = 0;
				self.buy_limit_type = 0;
				self.buy_limit_num = 0;
				self.initialbuy_type = new int[(2)];
				self.initialbuy_cnt = new int[(2)];
				self.initialbuy_desc = new int[(2)];
				self.discountbuy_type = new int[(2)];
				self.discountbuy_cnt = new int[(2)];
				self.discountbuy_desc = new int[(2)];
				self.tagging = 0;
				self.refresh_time_type = 0;
				self.daily_refresh_time = 0;
				self.displaytype = 0;
				self.sell_time_dt = string.Empty;
				self.time_limit = 0;
				self.icon = string.Empty;
				self.hot = 0;
				self.active = 0;
				self.open_weekday = 0;
				self.special_type = 0;
			}
			
			public override ReaL.ProtocolFactory factoryObject()
			{
				// Returns null until Factory.Init has registered the factory.
				return Factory.Instance();
			}

			/// <summary>
			/// Copies array contents element by element into this instance's own arrays, so the two
			/// records do not share arrays afterward. Both sides need at least two slots in every
			/// array.
			/// </summary>
			public void CopyFrom(Values arg)
			{
				id = arg.id;
				itemtype = arg.itemtype;
				storebigtype = arg.storebigtype;
				storesmalltype = arg.storesmalltype;
				itemid = arg.itemid;
				buy_limit_type = arg.buy_limit_type;
				buy_limit_num = arg.buy_limit_num;
				initialbuy_type[0] = arg.initialbuy_type[0];
				initialbuy_cnt[0] = arg.initialbuy_cnt[0];
				initialbuy_desc[0] = arg.initialbuy_desc[0];
				initialbuy_type[1] = arg.initialbuy_type[1];
				initialbuy_cnt[1] = arg.initialbuy_cnt[1];
				initialbuy_desc[1] = arg.initialbuy_desc[1];
				discountbuy_type[0] = arg.discountbuy_type[0];
				discountbuy_cnt[0] = arg.discountbuy_cnt[0];
				discountbuy_desc[0] = arg.discountbuy_desc[0];
				discountbuy_type[1] = arg.discountbuy_type[1];
				discountbuy_cnt[1] = arg.discountbuy_cnt[1];
				discountbuy_desc[1] = arg.discountbuy_desc[1];
				tagging = arg.tagging;
				refresh_time_type = arg.refresh_time_type;
				daily_refresh_time = arg.daily_refresh_time;
				displaytype = arg.displaytype;
				sell_time_dt = arg.sell_time_dt;
				time_limit = arg.time_limit;
				icon = arg.icon;
				hot = arg.hot;
				active = arg.active;
				open_weekday = arg.open_weekday;
				special_type = arg.special_type;
			}

			/// <summary>
			/// Field-wise equality. &amp;= does not short-circuit, so every field is compared even
			/// after a mismatch. Strings compare by value with ==.
			/// </summary>
			public bool Compare(Values arg)
			{
				bool result = true;
				result &= (id == arg.id);
				result &= (itemtype == arg.itemtype);
				result &= (storebigtype == arg.storebigtype);
				result &= (storesmalltype == arg.storesmalltype);
				result &= (itemid == arg.itemid);
				result &= (buy_limit_type == arg.buy_limit_type);
				result &= (buy_limit_num == arg.buy_limit_num);
				result &= (initialbuy_type[0] == arg.initialbuy_type[0]);
				result &= (initialbuy_cnt[0] == arg.initialbuy_cnt[0]);
				result &= (initialbuy_desc[0] == arg.initialbuy_desc[0]);
				result &= (initialbuy_type[1] == arg.initialbuy_type[1]);
				result &= (initialbuy_cnt[1] == arg.initialbuy_cnt[1]);
				result &= (initialbuy_desc[1] == arg.initialbuy_desc[1]);
				result &= (discountbuy_type[0] == arg.discountbuy_type[0]);
				result &= (discountbuy_cnt[0] == arg.discountbuy_cnt[0]);
				result &= (discountbuy_desc[0] == arg.discountbuy_desc[0]);
				result &= (discountbuy_type[1] == arg.discountbuy_type[1]);
				result &= (discountbuy_cnt[1] == arg.discountbuy_cnt[1]);
				result &= (discountbuy_desc[1] == arg.discountbuy_desc[1]);
				result &= (tagging == arg.tagging);
				result &= (refresh_time_type == arg.refresh_time_type);
				result &= (daily_refresh_time == arg.daily_refresh_time);
				result &= (displaytype == arg.displaytype);
				result &= (sell_time_dt == arg.sell_time_dt);
				result &= (time_limit == arg.time_limit);
				result &= (icon == arg.icon);
				result &= (hot == arg.hot);
				result &= (active == arg.active);
				result &= (open_weekday == arg.open_weekday);
				result &= (special_type == arg.special_type);
				return result;
			}

			public override void WritePacket(ReaL.Packet packet)
			{
				// The base Protocol write runs first, so the field data follows it in the packet.
				ReaL.Protocol.Write(packet, this);
				Write(packet, this);
			}
			
			public override void ReadPacket(ReaL.Packet packet)
			{
				Values vo = this;
				Read(packet, ref vo);
			}
	
			/// <summary>
			/// Field order here is the wire format, and Read consumes the same sequence. Each array
			/// is prefixed with its Length, e.g. initialbuy_type goes out as 2, a, b.
			/// </summary>
			public static void Write(ReaL.Packet packet, Values arg)
			{
				Protocol.Write(packet, arg.id);
				Protocol.Write(packet, arg.itemtype);
				Protocol.Write(packet, arg.storebigtype);
				Protocol.Write(packet, arg.storesmalltype);
				Protocol.Write(packet, arg.itemid);
				Protocol.Write(packet, arg.buy_limit_type);
				Protocol.Write(packet, arg.buy_limit_num);
				Protocol.Write(packet, arg.initialbuy_type.Length);
				foreach (int var in arg.initialbuy_type)
				{
					Protocol.Write(packet, var);
				}
				Protocol.Write(packet, arg.initialbuy_cnt.Length);
				foreach (int var in arg.initialbuy_cnt)
				{
					Protocol.Write(packet, var);
				}
				Protocol.Write(packet, arg.initialbuy_desc.Length);
				foreach (int var in arg.initialbuy_desc)
				{
					Protocol.Write(packet, var);
				}
				Protocol.Write(packet, arg.discountbuy_type.Length);
				foreach (int var in arg.discountbuy_type)
				{
					Protocol.Write(packet, var);
				}
				Protocol.Write(packet, arg.discountbuy_cnt.Length);
				foreach (int var in arg.discountbuy_cnt)
				{
					Protocol.Write(packet, var);
				}
				Protocol.Write(packet, arg.discountbuy_desc.Length);
				foreach (int var in arg.discountbuy_desc)
				{
					Protocol.Write(packet, var);
				}
				Protocol.Write(packet, arg.tagging);
				Protocol.Write(packet, arg.refresh_time_type);
				Protocol.Write(packet, arg.daily_refresh_time);
				Protocol.Write(packet, arg.displaytype);
				Protocol.Write(packet, arg.sell_time_dt);
				Protocol.Write(packet, arg.time_limit);
				Protocol.Write(packet, arg.icon);
				Protocol.Write(packet, arg.hot);
				Protocol.Write(packet, arg.active);
				Protocol.Write(packet, arg.open_weekday);
				Protocol.Write(packet, arg.special_type);
			}
			
			/// <summary>
			/// Arrays are filled in place into the instance's existing arrays. The loop count comes
			/// from the length prefix in the packet, not from the array.
			/// </summary>
			public static void Read(ReaL.Packet packet, ref Values arg)
			{
				Protocol.Read(packet, ref arg.id);
				Protocol.Read(packet, ref arg.itemtype);
				Protocol.Read(packet, ref arg.storebigtype);
				Protocol.Read(packet, ref arg.storesmalltype);
				Protocol.Read(packet, ref arg.itemid);
				Protocol.Read(packet, ref arg.buy_limit_type);
				Protocol.Read(packet, ref arg.buy_limit_num);
		
				int initialbuy_typeLength = 0;
				Protocol.Read(packet, ref initialbuy_typeLength);
				for (int i = 0; i < initialbuy_typeLength; i++)
				{
					Protocol.Read(packet, ref arg.initialbuy_type[i]);
				}
				int initialbuy_cntLength = 0;
				Protocol.Read(packet, ref initialbuy_cntLength);
				for (int i = 0; i < initialbuy_cntLength; i++)
				{
					Protocol.Read(packet, ref arg.initialbuy_cnt[i]);
				}
				int initialbuy_descLength = 0;
				Protocol.Read(packet, ref initialbuy_descLength);
				for (int i = 0; i < initialbuy_descLength; i++)
				{
					Protocol.Read(packet, ref arg.initialbuy_desc[i]);
				}
				int discountbuy_typeLength = 0;
				Protocol.Read(packet, ref discountbuy_typeLength);
				for (int i = 0; i < discountbuy_typeLength; i++)
				{
					Protocol.Read(packet, ref arg.discountbuy_type[i]);
				}
				int discountbuy_cntLength = 0;
				Protocol.Read(packet, ref discountbuy_cntLength);
				for (int i = 0; i < discountbuy_cntLength; i++)
				{
					Protocol.Read(packet, ref arg.discountbuy_cnt[i]);
				}
				int discountbuy_descLength = 0;
				Protocol.Read(packet, ref discountbuy_descLength);
				for (int i = 0; i < discountbuy_descLength; i++)
				{
					Protocol.Read(packet, ref arg.discountbuy_desc[i]);
				}
				Protocol.Read(packet, ref arg.tagging);
			
				Protocol.Read(packet, ref arg.refresh_time_type);
				Protocol.Read(packet, ref arg.daily_refresh_time);
				Protocol.Read(packet, ref arg.displaytype);
				Protocol.Read(packet, ref arg.sell_time_dt);
				Protocol.Read(packet, ref arg.time_limit);
				Protocol.Read(packet, ref arg.icon);
				Protocol.Read(packet, ref arg.hot);
				Protocol.Read(packet, ref arg.active);
				Protocol.Read(packet, ref arg.open_weekday);
				Protocol.Read(packet, ref arg.special_type);
			}
			
			public class Factory : ReaL.ProtocolFactory
			{
				/// <summary>
				/// Set once by Init and null until then.
				/// </summary>
				public static Factory selfInstance = null;
				public Factory()
				{
				}

				public static void Init()
				{
					// Repeated calls return early, so the factory is registered with the broker at
					// most once.
					if(selfInstance != null)
						return;
					selfInstance = (Factory)ReaL.ProtocolBroker.registProtocolFactory("X_Mall", 0, new Factory());;
				}

				public static Factory Instance()
				{	return selfInstance;	}
		
				public override string repository_id()
				{	return "TBL.X_Mall.Data";	}

				public override Protocol Create()
				{	return new Values();	}
			}
		}
		
		/// <summary>
		/// list keeps every added record in order, duplicates included. map holds one record per
		/// id, so a later record with the same id replaces the earlier one there.
		/// </summary>
		public static void Add(Values item)
		{
			list.Add(item);
			  map[item.id] = item;
		}
		public static List<Values> list = new List<Values>();
		public static Dictionary<int, Values> map = new Dictionary<int, Values>();

		/// <summary>
		/// Parses the "Data" sheet into records. Rows 0-2 are not read. Parsing stops at the first
		/// row whose first cell is empty or reads EOF in any letter case. Column 1 is not read, so
		/// itemtype comes from column 2 and the remaining fields follow in order up to column 30.
		/// </summary>
		public static void ExcelLoad(string path)
		{
			int row = 0;
			int col = 0;
			ExcelImporter excelFile = new ExcelImporter();
			try
			{
				excelFile.Open(path);
				string[,] names = excelFile.GetSheet("Data");
				// Only list is cleared here; map is updated entry by entry through Add.
				list.Clear();
				for(row=3; row<names.GetLength(0); row++)
				{
					Data.Values arg = new Data.Values();
					if(names[row,0].ToUpper() == "EOF" || names[row,0].Length==0) break;

					arg.id = Convert.ToInt32(names[row, 0]);
					col++;

					arg.itemtype = Convert.ToInt32(names[row, 2]);
					col++;

					arg.storebigtype = Convert.ToInt32(names[row, 3]);
					col++;

					arg.storesmalltype = Convert.ToInt32(names[row, 4]);
					col++;

					arg.itemid = Convert.ToInt32(names[row, 5]);
					col++;

					arg.buy_limit_type = Convert.ToInt32(names[row, 6]);
					col++;

					arg.buy_limit_num = Convert.ToInt32(names[row, 7]);
					col++;

					arg.initialbuy_type[0] = Convert.ToInt32(names[row, 8]);
					col++;

					arg.initialbuy_cnt[0] = Convert.ToInt32(names[row, 9]);
					col++;

					arg.initialbuy_desc[0] = Convert.ToInt32(names[row, 10]);
					col++;

					arg.initialbuy_type[1] = Convert.ToInt32(names[row, 11]);
					col++;

					arg.initialbuy_cnt[1] = Convert.ToInt32(names[row, 12]);
					col++;

					arg.initialbuy_desc[1] = Convert.ToInt32(names[row, 13]);
					col++;

					arg.discountbuy_type[0] = Convert.ToInt32(names[row, 14]);
					col++;

					arg.discountbuy_cnt[0] = Convert.ToInt32(names[row, 15]);
					col++;

					arg.discountbuy_desc[0] = Convert.ToInt32(names[row, 16]);
					col++;

					arg.discountbuy_type[1] = Convert.ToInt32(names[row, 17]);
					col++;

					arg.discountbuy_cnt[1] = Convert.ToInt32(names[row, 18]);
					col++;

					arg.discountbuy_desc[1] = Convert.ToInt32(names[row, 19]);
					col++;

					arg.tagging = Convert.ToInt32(names[row, 20]);
					col++;

					arg.refresh_time_type = Convert.ToInt32(names[row, 21]);
					col++;

					arg.daily_refresh_time = Convert.ToInt32(names[row, 22]);
					col++;

					arg.displaytype = Convert.ToInt32(names[row, 23]);
					col++;

					arg.sell_time_dt = Convert.ToString(names[row, 24]);
					col++;

					arg.time_limit = Convert.ToInt32(names[row, 25]);
					col++;

					arg.icon = Convert.ToString(names[row, 26]);
					col++;

					arg.hot = Convert.ToInt32(names[row, 27]);
					col++;

					arg.active = Convert.ToInt32(names[row, 28]);
					col++;

					arg.open_weekday = Convert.ToInt32(names[row, 29]);
					col++;

					arg.special_type = Convert.ToInt32(names[row, 30]);
					col++;

					// A duplicate id only prints a message. The row is still added, so list holds
					// both rows and map keeps the newer one.
					foreach(Data.Values item in list)
					{
						if(item.id==arg.id)
						{
							Console.WriteLine( "Data.id:"+item.id.ToString()+") Duplicated!!");
						}
					}
					Add( arg);
				}
			}
			catch(Exception e)
			{
				// Any conversion failure is rethrown with the row shown one-based, e.g. index 3
				// reports row 4. col is turned into a letter by adding 65, so 0 gives A.
				throw new Exception(" convert failure : excel(X_Mall).sheet(Data) row:"+(row+1).ToString()+" col:"+Convert.ToChar(col+65)+"\n"+e.ToString());
			}
			finally
			{
				// The importer is disposed whether parsing succeeds or throws.
				excelFile.Dispose();
			}
		}
		
		/// <summary>
		/// Reuses one packet: clear empties it before each record. Each record goes to the stream
		/// as its own packet, in list order.
		/// </summary>
		public static void WriteFile(Stream stream)
		{
			ReaL.Packet packet = new ReaL.Packet();
			foreach(Data.Values item in list)
			{
				packet.clear();
				item.WritePacket( packet);
				packet.setValidPacket(false);
				stream.Write( packet.getPacketBuffer(), 0, packet.getPacketSize());
			}
		}
	}
}
