/*
 * Holds the X_EntityType table as Values records, each an id plus eleven immune integers, kept in
 * a static list and in a map keyed by id. ExcelLoad turns rows of the workbook's "Data" sheet into
 * records and passes each one to Add. WriteFile writes every listed record as its own packet. Read
 * must take the fields in the same order Write emits them.
 */
using System;
using System.Collections.Generic;
namespace TBL.X_EntityType {
	public class Data
	{
		/// <summary>
		/// All records in load order, duplicates included; map keeps only the last record for each
		/// id.
		/// </summary>
		public static List<Values> list = new List<Values>();
		public static Dictionary<int,Values> map = new Dictionary<int,Values>();
		[global::System.Serializable]
		public class Values:ReaL.Protocol
		{
			public Int32 id;
			/// <summary>
			/// Sized 11. CopyFrom, Compare and ExcelLoad index 0 to 10 directly, and Read fills
			/// this array in place, so a stored count above 11 throws IndexOutOfRangeException.
			/// </summary>
			public Int32[] immune = new Int32[11];
			public class Factory:ReaL.ProtocolFactory
			{
				public Factory()
				{
				}
				public static Factory selfInstance = null;
				public static void Init()
				{
					// Registers only once; later calls return early, and until the first call
					// Instance and factoryObject return null.
					if(selfInstance!=null)
					{
						return;
					}
					selfInstance = (Factory)ReaL.ProtocolBroker.registProtocolFactory("X_EntityType",0,new Factory());
				}
				public static Factory Instance()
				{
					return selfInstance;
				}
				public override string repository_id()
				{
					return "TBL.X_EntityType.Data";
				}
				public override ReaL.Protocol Create(){
					return new TBL.X_EntityType.Data.Values();
				}
			}
			public Values():base(){
			}
			public override ReaL.Protocol Create(){
				return new TBL.X_EntityType.Data.Values();
			}
			public override string repository_id()
			{
				return "TBL.X_EntityType.Data";
			}
			public override void Init()
			{
				Init(this);
			}
			public static void Init(Values self)
			{
				self.id = (Int32)0;
				self.immune = new Int32[11];
			}
			public override ReaL.ProtocolFactory factoryObject(){
				return TBL.X_EntityType.Data.Values.Factory.Instance();
			}
			public void CopyFrom(Values arg)
			{
				this.id = arg.id;
				this.immune[0] = arg.immune[0];
				this.immune[1] = arg.immune[1];
				this.immune[2] = arg.immune[2];
				this.immune[3] = arg.immune[3];
				this.immune[4] = arg.immune[4];
				this.immune[5] = arg.immune[5];
				this.immune[6] = arg.immune[6];
				this.immune[7] = arg.immune[7];
				this.immune[8] = arg.immune[8];
				this.immune[9] = arg.immune[9];
				this.immune[10] = arg.immune[10];
			}
			public bool Compare(Values arg)
			{
				// &= keeps comparing after a mismatch; the result is true only when id and all
				// eleven immune values match.
				bool ret = true;
				ret &= this.id == arg.id;
				ret &= this.immune[0] == arg.immune[0];
				ret &= this.immune[1] == arg.immune[1];
				ret &= this.immune[2] == arg.immune[2];
				ret &= this.immune[3] == arg.immune[3];
				ret &= this.immune[4] == arg.immune[4];
				ret &= this.immune[5] == arg.immune[5];
				ret &= this.immune[6] == arg.immune[6];
				ret &= this.immune[7] == arg.immune[7];
				ret &= this.immune[8] == arg.immune[8];
				ret &= this.immune[9] == arg.immune[9];
				ret &= this.immune[10] == arg.immune[10];
				return ret;
			}
			public override void WritePacket(ReaL.Packet packet)
			{
				ReaL.Protocol.Write(packet, (ReaL.Protocol)this);
				Write(packet, this);
			}
			public override void ReadPacket(ReaL.Packet packet)
			{
				// this cannot be passed by ref, so a local copy of the reference is passed
				// instead; Read never reassigns it, so this record's own fields are filled.
				TBL.X_EntityType.Data.Values arg = this;
				Read(packet, ref arg);
			}
			public static void Write(ReaL.Packet packet, TBL.X_EntityType.Data.Values arg)
			{
				ReaL.Protocol.Write(packet, arg.id);
				// The length goes ahead of the elements so Read knows how many follow: for a
				// default record that is 11, then eleven values.
				ReaL.Protocol.Write(packet, arg.immune.Length);
				for(int i2=0;i2<arg.immune.Length;i2++)
				{
					ReaL.Protocol.Write(packet, arg.immune[i2]);
				}
			}
			public static void Read(ReaL.Packet packet, ref TBL.X_EntityType.Data.Values arg)
			{
				ReaL.Protocol.Read(packet, ref arg.id);
				int cnt_immune = 0;
				ReaL.Protocol.Read(packet, ref cnt_immune);
				for(int i_immune = 0;i_immune<cnt_immune;i_immune++)
				{
					ReaL.Protocol.Read(packet, ref arg.immune[i_immune]);
				}
			}
		}

