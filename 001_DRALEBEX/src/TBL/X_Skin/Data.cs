/*
 * Holds the X_Skin table in memory and converts it between a spreadsheet and a packet stream.
 * Values is one row: scalar ids and settings, two resource strings, and three paired Animation and
 * Audio_id slots. Data keeps all rows in a static list in load order, plus a map keyed by id.
 * ExcelLoad fills this store from the "Data" sheet through Add, and WriteFile serializes the list
 * as consecutive packets whose field layout is fixed by Values.Write and mirrored by Values.Read.
 * Values.Factory.Init registers the factory with ProtocolBroker once; until it runs, factoryObject
 * returns null.
 */
namespace TBL.X_Skin
{
	using System.Collections.Generic;
	using System;
	using System.IO;
	using ReaL;
	
	public class Data
	{
		[System.Serializable]
		public class Values : Protocol
		{
			public int	id = 0;
			public int	heroId = 0;
			public int	name = 0;
			public string	icon = string.Empty;
			public int	description = 0;
			public int	auto_get = 0;
			public int	buy_desc = 0;
			public string	skin_resource = string.Empty;
			/// <summary>
			/// Allocated with three slots here and in Init. Index i pairs with Audio_id[i], and
			/// ExcelLoad, CopyFrom and Compare touch only indexes 0 to 2.
			/// </summary>
			public string[]	Animation = new string[3];
			public int[]	Audio_id = new int[3];
			public int	repeat_restore_item = 0;
			public int	repeat_restore_num = 0;
			public int	PropertyType = 0;
			public int	ValType = 0;
			public float	Val = 0f;
			public int	new_hero = 0;
			public int	Audio = 0;
			public int	dead_audio = 0;
			public int	relive_audio = 0;
			public int	idle_audio = 0;
			public int	reload_audio = 0;
			public int	ability_audio = 0;
			public int	rune_addition = 0;
			public int	gold_addition = 0;
			public int	silver_key_addition = 0;
			public int	order = 0;

			public class Factory : ProtocolFactory
			{
				public static Factory selfInstance = null;
				
				public Factory()
				{
				}
				/// <summary>
				/// Repeat calls return at once, so the factory is registered with ProtocolBroker
				/// under "X_Skin" and 0 only the first time. What gets stored is the broker's
				/// return value, not the new object.
				/// </summary>
				public static void Init()
				{
					if (selfInstance != null)
						return;
					
					selfInstance = (Values.Factory)ProtocolBroker.registProtocolFactory (
						"X_Skin", 0, new Values.Factory());
				}
				
				public static Values.Factory Instance()
				{
					return selfInstance;
				}
				
				/// <summary>
				/// Same text as Values.repository_id, and the two must stay identical because
				/// readers match records by this string.
				/// </summary>
				public override string repository_id()
				{
					return "TBL.X_Skin.Data";
				}
				
				public override Protocol Create()
				{
					return new Values();
				}
			}

			public Values()
			{
			}

			public override Protocol Create()
			{
				return new Values();
			}
			
			public override string repository_id()
			{
				return "TBL.X_Skin.Data";
			}
			
			public override void Init()
			{
				Init(this);
			}
			
			/// <summary>
			/// Resets every field to its declared default. The arrays are replaced with fresh
			/// three-slot ones rather than cleared, so an array handed out earlier keeps its
			/// contents.
			/// </summary>
			public static void Init(Values self)
			{
				self.id = 0;
				self.heroId = 0;
				self.name = 0;
				self.icon = string.Empty;
				self.description = 0;
				self.auto_get = 0;
				self.buy_desc = 0;
				self.skin_resource = string.Empty;
				self.Animation = new string[3];
				self.Audio_id = new int[3];
				self.repeat_restore_item = 0;
				self.repeat_restore_num = 0;
				self.PropertyType = 0;
				self.ValType = 0;
				self.Val = 0f;
				self.new_hero = 0;
				self.Audio = 0;
				self.dead_audio = 0;
				self.relive_audio = 0;
				self.idle_audio = 0;
				self.reload_audio = 0;
				self.ability_audio = 0;
				self.rune_addition = 0;
				self.gold_addition = 0;
				self.silver_key_addition = 0;
				self.order = 0;
			}
			
			public override ProtocolFactory factoryObject()
			{
				return Values.Factory.Instance();
			}
			
