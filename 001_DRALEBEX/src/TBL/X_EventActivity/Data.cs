/*
 * Holds the X_EventActivity table as Values records of three integers, Activity, AwardId and
 * Count, kept in a static list and in a map keyed by Activity rather than by a separate id.
 * ExcelLoad builds records from the "Data" sheet and passes each one to Add. WriteFile serializes
 * the list record by record. Write and Read handle the three fields in one fixed order.
 */
using System;
using System.Collections.Generic;
namespace TBL.X_EventActivity {
	public class Data {
		[global::System.Serializable]
		public class Values:ReaL.Protocol
		{
			public Int32 Activity;
			public Int32 AwardId;
			public Int32 Count;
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
					// Only the first call registers the factory; until then Instance and
					// factoryObject return null.
					selfInstance = (Factory)ReaL.ProtocolBroker.registProtocolFactory("X_EventActivity",0,new Factory());
				}
				public static Factory Instance()
				{
					return selfInstance;
				}
				public override string repository_id()
				{
					return "TBL.X_EventActivity.Data";
				}
				public override ReaL.Protocol Create(){
					return new TBL.X_EventActivity.Data.Values();
				}
			}
			public Values():base(){
			}
			public override ReaL.Protocol Create(){
				return new TBL.X_EventActivity.Data.Values();
			}
			public override string repository_id()
			{
				return "TBL.X_EventActivity.Data";
			}
			public override void Init()
			{
				Init(this);
			}
			public static void Init(Values self)
			{
				self.Activity = (Int32)0;
				self.AwardId = (Int32)0;
				self.Count = (Int32)0;
			}
			public override ReaL.ProtocolFactory factoryObject(){
				return TBL.X_EventActivity.Data.Values.Factory.Instance();
			}
			public void CopyFrom(Values arg)
			{
				this.Activity = arg.Activity;
				this.AwardId = arg.AwardId;
				this.Count = arg.Count;
			}
			public bool Compare(Values arg)
			{
				// &= evaluates all three comparisons; the result is true only when Activity,
				// AwardId and Count all match.
				bool ret = true;
				ret &= this.Activity == arg.Activity;
				ret &= this.AwardId == arg.AwardId;
				ret &= this.Count == arg.Count;
				return ret;
			}
			public override void WritePacket(ReaL.Packet packet)
			{
				ReaL.Protocol.Write(packet, (ReaL.Protocol)this);
				Write(packet, this);
			}
			public override void ReadPacket(ReaL.Packet packet)
			{
				// A local copy of the reference lets this record be passed by ref, and Read fills
				// its fields in place.
				TBL.X_EventActivity.Data.Values arg = this;
				Read(packet, ref arg);
			}
			public static void Write(ReaL.Packet packet, TBL.X_EventActivity.Data.Values arg)
			{
				ReaL.Protocol.Write(packet, arg.Activity);
				ReaL.Protocol.Write(packet, arg.AwardId);
				ReaL.Protocol.Write(packet, arg.Count);
			}
			public static void Read(ReaL.Packet packet, ref TBL.X_EventActivity.Data.Values arg)
			{
				// Must read in the order Write writes: Activity, AwardId, Count.
				ReaL.Protocol.Read(packet, ref arg.Activity);
				ReaL.Protocol.Read(packet, ref arg.AwardId);
				ReaL.Protocol.Read(packet, ref arg.Count);
			}
		}

		public static List<Values> list = new List<Values>();
		public static Dictionary<int,Values> map = new Dictionary<int,Values>();
		public static void Add(Values item)
		{
			list.Add(item);
			// Keyed by Activity. A later record with the same Activity replaces the earlier one in
			// map, but both remain in list.
			map[item.Activity] = item;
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
				
				// Records start at zero-based row 3. An "EOF" first cell in any letter case, or an
				// empty first cell, ends the sheet early.
				currRow = 3;
				for(; currRow < (dataSheet.GetLength(0)); currRow++)
				{
					// Columns 0, 1 and 2 map to Activity, AwardId and Count, with no gap.
					Values row_data = new Values();
				
					if (dataSheet[currRow, 0].ToUpper() == "EOF" || dataSheet[currRow, 0].Length == 0)
					{
						break;
					}
					//Activity
					row_data.Activity = Convert.ToInt32(dataSheet[currRow, 0+0]);
					currCol += 1;
				
					//AwardId
					row_data.AwardId = Convert.ToInt32(dataSheet[currRow, 0+1]);
					currCol += 1;
				
					//Count
					row_data.Count = Convert.ToInt32(dataSheet[currRow, 0+2]);
					currCol += 1;
				
					// A duplicate Activity is printed, not rejected, so the row is still added.
					foreach (Values existing in list)
					{
						if (existing.Activity == row_data.Activity) {
							Console.WriteLine("Data.Activity:" + existing.Activity + ") Duplicated!!");
						}
					}
				
					Add(row_data);
				}
			}
			catch (Exception e)
			{
				// The row is shown one-based, so index 5 appears as row 6. currCol appears as a
				// letter counted from 'A'. The inner exception is appended.
				throw new Exception(" convert failure : excel(X_EventActivity).sheet(Data) row:" + (currRow + 1) + " col:" + Convert.ToChar(currCol + 65) + "\n" + e);
			}
			finally
			{
				ei.Dispose();
			}
		}
		public static void WriteFile(System.IO.Stream stream)
		{
			// Each record becomes its own packet, and the packets are written back to back. The
			// loader's ReadFile takes them apart again through a PacketBuffer.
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
