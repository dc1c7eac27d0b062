/*
 * Keeps one table of fifteen-field Values rows in two static collections: list, in load order, and
 * map, keyed by id. ExcelLoad fills both from the "Data" sheet of a spreadsheet, and every row
 * goes through Add, which updates both collections together. Values writes itself field by field
 * into ReaL packets, and WriteFile joins one packet per row into a stream. Its Factory registers
 * with ProtocolBroker so that packets can become Values again. Factory.Init must run before
 * factoryObject returns anything other than null.
 */
using System;
using ReaL;
using System.Collections.Generic;
////////////////////////////////////////////////////////////////////////////////
namespace TBL.X_MysteryBox
{ 
// this class provides access interface to Data
public class Data
{
	public Data()
	{

	}
	/// <summary>
	/// Appends to list and sets map[item.id]. A repeated id therefore keeps both rows in list but
	/// only the later one in map: adding ids 7 and 7 gives list.Count 2 and map.Count 1.
	/// </summary>
	public static void Add(TBL.X_MysteryBox.Data.Values item)
	{
		// indexing
		list.Add(item);
		map[item.id] = item;
 	}

	/// <summary>
	/// Turns each sheet row into a new Values until it reaches a stop row, and rethrows any
	/// conversion failure with the cell where it happened.
	/// </summary>
	public static void ExcelLoad(string path)
	{
		// row and col are declared outside the try so the catch can report them. col is raised
		// only after a cell converts, so at a failure it points at the cell that threw.
		int row = 0;
		int col = 0;
		ExcelImporter excel = new ExcelImporter();
		try
		{
			excel.Open(path);
			string [,] sheet = excel.GetSheet("Data");
			// Emptying list first makes a second call replace the earlier rows instead of adding
			// to them.
			list.Clear();
			// Data starts at index 3, the fourth sheet row; indices 0 to 2 are never read.
			for(row = 3 ; row < sheet.GetLength(0); row++)
			{
				col = 0;
				TBL.X_MysteryBox.Data.Values values = new TBL.X_MysteryBox.Data.Values();
				// Loading stops at the first row whose first cell is empty or reads EOF in any
				// letter case, and no later row is read.
				if( sheet[row,0].ToUpper() == "EOF" || sheet[row,0].Length == 0 ) // 체크-EOF
					break;
				// Convert.ToInt32 throws FormatException on text that is not a number and
				// OverflowException outside the int range; both end up in the catch below.
				values.id = Convert.ToInt32(sheet[row,0]); col++;
				values.item_pro = Convert.ToInt32(sheet[row,1]); col++;
				values.pro_can_modify = Convert.ToInt32(sheet[row,2]); col++;
				values.if_can_broadcast = Convert.ToInt32(sheet[row,3]); col++;
				values.if_can_remove = Convert.ToInt32(sheet[row,4]); col++;
				values.item_id1 = Convert.ToInt32(sheet[row,5]); col++;
				values.item_count1 = Convert.ToInt32(sheet[row,6]); col++;
				values.item_pro1 = Convert.ToInt32(sheet[row,7]); col++;
				values.item_id2 = Convert.ToInt32(sheet[row,8]); col++;
				values.item_count2 = Convert.ToInt32(sheet[row,9]); col++;
				values.item_pro2 = Convert.ToInt32(sheet[row,10]); col++;
				values.special_icon = Convert.ToString(sheet[row,11]); col++;
				values.special_effects = Convert.ToString(sheet[row,12]); col++;
				values.background = Convert.ToInt32(sheet[row,13]); col++;
				values.group_id = Convert.ToInt32(sheet[row,14]); col++;
				// A repeated id only prints a warning, and the row is still added.
				foreach (TBL.X_MysteryBox.Data.Values v in list)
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
			// Turns the 0-based position into a 1-based row and a column letter. A failure at
			// sheet[5,2] leaves row 5 and col 2 and is reported as row:6 col:C. If Open or
			// GetSheet throws, both are still 0 and the message reads row:1 col:A.
			throw new Exception(" convert failure : excel(X_MysteryBox).sheet(Data) row:"+(row+1).ToString()+" col:"+Convert.ToChar(col+65)+"\n"+e.ToString());
		}
		finally
		{
			// Runs on success and on failure, so the importer is released even when the rethrow
			// above leaves the method.
			excel.Dispose();
		}
	}

	public static List<TBL.X_MysteryBox.Data.Values> list = new List<Data.Values>(); // raw order
	public static Dictionary<int, TBL.X_MysteryBox.Data.Values> map = new Dictionary<int, Data.Values>();


	/// <summary>
	/// One table row, which moves as a ReaL packet; its wire layout is the field order used in
	/// Write and Read.
	/// </summary>
	[System.Serializable]
	public class Values : ReaL.Protocol
	{
		public int id;
		public int item_pro;
		public int pro_can_modify;
		public int if_can_broadcast;
		public int if_can_remove;
		public int item_id1;
		public int item_count1;
		public int item_pro1;
		public int item_id2;
		public int item_count2;
		public int item_pro2;
		public string special_icon = String.Empty;
		public string special_effects = String.Empty;
		public int background;
		public int group_id;
		public Values() {}
		public override Protocol Create()	{ return new Values(); }
		public override String repository_id()	{ return "TBL.X_MysteryBox.Data"; }
		public override void Init()			{ Init(this); }
		/// <summary>
		/// Sets every int to 0 and both strings to String.Empty, the same values a new instance
		/// starts with.
		/// </summary>
		public static void Init(TBL.X_MysteryBox.Data.Values self)
		{
			self.id = 0;
			self.item_pro = 0;
			self.pro_can_modify = 0;
			self.if_can_broadcast = 0;
			self.if_can_remove = 0;
			self.item_id1 = 0;
			self.item_count1 = 0;
			self.item_pro1 = 0;
			self.item_id2 = 0;
			self.item_count2 = 0;
			self.item_pro2 = 0;
			self.special_icon = String.Empty;
			self.special_effects = String.Empty;
			self.background = 0;
			self.group_id = 0;
		}

		/// <summary>
		/// Returns null until Factory.Init has run, because selfInstance starts out null.
		/// </summary>
		public override ProtocolFactory factoryObject() { return TBL.X_MysteryBox.Data.Values.Factory.Instance(); }
		// 새 값을 복사한다.
		public void CopyFrom(TBL.X_MysteryBox.Data.Values arg)
		{
			id = arg.id;
			item_pro = arg.item_pro;
			pro_can_modify = arg.pro_can_modify;
			if_can_broadcast = arg.if_can_broadcast;
			if_can_remove = arg.if_can_remove;
			item_id1 = arg.item_id1;
			item_count1 = arg.item_count1;
			item_pro1 = arg.item_pro1;
			item_id2 = arg.item_id2;
			item_count2 = arg.item_count2;
			item_pro2 = arg.item_pro2;
			special_icon = arg.special_icon;
			special_effects = arg.special_effects;
			background = arg.background;
			group_id = arg.group_id;
		}
		// 새 값과 다른부분이 있는지 검사하여 true/false로 반환한다.
		public bool Compare(TBL.X_MysteryBox.Data.Values arg)
		{
			// The non-short-circuit &= compares every field; the result is true only when all
			// fifteen match, and the strings compare by value.
			bool is_equal = true;
			is_equal &= this.id == arg.id;
			is_equal &= this.item_pro == arg.item_pro;
			is_equal &= this.pro_can_modify == arg.pro_can_modify;
			is_equal &= this.if_can_broadcast == arg.if_can_broadcast;
			is_equal &= this.if_can_remove == arg.if_can_remove;
			is_equal &= this.item_id1 == arg.item_id1;
			is_equal &= this.item_count1 == arg.item_count1;
			is_equal &= this.item_pro1 == arg.item_pro1;
			is_equal &= this.item_id2 == arg.item_id2;
			is_equal &= this.item_count2 == arg.item_count2;
			is_equal &= this.item_pro2 == arg.item_pro2;
			is_equal &= this.special_icon == arg.special_icon;
			is_equal &= this.special_effects == arg.special_effects;
			is_equal &= this.background == arg.background;
			is_equal &= this.group_id == arg.group_id;
			return is_equal;
		}
		public override void WritePacket(Packet packet)
		{
			// The Protocol part is written first, then the fields in the order that Write sets.
			Protocol.Write(packet, (Protocol) this);
			Write(packet, this);
		}
		public override void ReadPacket(Packet packet)
		{
			// Read takes its argument by ref, so this is passed through a local; Read assigns only
			// fields, so the local still refers to this object.
			TBL.X_MysteryBox.Data.Values self = this;
			Read(packet, ref self);
		}
		/// <summary>
		/// This order is the binary layout, and Read must follow it exactly, or every later field
		/// lands in the wrong slot.
		/// </summary>
		public static void Write(Packet packet, TBL.X_MysteryBox.Data.Values arg)
		{
			Protocol.Write(packet, arg.id);
			Protocol.Write(packet, arg.item_pro);
			Protocol.Write(packet, arg.pro_can_modify);
			Protocol.Write(packet, arg.if_can_broadcast);
			Protocol.Write(packet, arg.if_can_remove);
			Protocol.Write(packet, arg.item_id1);
			Protocol.Write(packet, arg.item_count1);
			Protocol.Write(packet, arg.item_pro1);
			Protocol.Write(packet, arg.item_id2);
			Protocol.Write(packet, arg.item_count2);
			Protocol.Write(packet, arg.item_pro2);
			Protocol.Write(packet, arg.special_icon);
			Protocol.Write(packet, arg.special_effects);
			Protocol.Write(packet, arg.background);
			Protocol.Write(packet, arg.group_id);
		}
		public static void Read(Packet packet, ref TBL.X_MysteryBox.Data.Values arg)
		{
			Protocol.Read(packet, ref arg.id);
			Protocol.Read(packet, ref arg.item_pro);
			Protocol.Read(packet, ref arg.pro_can_modify);
			Protocol.Read(packet, ref arg.if_can_broadcast);
			Protocol.Read(packet, ref arg.if_can_remove);
			Protocol.Read(packet, ref arg.item_id1);
			Protocol.Read(packet, ref arg.item_count1);
			Protocol.Read(packet, ref arg.item_pro1);
			Protocol.Read(packet, ref arg.item_id2);
			Protocol.Read(packet, ref arg.item_count2);
			Protocol.Read(packet, ref arg.item_pro2);
			Protocol.Read(packet, ref arg.special_icon);
			Protocol.Read(packet, ref arg.special_effects);
			Protocol.Read(packet, ref arg.background);
			Protocol.Read(packet, ref arg.group_id);
		}
		public class Factory : ProtocolFactory
		{
			public static void Init()
			{
				// Registration happens only once; later calls return early and keep the first
				// instance.
				if (selfInstance != null)
					return;
				selfInstance = (Factory)ProtocolBroker.registProtocolFactory("X_MysteryBox", 0, new Factory());
			}
			public static TBL.X_MysteryBox.Data.Values.Factory Instance()	{ return selfInstance; }
			public override String repository_id() { return "TBL.X_MysteryBox.Data"; }
			public override Protocol Create()	{ return new Values(); }
			public static TBL.X_MysteryBox.Data.Values.Factory selfInstance = null;
		} // class Factory
	} // class Values

	/// <summary>
	/// Writes one packet per row, in list order and back to back, reusing a single Packet that is
	/// cleared before each row.
	/// </summary>
	public static void WriteFile(System.IO.Stream stream)
	{
		ReaL.Packet packet = new Packet();
		foreach (TBL.X_MysteryBox.Data.Values item in list)
		{
			packet.clear();
			item.WritePacket(packet);
			packet.setValidPacket(false);
			// Only the first getPacketSize() bytes of the buffer belong to the current row.
			stream.Write(packet.getPacketBuffer(), 0, packet.getPacketSize());
		}
	}
} // class Data
} // namespace TBL.X_MysteryBox
////////////////////////////////////////////////////////////////////////////////
