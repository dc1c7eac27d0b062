/*
 * Holds the X_Exp table as Values records of nine integers: an id plus game_mode, exp_typ, two
 * coefficients, interval_time, occupy_point_ratio, escort_car_distance and exp. The records are
 * kept in a static list and in a map keyed by id. ExcelLoad turns rows of the "Data" sheet into
 * records via Add, and WriteFile writes each listed record as one packet. Read consumes the fields
 * in the exact order Write produces them, so adding a field means changing Write, Read, Init,
 * CopyFrom, Compare and ExcelLoad together.
 */
using System;
using System.Collections.Generic;
namespace TBL.X_Exp {
	public class Data {
		[global::System.Serializable]
		public class Values:ReaL.Protocol
		{
			public Int32 id;
			public Int32 game_mode;
			public Int32 exp_typ;
			public Int32 continuous_struck_down_coefficient;
			public Int32 continuous_kill_coefficient;
			public Int32 interval_time;
			public Int32 occupy_point_ratio;
			public Int32 escort_car_distance;
			public Int32 exp;
			public class Factory:ReaL.ProtocolFactory
			{
				public Factory()
				{
				}
				public static Factory selfInstance = null;
				public static void Init()
				{
					if(selfInstance!=null)
					{
						return;
					}
					// Only the first call registers; Instance and factoryObject return null before
					// it.
					selfInstance = (Factory)ReaL.ProtocolBroker.registProtocolFactory("X_Exp",0,new Factory());
				}
				public static Factory Instance()
				{
					return selfInstance;
				}
				public override string repository_id()
				{
					return "TBL.X_Exp.Data";
				}
				public override ReaL.Protocol Create(){
					return new TBL.X_Exp.Data.Values();
				}
			}
			public Values():base(){
			}
			public override ReaL.Protocol Create(){
				return new TBL.X_Exp.Data.Values();
			}
			public override string repository_id()
			{
				return "TBL.X_Exp.Data";
			}
			public override void Init()
			{
				Init(this);
			}
			public static void Init(Values self)
			{
				self.id = (Int32)0;
				self.game_mode = (Int32)0;
				self.exp_typ = (Int32)0;
				self.continuous_struck_down_coefficient = (Int32)0;
				self.continuous_kill_coefficient = (Int32)0;
				self.interval_time = (Int32)0;
				self.occupy_point_ratio = (Int32)0;
				self.escort_car_distance = (Int32)0;
				self.exp = (Int32)0;
			}
			public override ReaL.ProtocolFactory factoryObject(){
				return TBL.X_Exp.Data.Values.Factory.Instance();
			}
			public void CopyFrom(Values arg)
			{
				this.id = arg.id;
				this.game_mode = arg.game_mode;
				this.exp_typ = arg.exp_typ;
				this.continuous_struck_down_coefficient = arg.continuous_struck_down_coefficient;
				this.continuous_kill_coefficient = arg.continuous_kill_coefficient;
				this.interval_time = arg.interval_time;
				this.occupy_point_ratio = arg.occupy_point_ratio;
				this.escort_car_distance = arg.escort_car_distance;
				this.exp = arg.exp;
			}
			public bool Compare(Values arg)
			{
				// &= evaluates all nine comparisons, and the result is true only when every field
				// matches. For example, two records that differ only in exp compare false.
				bool ret = true;
				ret &= this.id == arg.id;
				ret &= this.game_mode == arg.game_mode;
				ret &= this.exp_typ == arg.exp_typ;
				ret &= this.continuous_struck_down_coefficient == arg.continuous_struck_down_coefficient;
				ret &= this.continuous_kill_coefficient == arg.continuous_kill_coefficient;
				ret &= this.interval_time == arg.interval_time;
				ret &= this.occupy_point_ratio == arg.occupy_point_ratio;
				ret &= this.escort_car_distance == arg.escort_car_distance;
				ret &= this.exp == arg.exp;
				return ret;
			}
			public override void WritePacket(ReaL.Packet packet)
			{
				ReaL.Protocol.Write(packet, (ReaL.Protocol)this);
				Write(packet, this);
			}
			public override void ReadPacket(ReaL.Packet packet)
			{
				// this cannot be passed by ref, so a local reference is passed instead, and Read
				// fills this record's fields through it.
				TBL.X_Exp.Data.Values arg = this;
				Read(packet, ref arg);
			}
			public static void Write(ReaL.Packet packet, TBL.X_Exp.Data.Values arg)
			{
				// Nine integers in a fixed order, id first and exp last. Read must keep this order
				// or values land in the wrong fields.
				ReaL.Protocol.Write(packet, arg.id);
				ReaL.Protocol.Write(packet, arg.game_mode);
				ReaL.Protocol.Write(packet, arg.exp_typ);
				ReaL.Protocol.Write(packet, arg.continuous_struck_down_coefficient);
				ReaL.Protocol.Write(packet, arg.continuous_kill_coefficient);
				ReaL.Protocol.Write(packet, arg.interval_time);
				ReaL.Protocol.Write(packet, arg.occupy_point_ratio);
				ReaL.Protocol.Write(packet, arg.escort_car_distance);
				ReaL.Protocol.Write(packet, arg.exp);
			}
			public static void Read(ReaL.Packet packet, ref TBL.X_Exp.Data.Values arg)
			{
				ReaL.Protocol.Read(packet, ref arg.id);
				ReaL.Protocol.Read(packet, ref arg.game_mode);
				ReaL.Protocol.Read(packet, ref arg.exp_typ);
				ReaL.Protocol.Read(packet, ref arg.continuous_struck_down_coefficient);
				ReaL.Protocol.Read(packet, ref arg.continuous_kill_coefficient);
				ReaL.Protocol.Read(packet, ref arg.interval_time);
				ReaL.Protocol.Read(packet, ref arg.occupy_point_ratio);
				ReaL.Protocol.Read(packet, ref arg.escort_car_distance);
				ReaL.Protocol.Read(packet, ref arg.exp);
			}
		}