		public static void Add(Values item)
		{
			list.Add(item);
			map[item.id] = item;
		}
		public static void ExcelLoad(string path)
		{
			int currRow = 0;
			int currCol = 0;
			ExcelImporter ei = new ExcelImporter();
			try
			{
				ei.Open(path);
				string[,] dataSheet = ei.GetSheet("Data");
				list.Clear();
				
				// Zero-based rows 0 to 2 are never read as records. The loop stops at the end of
				// the sheet, at an "EOF" cell in any letter case, or at an empty first cell.
				currRow = 3;
				for(; currRow < (dataSheet.GetLength(0)); currRow++)
				{
					// Column 0 holds id and columns 2 to 12 hold immune[0] to immune[10]; column 1
					// is never read. A cell that Convert.ToInt32 cannot parse aborts the whole
					// load.
					Values row_data = new Values();
				
					if (dataSheet[currRow, 0].ToUpper() == "EOF" || dataSheet[currRow, 0].Length == 0)
					{
						break;
					}
					//id
					row_data.id = Convert.ToInt32(dataSheet[currRow, 0+0]);
					currCol += 1;
				
					//TBL.X_EntityType.Data.imune
					row_data.immune[0] = Convert.ToInt32(dataSheet[currRow, 0+2]);
					currCol += 1;
					row_data.immune[1] = Convert.ToInt32(dataSheet[currRow, 0+3]);
					currCol += 1;
					row_data.immune[2] = Convert.ToInt32(dataSheet[currRow, 0+4]);
					currCol += 1;
					row_data.immune[3] = Convert.ToInt32(dataSheet[currRow, 0+5]);
					currCol += 1;
					row_data.immune[4] = Convert.ToInt32(dataSheet[currRow, 0+6]);
					currCol += 1;
					row_data.immune[5] = Convert.ToInt32(dataSheet[currRow, 0+7]);
					currCol += 1;
					row_data.immune[6] = Convert.ToInt32(dataSheet[currRow, 0+8]);
					currCol += 1;
					row_data.immune[7] = Convert.ToInt32(dataSheet[currRow, 0+9]);
					currCol += 1;
					row_data.immune[8] = Convert.ToInt32(dataSheet[currRow, 0+10]);
					currCol += 1;
					row_data.immune[9] = Convert.ToInt32(dataSheet[currRow, 0+11]);
					currCol += 1;
					row_data.immune[10] = Convert.ToInt32(dataSheet[currRow, 0+12]);
					currCol += 1;
				
					// A repeated id is only reported. With two rows of id 5, both stay in list and
					// map[5] is the later one.
					foreach (Values existing in list)
					{
						if (existing.id == row_data.id) {
							Console.WriteLine("Data.id:" + existing.id + ") Duplicated!!");
						}
					}
				
					Add(row_data);
				}
			}
			catch (Exception e)
			{
				// The row is reported one-based, so index 3 shows as row 4. currCol + 65 gives a
				// letter, 0 as 'A' and 2 as 'C'. The inner exception's text is appended.
				throw new Exception(" convert failure : excel(X_EntityType).sheet(Data) row:" + (currRow + 1) + " col:" + Convert.ToChar(currCol + 65) + "\n" + e);
			}
			finally
			{
				ei.Dispose();
			}
		}
		public static void WriteFile(System.IO.Stream stream)
		{
			// One packet is reused for every record. clear() keeps each record's bytes separate,
			// and only getPacketSize() bytes of its buffer reach the stream.
			ReaL.Packet writePacket = new ReaL.Packet();
			foreach(Values data in list) {
				writePacket.clear();
				data.WritePacket(writePacket);
				writePacket.setValidPacket(false);		// 패킷안에 내용을 쓰고 패킷을 추후에 읽을 수 있도록 설정
				stream.Write(writePacket.getPacketBuffer(),0,writePacket.getPacketSize());
			}
		}


	}
}