			/// <summary>
			/// Scalars and string references are assigned directly, but the two arrays are copied
			/// slot by slot into this object's own arrays, so the objects share no array
			/// afterwards. arg's arrays need at least three slots or an IndexOutOfRangeException is
			/// thrown.
			/// </summary>
			public void CopyFrom(Values arg)
			{
				id = arg.id;
				heroId = arg.heroId;
				name = arg.name;
				icon = arg.icon;
				description = arg.description;
				auto_get = arg.auto_get;
				buy_desc = arg.buy_desc;
				skin_resource = arg.skin_resource;
				Animation[0] = arg.Animation[0];
				Audio_id[0] = arg.Audio_id[0];
				Animation[1] = arg.Animation[1];
				Audio_id[1] = arg.Audio_id[1];
				Animation[2] = arg.Animation[2];
				Audio_id[2] = arg.Audio_id[2];
				repeat_restore_item = arg.repeat_restore_item;
				repeat_restore_num = arg.repeat_restore_num;
				PropertyType = arg.PropertyType;
				ValType = arg.ValType;
				Val = arg.Val;
				new_hero = arg.new_hero;
				Audio = arg.Audio;
				dead_audio = arg.dead_audio;
				relive_audio = arg.relive_audio;
				idle_audio = arg.idle_audio;
				reload_audio = arg.reload_audio;
				ability_audio = arg.ability_audio;
				rune_addition = arg.rune_addition;
				gold_addition = arg.gold_addition;
				silver_key_addition = arg.silver_key_addition;
				order = arg.order;
			}
			
			/// <summary>
			/// Uses &amp;= instead of an early return, so every field is evaluated. Strings compare
			/// by value, Val is compared as an exact float, and the arrays are checked only at
			/// slots 0 to 2.
			/// </summary>
			public bool Compare(Values arg)
			{
				bool _equal = true;
				_equal &= id == arg.id;
				_equal &= heroId == arg.heroId;
				_equal &= name == arg.name;
				_equal &= icon == arg.icon;
				_equal &= description == arg.description;
				_equal &= auto_get == arg.auto_get;
				_equal &= buy_desc == arg.buy_desc;
				_equal &= skin_resource == arg.skin_resource;
				_equal &= Animation[0] == arg.Animation[0];
				_equal &= Audio_id[0] == arg.Audio_id[0];
				_equal &= Animation[1] == arg.Animation[1];
				_equal &= Audio_id[1] == arg.Audio_id[1];
				_equal &= Animation[2] == arg.Animation[2];
				_equal &= Audio_id[2] == arg.Audio_id[2];
				_equal &= repeat_restore_item == arg.repeat_restore_item;
				_equal &= repeat_restore_num == arg.repeat_restore_num;
				_equal &= PropertyType == arg.PropertyType;
				_equal &= ValType == arg.ValType;
				_equal &= Val == arg.Val;
				_equal &= new_hero == arg.new_hero;
				_equal &= Audio == arg.Audio;
				_equal &= dead_audio == arg.dead_audio;
				_equal &= relive_audio == arg.relive_audio;
				_equal &= idle_audio == arg.idle_audio;
				_equal &= reload_audio == arg.reload_audio;
				_equal &= ability_audio == arg.ability_audio;
				_equal &= rune_addition == arg.rune_addition;
				_equal &= gold_addition == arg.gold_addition;
				_equal &= silver_key_addition == arg.silver_key_addition;
				_equal &= order == arg.order;
				return _equal;
			}
			
			/// <summary>
			/// The cast selects the Protocol overload of Protocol.Write, which writes the
			/// protocol-level part before the table fields. ReadPacket reads back only the table
			/// fields, not that part.
			/// </summary>
			public override void WritePacket(Packet packet)
			{
				Protocol.Write(packet, (Protocol)this);
				Write(packet, this);
			}
			
			public override void ReadPacket(Packet packet)
			{
				// A class cannot pass this by ref, so a local alias is used; Read fills the same
				// object.
				Values arg = this;
				Read(packet, ref arg);
			}
			