		public static List<Values> list = new List<Values>();
		public static Dictionary<int,Values> map = new Dictionary<int,Values>();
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
				
				// Records start at zero-based row 3. The end of the sheet, an "EOF" first cell in
				// any letter case, or an empty first cell ends the loop.
				currRow = 3;
				for(; currRow < (dataSheet.GetLength(0)); currRow++)
				{
					// Column 0 holds id and column 1 is never read. Columns 2 to 9 hold game_mode
					// through exp, in field order.
					Values row_data = new Values();
				
					if (dataSheet[currRow, 0].ToUpper() == "EOF" || dataSheet[currRow, 0].Length == 0)
					{
						break;
					}
					//id
					row_data.id = Convert.ToInt32(dataSheet[currRow, 0+0]);
					currCol += 1;
				
					//game_mode
					row_data.game_mode = Convert.ToInt32(dataSheet[currRow, 0+2]);
					currCol += 1;
				
					//exp_typ
					row_data.exp_typ = Convert.ToInt32(dataSheet[currRow, 0+3]);
					currCol += 1;
				
					//continuous_struck_down_coefficient
					row_data.continuous_struck_down_coefficient = Convert.ToInt32(dataSheet[currRow, 0+4]);
					currCol += 1;
				
					//continuous_kill_coefficient
					row_data.continuous_kill_coefficient = Convert.ToInt32(dataSheet[currRow, 0+5]);
					currCol += 1;
				
					//interval_time
					row_data.interval_time = Convert.ToInt32(dataSheet[currRow, 0+6]);
					currCol += 1;
				
					//occupy_point_ratio
					row_data.occupy_point_ratio = Convert.ToInt32(dataSheet[currRow, 0+7]);
					currCol += 1;
				
					//escort_car_distance
					row_data.escort_car_distance = Convert.ToInt32(dataSheet[currRow, 0+8]);
					currCol += 1;
				
					//exp
					row_data.exp = Convert.ToInt32(dataSheet[currRow, 0+9]);
					currCol += 1;
				
					// Each row is checked with one pass over all earlier rows. A repeated id is
					// printed and the row is still added, so map keeps the later one.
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
				// Rows are reported one-based, so index 3 shows as row 4. currCol + 65 turns 0
				// into 'A' and 9 into 'J'. The inner exception's text follows.
				throw new Exception(" convert failure : excel(X_Exp).sheet(Data) row:" + (currRow + 1) + " col:" + Convert.ToChar(currCol + 65) + "\n" + e);
			}
			finally
			{
				// Disposes the importer on both paths: after a finished load and after a rethrown
				// failure.
				ei.Dispose();
			}
		}
		public static void WriteFile(System.IO.Stream stream)
		{
			// One packet is reused for all records. clear() before each WritePacket keeps records
			// apart, and only getPacketSize() bytes are written.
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
