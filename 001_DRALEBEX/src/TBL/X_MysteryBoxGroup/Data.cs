/*
 * Keeps a table of eight-field Values rows in a static list, in load order, and a static map keyed
 * by id. Both start_time_dt and end_time_dt stay as text. ExcelLoad fills the table from the
 * "Data" sheet, sending every row through Add so the two collections stay together. Values
 * serializes field by field into ReaL packets, WriteFile joins one packet per row into a stream,
 * and the nested Factory registers with ProtocolBroker so those packets can become Values again.
 */
using System;
using ReaL;
using System.Collections.Generic;
////////////////////////////////////////////////////////////////////////////////
namespace TBL.X_MysteryBoxGroup
{ 
// this class provides access interface to Data
public class Data
{
	public Data()
	{

	}
	/// <summary>
	/// Appends to list and assigns map[item.id], so for a repeated id list holds both rows while
	/// map keeps only the one added last.
	/// </summary>
	public static void Add(TBL.X_MysteryBoxGroup.Data.Values item)
	{
		// indexing
		list.Add(item);
		map[item.id] = item;
 	}

	/// <summary>
	/// Converts sheet rows into Values until a stop row; a failure is rethrown naming the
	/// spreadsheet cell.
	/// </summary>
	public static void ExcelLoad(string path)
	{
		// Declared outside the try so the catch can report the position; col counts the cells
		// already converted, so it names the failing one.
		int row = 0;
		int col = 0;
		ExcelImporter excel = new ExcelImporter();
		try
		{
			excel.Open(path);
			string [,] sheet = excel.GetSheet("Data");
			// Emptying list first means a reload replaces the earlier rows instead of appending to
			// them.
			list.Clear();
			// Index 3 is the fourth sheet row, the first that is read; indices 0 to 2 are skipped.
			for(row = 3 ; row < sheet.GetLength(0); row++)
			{
				col = 0;
				TBL.X_MysteryBoxGroup.Data.Values values = new TBL.X_MysteryBoxGroup.Data.Values();
				// An empty first cell or EOF, in any letter case, ends loading, and no row after
				// it is read.
				if( sheet[row,0].ToUpper() == "EOF" || sheet[row,0].Length == 0 ) // 체크-EOF
					break;
				values.id = Convert.ToInt32(sheet[row,0]); col++;
				// Both date-time columns are kept as the raw cell text without any parsing, so an
				// unusual format is not caught here.
				values.start_time_dt = Convert.ToString(sheet[row,1]); col++;
				values.end_time_dt = Convert.ToString(sheet[row,2]); col++;
				values.group_id = Convert.ToInt32(sheet[row,3]); col++;
				values.special_item_price = Convert.ToInt32(sheet[row,4]); col++;
				values.special_item_price_type = Convert.ToInt32(sheet[row,5]); col++;
				values.times_before_special_trigger = Convert.ToInt32(sheet[row,6]); col++;
				values.discount = Convert.ToInt32(sheet[row,7]); col++;
				// A duplicate id only prints a message, and the row is still added.
				foreach (TBL.X_MysteryBoxGroup.Data.Values v in list)
				{
					if (v.id == values.id)
					{
						System.Console.WriteLine("Data.id:" + v.id.ToString() + ") Duplicated!!");
					}
				}
				// indexing
				Add(values);
			}
		}
		catch (Exception e)
		{
			// For a bad value at sheet[4,5] the message reads row:5 col:F, because row is shifted
			// to 1-based and col+65 maps 0 to 'A'.
			throw new Exception(" convert failure : excel(X_MysteryBoxGroup).sheet(Data) row:"+(row+1).ToString()+" col:"+Convert.ToChar(col+65)+"\n"+e.ToString());
		}
		finally
		{
			// Runs whether the load succeeds or throws, so the importer is always disposed.
			excel.Dispose();
		}
	}

	public static List<TBL.X_MysteryBoxGroup.Data.Values> list = new List<Data.Values>(); // raw order
	public static Dictionary<int, TBL.X_MysteryBoxGroup.Data.Values> map = new Dictionary<int, Data.Values>();


	[System.Serializable]
	public class Values : ReaL.Protocol
	{
		public int id;
		public string start_time_dt = String.Empty;
		public string end_time_dt = String.Empty;
		public int group_id;
		public int special_item_price;
		public int special_item_price_type;
		public int times_before_special_trigger;
		public int discount;
		public Values() {}
		public override Protocol Create()	{ return new Values(); }
		public override String repository_id()	{ return "TBL.X_MysteryBoxGroup.Data"; }
		public override void Init()			{ Init(this); }
		/// <summary>
		/// Returns all six ints to 0 and both strings to String.Empty.
		/// </summary>
		public static void Init(TBL.X_MysteryBoxGroup.Data.Values self)
		{
			self.id = 0;
			self.start_time_dt = String.Empty;
			self.end_time_dt = String.Empty;
			self.group_id = 0;
			self.special_item_price = 0;
			self.special_item_price_type = 0;
			self.times_before_special_trigger = 0;
			self.discount = 0;
		}