			/// <summary>
			/// Defines the byte order of one record. Changing, adding or reordering a field here
			/// needs the same change in Read, and files written with the old order no longer read
			/// back correctly.
			/// </summary>
			public static void Write(Packet packet, Values arg)
			{
				Protocol.Write(packet, arg.id);
				Protocol.Write(packet, arg.heroId);
				Protocol.Write(packet, arg.name);
				Protocol.Write(packet, arg.icon);
				Protocol.Write(packet, arg.description);
				Protocol.Write(packet, arg.auto_get);
				Protocol.Write(packet, arg.buy_desc);
				Protocol.Write(packet, arg.skin_resource);
				// Each array is written as its length followed by its elements, so with the
				// default three slots this emits 3 and then three strings.
				Protocol.Write(packet, arg.Animation.Length);
				foreach (string elem in arg.Animation)
				{
					Protocol.Write(packet, elem);
				}
				Protocol.Write(packet, arg.Audio_id.Length);
				foreach (int elem in arg.Audio_id)
				{
					Protocol.Write(packet, elem);
				}
				Protocol.Write(packet, arg.repeat_restore_item);
				Protocol.Write(packet, arg.repeat_restore_num);
				Protocol.Write(packet, arg.PropertyType);
				Protocol.Write(packet, arg.ValType);
				Protocol.Write(packet, arg.Val);
				Protocol.Write(packet, arg.new_hero);
				Protocol.Write(packet, arg.Audio);
				Protocol.Write(packet, arg.dead_audio);
				Protocol.Write(packet, arg.relive_audio);
				Protocol.Write(packet, arg.idle_audio);
				Protocol.Write(packet, arg.reload_audio);
				Protocol.Write(packet, arg.ability_audio);
				Protocol.Write(packet, arg.rune_addition);
				Protocol.Write(packet, arg.gold_addition);
				Protocol.Write(packet, arg.silver_key_addition);
				Protocol.Write(packet, arg.order);
			}
			
			public static void Read(Packet packet, ref Values arg)
			{
				Protocol.Read(packet, ref arg.id);
				Protocol.Read(packet, ref arg.heroId);
				Protocol.Read(packet, ref arg.name);
				Protocol.Read(packet, ref arg.icon);
				Protocol.Read(packet, ref arg.description);
				Protocol.Read(packet, ref arg.auto_get);
				Protocol.Read(packet, ref arg.buy_desc);
				Protocol.Read(packet, ref arg.skin_resource);
				int Animation_Length = 0;
				Protocol.Read(packet, ref Animation_Length);
				// The length comes from the stream and the loop writes into the existing arrays. A
				// stored length above 3 throws IndexOutOfRangeException, and a length below 3
				// leaves the later slots as they were.
				for (int i = 0; i < Animation_Length; ++i)
				{
					Protocol.Read(packet, ref arg.Animation[i]);
				}
				int Audio_id_Length = 0;
				Protocol.Read(packet, ref Audio_id_Length);
				for (int i = 0; i < Audio_id_Length; ++i)
				{
					Protocol.Read(packet, ref arg.Audio_id[i]);
				}
				Protocol.Read(packet, ref arg.repeat_restore_item);
				Protocol.Read(packet, ref arg.repeat_restore_num);
				Protocol.Read(packet, ref arg.PropertyType);
				Protocol.Read(packet, ref arg.ValType);
				Protocol.Read(packet, ref arg.Val);
				Protocol.Read(packet, ref arg.new_hero);
				Protocol.Read(packet, ref arg.Audio);
				Protocol.Read(packet, ref arg.dead_audio);
				Protocol.Read(packet, ref arg.relive_audio);
				Protocol.Read(packet, ref arg.idle_audio);
				Protocol.Read(packet, ref arg.reload_audio);
				Protocol.Read(packet, ref arg.ability_audio);
				Protocol.Read(packet, ref arg.rune_addition);
				Protocol.Read(packet, ref arg.gold_addition);
				Protocol.Read(packet, ref arg.silver_key_addition);
				Protocol.Read(packet, ref arg.order);
			}
		}
		
		/// <summary>
		/// Shared static store filled through Add. List order is load order and is also the order
		/// in which WriteFile emits records.
		/// </summary>
		public static List<Values> list = new List<Values>();
		public static Dictionary<int, Values> map = new Dictionary<int, Values>();
		
		public Data ()
		{
		}
		
		/// <summary>
		/// Appends to list and sets map[item.id], so a repeated id yields two list entries but one
		/// map entry, pointing at the newer item.
		/// </summary>
		public static void Add(Values item)
		{
			list.Add(item);
			map[item.id] = item;
		}
		
