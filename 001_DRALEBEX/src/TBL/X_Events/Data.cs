/*
 * Holds the X_Events table as Values records of an integer id and two strings, desciption and
 * icon, kept in a static list and in a map keyed by id. ExcelLoad fills them from the "Data" sheet
 * through Add. WriteFile writes each listed record as a separate packet. Read takes id, desciption
 * and icon in the same order Write emits them.
 */
using System;
using System.Collections.Generic;
namespace TBL.X_Events {
	public class Data {
		[global::System.Serializable]
		public class Values:ReaL.Protocol
		{
			public Int32 id;
			public String desciption=String.Empty;
			public String icon=String.Empty;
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
					// Registers at most once; Instance returns null until this runs.
					selfInstance = (Factory)ReaL.ProtocolBroker.registProtocolFactory("X_Events",0,new Factory());
				}
				public static Factory Instance()
				{
					return selfInstance;
				}
				public override string repository_id()
				{
					return "TBL.X_Events.Data";
				}
				public override ReaL.Protocol Create(){
					return new TBL.X_Events.Data.Values();
				}
			}
			public Values():base(){
			}
			public override ReaL.Protocol Create(){
				return new TBL.X_Events.Data.Values();
			}
			public override string repository_id()
			{
				return "TBL.X_Events.Data";
			}
			public override void Init()
			{
				Init(this);
			}
			public static void Init(Values self)
			{
				self.id = (Int32)0;
				self.desciption = String.Empty;
				self.icon = String.Empty;
			}
			public override ReaL.ProtocolFactory factoryObject(){
				return TBL.X_Events.Data.Values.Factory.Instance();
			}
			public void CopyFrom(Values arg)
			{
				this.id = arg.id;
				// Strings are immutable, so sharing the references has the same effect as copying
				// them.
				this.desciption = arg.desciption;
				this.icon = arg.icon;
			}
			public bool Compare(Values arg)
			{
				bool ret = true;
				ret &= this.id == arg.id;
				// String == compares contents, so two records with equal text match even when the
				// string objects differ.
				ret &= this.desciption == arg.desciption;
				ret &= this.icon == arg.icon;
				return ret;
			}
			public override void WritePacket(ReaL.Packet packet)
			{
				ReaL.Protocol.Write(packet, (ReaL.Protocol)this);
				Write(packet, this);
			}
			public override void ReadPacket(ReaL.Packet packet)
			{
				// A local copy of the reference lets this record go to Read by ref, and its fields
				// are filled in place.
				TBL.X_Events.Data.Values arg = this;
				Read(packet, ref arg);
			}
			public static void Write(ReaL.Packet packet, TBL.X_Events.Data.Values arg)
			{
				ReaL.Protocol.Write(packet, arg.id);
				ReaL.Protocol.Write(packet, arg.desciption);
				ReaL.Protocol.Write(packet, arg.icon);
			}
			public static void Read(ReaL.Packet packet, ref TBL.X_Events.Data.Values arg)
			{
				ReaL.Protocol.Read(packet, ref arg.id);
				ReaL.Protocol.Read(packet, ref arg.desciption);
				ReaL.Protocol.Read(packet, ref arg.icon);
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
				
				// Records begin at zero-based row 3. The loop ends at the end of the sheet, at an
				// "EOF" first cell in any letter case, or at an empty first cell.
				currRow = 3;
				for(; currRow < (dataSheet.GetLength(0)); currRow++)
				{
					// Columns 0, 1 and 2 map to id, desciption and icon. Convert.ToString keeps
					// the cell text as it is.
					Values row_data = new Values();
				
					if (dataSheet[currRow, 0].ToUpper() == "EOF" || dataSheet[currRow, 0].Length == 0)
					{
						break;
					}
					//id
					row_data.id = Convert.ToInt32(dataSheet[currRow, 0+0]);
					currCol += 1;
				
					//TBL.X_Events.Data.desciption
					row_data.desciption = Convert.ToString(dataSheet[currRow, 0+1]);
					currCol += 1;
				
					//TBL.X_Events.Data.icon
					row_data.icon = Convert.ToString(dataSheet[currRow, 0+2]);
					currCol += 1;
				
					// A repeated id is printed but kept: list holds both rows and map[id] holds
					// the later one.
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
				// Reports currRow + 1 as a one-based row and currCol + 65 as a letter, with 0
				// shown as 'A'.
				throw new Exception(" convert failure : excel(X_Events).sheet(Data) row:" + (currRow + 1) + " col:" + Convert.ToChar(currCol + 65) + "\n" + e);
			}
			finally
			{
				ei.Dispose();
			}
		}
		public static void WriteFile(System.IO.Stream stream)
		{
			// The packet is cleared before each record, so each write holds exactly one record.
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