		/// <summary>
		/// Stays null until Factory.Init has been called.
		/// </summary>
		public override ProtocolFactory factoryObject() { return TBL.X_MysteryBoxGroup.Data.Values.Factory.Instance(); }
		// 새 값을 복사한다.
		public void CopyFrom(TBL.X_MysteryBoxGroup.Data.Values arg)
		{
			id = arg.id;
			start_time_dt = arg.start_time_dt;
			end_time_dt = arg.end_time_dt;
			group_id = arg.group_id;
			special_item_price = arg.special_item_price;
			special_item_price_type = arg.special_item_price_type;
			times_before_special_trigger = arg.times_before_special_trigger;
			discount = arg.discount;
		}
		// 새 값과 다른부분이 있는지 검사하여 true/false로 반환한다.
		public bool Compare(TBL.X_MysteryBoxGroup.Data.Values arg)
		{
			// &= evaluates every comparison; true comes back only when all eight fields match, and
			// the strings compare by value.
			bool is_equal = true;
			is_equal &= this.id == arg.id;
			is_equal &= this.start_time_dt == arg.start_time_dt;
			is_equal &= this.end_time_dt == arg.end_time_dt;
			is_equal &= this.group_id == arg.group_id;
			is_equal &= this.special_item_price == arg.special_item_price;
			is_equal &= this.special_item_price_type == arg.special_item_price_type;
			is_equal &= this.times_before_special_trigger == arg.times_before_special_trigger;
			is_equal &= this.discount == arg.discount;
			return is_equal;
		}
		public override void WritePacket(Packet packet)
		{
			// Writes the Protocol part first and the fields after it.
			Protocol.Write(packet, (Protocol) this);
			Write(packet, this);
		}
		public override void ReadPacket(Packet packet)
		{
			TBL.X_MysteryBoxGroup.Data.Values self = this;
			Read(packet, ref self);
		}
		/// <summary>
		/// This sequence is the stored layout, and Read must keep the same order.
		/// </summary>
		public static void Write(Packet packet, TBL.X_MysteryBoxGroup.Data.Values arg)
		{
			Protocol.Write(packet, arg.id);
			Protocol.Write(packet, arg.start_time_dt);
			Protocol.Write(packet, arg.end_time_dt);
			Protocol.Write(packet, arg.group_id);
			Protocol.Write(packet, arg.special_item_price);
			Protocol.Write(packet, arg.special_item_price_type);
			Protocol.Write(packet, arg.times_before_special_trigger);
			Protocol.Write(packet, arg.discount);
		}
		public static void Read(Packet packet, ref TBL.X_MysteryBoxGroup.Data.Values arg)
		{
			Protocol.Read(packet, ref arg.id);
			Protocol.Read(packet, ref arg.start_time_dt);
			Protocol.Read(packet, ref arg.end_time_dt);
			Protocol.Read(packet, ref arg.group_id);
			Protocol.Read(packet, ref arg.special_item_price);
			Protocol.Read(packet, ref arg.special_item_price_type);
			Protocol.Read(packet, ref arg.times_before_special_trigger);
			Protocol.Read(packet, ref arg.discount);
		}
		public class Factory : ProtocolFactory
		{
			public static void Init()
			{
				// Repeat calls return early and leave the first registration in place.
				if (selfInstance != null)
					return;
				selfInstance = (Factory)ProtocolBroker.registProtocolFactory("X_MysteryBoxGroup", 0, new Factory());
			}
			public static TBL.X_MysteryBoxGroup.Data.Values.Factory Instance()	{ return selfInstance; }
			public override String repository_id() { return "TBL.X_MysteryBoxGroup.Data"; }
			public override Protocol Create()	{ return new Values(); }
			public static TBL.X_MysteryBoxGroup.Data.Values.Factory selfInstance = null;
		} // class Factory
	} // class Values

	/// <summary>
	/// Writes one packet per row in list order, reusing a single Packet cleared before each row,
	/// and copies getPacketSize() bytes of its buffer to the stream.
	/// </summary>
	public static void WriteFile(System.IO.Stream stream)
	{
		ReaL.Packet packet = new Packet();
		foreach (TBL.X_MysteryBoxGroup.Data.Values item in list)
		{
			packet.clear();
			item.WritePacket(packet);
			packet.setValidPacket(false);
			stream.Write(packet.getPacketBuffer(), 0, packet.getPacketSize());
		}
	}
} // class Data
} // namespace TBL.X_MysteryBoxGroup
////////////////////////////////////////////////////////////////////////////////
