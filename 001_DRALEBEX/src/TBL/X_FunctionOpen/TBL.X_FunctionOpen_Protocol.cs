/*
 * Holds a table of records keyed by mode_id, each with a level and a two-slot condition array, and
 * moves them between a spreadsheet, two static collections and a packet stream. ExcelLoad parses
 * the "Data" sheet into Values objects and passes each one to Add, which fills list and map.
 * WriteFile serializes list into a stream as one packet per record. Values implements the
 * ReaL.Protocol contract, and its nested Factory, once Factory.Init has registered it with
 * ProtocolBroker, can create empty records.
 */
using System;
using System.Collections.Generic;
using ReaL;
using System.IO;

namespace TBL.X_FunctionOpen
{
	public class Data
	{
		[System.Serializable]
		public class Values : ReaL.Protocol
		{
			public int mode_id;
			public int level;
			/// <summary>
			/// Fixed at two slots: CopyFrom, Compare and ExcelLoad use only indexes 0 and 1, and
			/// Read stores into this array, so the count stored in a packet must not exceed its
			/// length.
			/// </summary>
			public int[] condition = new int[2];
			public Values()
			{
			}
      public override ReaL.Protocol Create()
			{
          return new TBL.X_FunctionOpen.Data.Values();
			}
			public override string repository_id()
			{		
          return "TBL.X_FunctionOpen.Data";
			}
			public override void Init()
			{
				Init(this);
			}
			public static void Init(Values self)
			{
				self.mode_id = 0;
				self.level = 0;
				self.condition = new int[2];
			}					
			public override ReaL.ProtocolFactory factoryObject()
			{
        return TBL.X_FunctionOpen.Data.Values.Factory.Instance();
			}
			public void CopyFrom(Values arg)
			{
				mode_id = arg.mode_id;
				level = arg.level;
				condition[0] = arg.condition[0];
				condition[1] = arg.condition[1];
			}
			public bool Compare(Values arg)
			{
				bool isSame = true;
				isSame &= this.mode_id == arg.mode_id;
				isSame &= this.level == arg.level;
				isSame &= this.condition[0] == arg.condition[0];
				isSame &= this.condition[1] == arg.condition[1];
				return isSame;
			}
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
			public static void Write(Packet packet, Values arg)
			{
				Write(packet, arg.mode_id);
				Write(packet, arg.level);
				// The array is written as its length followed by its items, e.g. condition {3, 8}
				// writes 2, 3, 8; Read uses that length to know how many items follow.
				Write(packet, arg.condition.Length);
				foreach(int item in arg.condition)
				{
					Write(packet, item);
				}
			}
			public static void Read(Packet packet, ref Values arg)
			{
				Read(packet, ref arg.mode_id);
				Read(packet, ref arg.level);
				int numcondition = 0;
				Read(packet, ref numcondition);
				for (int i = 0; i < numcondition; i++)
				{
					Read(packet, ref arg.condition[i]);
				}
			}
			public class Factory : ReaL.ProtocolFactory
			{
				public static Factory selfInstance = null;
        public Factory()
				{
				}

				public static void Init()
				{
					if (selfInstance != null)
						return;
					// The first call registers a new Factory under "X_FunctionOpen" and keeps the
					// returned object; later calls return at once, and Instance returns null until
					// then.
					selfInstance = (Factory)ReaL.ProtocolBroker.registProtocolFactory("X_FunctionOpen", 0, new Factory());
				}

				public static Factory Instance()
				{
					return selfInstance;
				}
				public override string repository_id()
				{
            return "TBL.X_FunctionOpen.Data";
				}
				public override ReaL.Protocol Create()
				{
					return new TBL.X_FunctionOpen.Data.Values();
				}
			}
		};
		public static List<Values> list = new List<Values>();
		public static Dictionary<int, Values> map = new Dictionary<int, Values>();

		public static void Add(Values item) 
		{
			list.Add(item);
			map[item.mode_id] = item;
		}

		public static void ExcelLoad(string path)
		{
			int row = 0, col = 0;
			ExcelImporter excel = new ExcelImporter();
			try
			{
				excel.Open(path);
				string[,] sh = excel.GetSheet("Data");
                list.Clear();
				// Row indexes 0 to 2 are skipped, and a first cell that is empty or reads EOF in
				// any letter case ends the load.
				for (row = 3; row < sh.GetLength(0); row++)
				{
					Values item = new Values();
					if(sh[row,0].ToUpper() == "EOF" || (sh[row,0].Length == 0))
						break;
					// Sheet column 1 is not read: level comes from column 2 and the two conditions
					// from columns 3 and 4.
					item.mode_id = Convert.ToInt32(sh[row,0]);col++;
					item.level = Convert.ToInt32(sh[row,2]);col++;
					item.condition[0] = Convert.ToInt32(sh[row,3]);col++;
					item.condition[1] = Convert.ToInt32(sh[row,4]);col++;
					// A repeated mode_id only prints a warning; the row is still added, so list
					// keeps both and map keeps the later one.
					foreach(Values data in list)
					{
						if(data.mode_id == item.mode_id)
							Console.WriteLine("Data.mode_id:" + data.mode_id + ") Duplicated!!");
					}
					Add(item);
				}
			}
			catch(Exception ex)
			{
				// The reported row is 1-based, so row index 3 shows as row 4, and col 0 maps to
				// letter A.
				throw new Exception(" convert failure : excel(" + "X_FunctionOpen" + ").sheet(Data) row:" + (row+1) + " col:" + Convert.ToChar(col + 'A') + "\n" + ex); 
			}
			finally
			{
				excel.Dispose();
			}
		}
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
