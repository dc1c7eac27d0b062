/*
 * Keeps a six-field price table as Values rows in a static list, in load order, and a static map
 * keyed by id. ExcelLoad fills the table from the "Data" sheet, and every row enters through Add.
 * Values writes and reads its fields in one fixed order through ReaL packets. WriteFile
 * concatenates one packet per row, and the Factory registers with ProtocolBroker so stored packets
 * can be turned back into Values.
 */
using System;
using ReaL;
using System.Collections.Generic;
////////////////////////////////////////////////////////////////////////////////
namespace TBL.X_MysteryBoxPrice
{ 
// this class provides access interface to Data
public class Data
{
	public Data()
	{

	}
	/// <summary>
	/// Adds to list and sets map[item.id], so a repeated id appears twice in list, but map holds
	/// only the later row.
	/// </summary>
	public static void Add(TBL.X_MysteryBoxPrice.Data.Values item)
	{
		// indexing
		list.Add(item);
		map[item.id] = item;
 	}

	/// <summary>
	/// Builds Values from each sheet row until a stop row, and rethrows any failure tagged with its
	/// cell.
	/// </summary>
	public static void ExcelLoad(string path)
	{
		// Kept outside the try so the catch can name the cell; col rises only after a cell
		// converts.
		int row = 0;
		int col = 0;
		ExcelImporter excel = new ExcelImporter();
		try
		{
			excel.Open(path);
			string [,] sheet = excel.GetSheet("Data");
			// Clearing list makes a reload replace the rows instead of adding to them.
			list.Clear();
			// Reading begins at index 3, the fourth sheet row.
			for(row = 3 ; row < sheet.GetLength(0); row++)
			{
				col = 0;
				TBL.X_MysteryBoxPrice.Data.Values values = new TBL.X_MysteryBoxPrice.Data.Values();
				// Stops at the first row whose first cell is empty or is EOF in any letter case.
				if( sheet[row,0].ToUpper() == "EOF" || sheet[row,0].Length == 0 ) // 체크-EOF
					break;
				values.id = Convert.ToInt32(sheet[row,0]); col++;
				// Each column must hold a whole number within the int range, or Convert.ToInt32
				// throws into the catch below.
				values.times = Convert.ToInt32(sheet[row,1]); col++;
				values.price = Convert.ToInt32(sheet[row,2]); col++;
				values.price_type = Convert.ToInt32(sheet[row,3]); col++;
				values.if_double = Convert.ToInt32(sheet[row,4]); col++;
				values.group_id = Convert.ToInt32(sheet[row,5]); col++;
				// Duplicate ids are only reported on the console, and the row is kept.
				foreach (TBL.X_MysteryBoxPrice.Data.Values v in list)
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
			// A bad cell at sheet[3,4] is reported as row:4 col:E: row is shifted to 1-based, and
			// col 4 plus 65 is 'E'.
			throw new Exception(" convert failure : excel(X_MysteryBoxPrice).sheet(Data) row:"+(row+1).ToString()+" col:"+Convert.ToChar(col+65)+"\n"+e.ToString());
		}
		finally
		{
			// Disposes the importer on both the success path and the error path.
			excel.Dispose();
		}
	}

	public static List<TBL.X_MysteryBoxPrice.Data.Values> list = new List<Data.Values>(); // raw order
	public static Dictionary<int, TBL.X_MysteryBoxPrice.Data.Values> map = new Dictionary<int, Data.Values>();


	[System.Serializable]
	public class Values : ReaL.Protocol
	{
		public int id;
		public int times;
		public int price;
		public int price_type;
		public int if_double;
		public int group_id;
		public Values() {}
		public override Protocol Create()	{ return new Values(); }
		public override String repository_id()	{ return "TBL.X_MysteryBoxPrice.Data"; }
		public override void Init()			{ Init(this); }
		/// <summary>
		/// Zeroes all six fields, as in a freshly created instance.
		/// </summary>
		public static void Init(TBL.X_MysteryBoxPrice.Data.Values self)
		{
			self.id = 0;
			self.times = 0;
			self.price = 0;
			self.price_type = 0;
			self.if_double = 0;
			self.group_id = 0;
		}

		/// <summary>
		/// Null until Factory.Init has registered the factory.
		/// </summary>
		public override ProtocolFactory factoryObject() { return TBL.X_MysteryBoxPrice.Data.Values.Factory.Instance(); }
		// 새 값을 복사한다.
		public void CopyFrom(TBL.X_MysteryBoxPrice.Data.Values arg)
		{
			id = arg.id;
			times = arg.times;
			price = arg.price;
			price_type = arg.price_type;
			if_double = arg.if_double;
			group_id = arg.group_id;
		}
		// 새 값과 다른부분이 있는지 검사하여 true/false로 반환한다.
		public bool Compare(TBL.X_MysteryBoxPrice.Data.Values arg)
		{
			// All six comparisons run, and the result is true only if every field is equal.
			bool is_equal = true;
			is_equal &= this.id == arg.id;
			is_equal &= this.times == arg.times;
			is_equal &= this.price == arg.price;
			is_equal &= this.price_type == arg.price_type;
			is_equal &= this.if_double == arg.if_double;
			is_equal &= this.group_id == arg.group_id;
			return is_equal;
		}
		public override void WritePacket(Packet packet)
		{
			// The Protocol part goes first, then the fields in the order Write gives.
			Protocol.Write(packet, (Protocol) this);
			Write(packet, this);
		}
		public override void ReadPacket(Packet packet)
		{
			TBL.X_MysteryBoxPrice.Data.Values self = this;
			Read(packet, ref self);
		}
		/// <summary>
		/// Read must read the fields in this same order, or the values shift into the wrong fields.
		/// </summary>
		public static void Write(Packet packet, TBL.X_MysteryBoxPrice.Data.Values arg)
		{
			Protocol.Write(packet, arg.id);
			Protocol.Write(packet, arg.times);
			Protocol.Write(packet, arg.price);
			Protocol.Write(packet, arg.price_type);
			Protocol.Write(packet, arg.if_double);
			Protocol.Write(packet, arg.group_id);
		}
		public static void Read(Packet packet, ref TBL.X_MysteryBoxPrice.Data.Values arg)
		{
			Protocol.Read(packet, ref arg.id);
			Protocol.Read(packet, ref arg.times);
			Protocol.Read(packet, ref arg.price);
			Protocol.Read(packet, ref arg.price_type);
			Protocol.Read(packet, ref arg.if_double);
			Protocol.Read(packet, ref arg.group_id);
		}
		public class Factory : ProtocolFactory
		{
			public static void Init()
			{
				// Only the first call registers; later calls return early.
				if (selfInstance != null)
					return;
				selfInstance = (Factory)ProtocolBroker.registProtocolFactory("X_MysteryBoxPrice", 0, new Factory());
			}
			public static TBL.X_MysteryBoxPrice.Data.Values.Factory Instance()	{ return selfInstance; }
			public override String repository_id() { return "TBL.X_MysteryBoxPrice.Data"; }
			public override Protocol Create()	{ return new Values(); }
			public static TBL.X_MysteryBoxPrice.Data.Values.Factory selfInstance = null;
		} // class Factory
	} // class Values

	/// <summary>
	/// Serializes each row into the reused packet and writes exactly getPacketSize() bytes per row,
	/// in list order.
	/// </summary>
	public static void WriteFile(System.IO.Stream stream)
	{
		ReaL.Packet packet = new Packet();
		foreach (TBL.X_MysteryBoxPrice.Data.Values item in list)
		{
			packet.clear();
			item.WritePacket(packet);
			packet.setValidPacket(false);
			stream.Write(packet.getPacketBuffer(), 0, packet.getPacketSize());
		}
	}
} // class Data
} // namespace TBL.X_MysteryBoxPrice
////////////////////////////////////////////////////////////////////////////////