		/// <summary>
		/// Reads the "Data" sheet of the workbook at path, one Values per row, until a terminator
		/// row. Any conversion error aborts the whole load with the failing row in the message.
		/// </summary>
		public static void ExcelLoad(string path)
		{
			int row = 0;
			int col = 0;
			ExcelImporter loader = new ExcelImporter();
			try 
			{
				loader.Open(path);
				
				string[,] sheet = loader.GetSheet ("Data");
				
				// Drops rows from an earlier load so a reload does not append to them.
				list.Clear();

				// Rows 0 to 2 are skipped and data starts at index 3. The error message adds 1, so
				// a failure at index 5 is reported as row 6.
				for (row = 3; row < sheet.GetLength(0); ++row)
				{
					Values item = new Values();
					
					// A first cell of "EOF" in any letter case, or an empty first cell, ends the
					// table; rows after it are ignored even if filled.
					if (sheet[row, 0].ToUpper() == "EOF" || sheet[row, 0].Length == 0)
						break;
					
					// Convert.ToInt32 throws FormatException for an empty or non-numeric cell, and
					// the catch below turns that into the row-tagged exception.
					item.id = System.Convert.ToInt32(sheet[row, 0]);
					col++;
						
					item.heroId = System.Convert.ToInt32(sheet[row, 1]);
					col++;
						
					// Column 2 is not read; name comes from column 3, and each later field takes
					// the next column in turn.
					item.name = System.Convert.ToInt32(sheet[row, 3]);
					col++;
						
					item.icon = System.Convert.ToString(sheet[row, 4]);
					col++;
						
					item.description = System.Convert.ToInt32(sheet[row, 5]);
					col++;
						
					item.auto_get = System.Convert.ToInt32(sheet[row, 6]);
					col++;
						
					item.buy_desc = System.Convert.ToInt32(sheet[row, 7]);
					col++;
						
					item.skin_resource = System.Convert.ToString(sheet[row, 8]);
					col++;
						
					// Columns 9 to 14 alternate animation and audio id, filling Animation[0],
					// Audio_id[0], Animation[1] and so on.
					item.Animation[0] = System.Convert.ToString(sheet[row, 9]);
					col++;
					
					item.Audio_id[0] = System.Convert.ToInt32(sheet[row, 10]);
					col++;
					
					item.Animation[1] = System.Convert.ToString(sheet[row, 11]);
					col++;
					
					item.Audio_id[1] = System.Convert.ToInt32(sheet[row, 12]);
					col++;
					
					item.Animation[2] = System.Convert.ToString(sheet[row, 13]);
					col++;
					
					item.Audio_id[2] = System.Convert.ToInt32(sheet[row, 14]);
					col++;
						
					item.repeat_restore_item = System.Convert.ToInt32(sheet[row, 15]);
					col++;
						
					item.repeat_restore_num = System.Convert.ToInt32(sheet[row, 16]);
					col++;
						
					item.PropertyType = System.Convert.ToInt32(sheet[row, 17]);
					col++;
						
					item.ValType = System.Convert.ToInt32(sheet[row, 18]);
					col++;
						
					// Convert.ToSingle parses with the current culture, so the decimal separator
					// expected in this cell depends on the machine's settings.
					item.Val = System.Convert.ToSingle(sheet[row, 19]);
					col++;
						
					item.new_hero = System.Convert.ToInt32(sheet[row, 20]);
					col++;
						
					item.Audio = System.Convert.ToInt32(sheet[row, 21]);
					col++;
						
					item.dead_audio = System.Convert.ToInt32(sheet[row, 22]);
					col++;
						
					item.relive_audio = System.Convert.ToInt32(sheet[row, 23]);
					col++;
						
					item.idle_audio = System.Convert.ToInt32(sheet[row, 24]);
					col++;
						
					item.reload_audio = System.Convert.ToInt32(sheet[row, 25]);
					col++;
						
					item.ability_audio = System.Convert.ToInt32(sheet[row, 26]);
					col++;
						
					item.rune_addition = System.Convert.ToInt32(sheet[row, 27]);
					col++;
						
					item.gold_addition = System.Convert.ToInt32(sheet[row, 28]);
					col++;
						
					item.silver_key_addition = System.Convert.ToInt32(sheet[row, 29]);
					col++;
						
					item.order = System.Convert.ToInt32(sheet[row, 30]);
					col++;
						
					// Duplicates are only logged; the row is still added below.
					foreach (Data.Values existing in list)
					{
						if (existing.id == item.id)
							Console.WriteLine("Data.id:" + existing.id.ToString() + ") Duplicated!!");
					}
					
					Add (item);
				}
			}
			catch (Exception e)
			{
				// Wraps any exception raised inside the try, from Open onward, with the one-based
				// row and the original exception's full text.
				throw new Exception(" convert failure : excel(X_Skin).sheet(Data) row:" + (row+1).ToString () + " col:" + System.Convert.ToChar(col+65) + "\n" + e.ToString ());
			}
			finally
			{
				loader.Dispose ();
			}
		}
		
		/// <summary>
		/// One Packet is reused: it is cleared before each row and filled by WritePacket, then
		/// exactly getPacketSize() bytes of its buffer are written. Records therefore sit back to
		/// back in list order with no separator.
		/// </summary>
		public static void WriteFile(Stream stream)
		{
			Packet packet = new Packet();
			foreach (Values item_class in list)
			{
				packet.clear();
				item_class.WritePacket(packet);
				packet.setValidPacket(false);
				stream.Write(packet.getPacketBuffer(), 0, packet.getPacketSize());
			}
		}
	}
}
