/*
 * Holds the weekly sign-in table: id, item_id and item_cnt per row, read from the "Data" sheet,
 * kept in a static list and id-keyed map, and serialized one packet per record. The protocol
 * plumbing matches the other TBL tables. The nested Factory is registered once under
 * "X_SignInWeekly", and factoryObject hands it out.
 */
using System;
using System.Collections.Generic;

namespace TBL.X_SignInWeekly
{
	//-----------------------
	// Read Protocol
	// excel : X_SignInWeekly.xls
	// sheet : Data
	//-----------------------
	public class Data
	{
		[Serializable]
		public class Values : ReaL.Protocol
		{
			public class Factory : ReaL.ProtocolFactory
			{
				public static Factory selfInstance = null;
				public static void Init()
				{
					if ( selfInstance != null ) return;
					// A second Init call returns early, so the broker sees this factory once while
					// selfInstance is set.
					selfInstance = (Factory)ReaL.ProtocolBroker.registProtocolFactory("X_SignInWeekly", 0, new Factory());
				}
				public static Factory Instance()
				{
					return selfInstance;
				}
				public override string repository_id()
				{
					return "TBL.X_SignInWeekly.Data";
				}
				public override ReaL.Protocol Create()
				{
					return new Values();
				}
			}
		    public int id;
			public int item_id;
			public int item_cnt;
			/// <summary> 초기자
			/// </summary>
			public Values()
			{
		    }
			/// <summary> 인스턴스 생성.
			/// </summary>
			public override ReaL.Protocol Create()
			{
			    return new Values();
		    }
			/// <summary> 레포지컬 아이디를 반환한다.
			/// </summary>
			public override string repository_id()
			{
				return "TBL.X_SignInWeekly.Data";
			}
			/// <summary> 데이터 초기화.
			/// </summary>
			public override void Init()
			{
				Init(this);
		    }
			/// <summary> 데이터 초기화.
			/// </summary>
			public static void Init(Values self)
			{
				self.id = 0;
				self.item_id = 0;
				self.item_cnt = 0;
			}
			/// <summary> 팩토리 오브젝트.
			/// </summary>
			public override ReaL.ProtocolFactory factoryObject()
			{
				// This is null unless Factory.Init was called, which Loader.Init does.
				return Factory.Instance();
		    }
		    /// <summary> 데이터 복사.
		    /// </summary>
		    public void CopyFrom(Values arg)
			{
				id = arg.id;
				item_id = arg.item_id;
				item_cnt = arg.item_cnt;
			}
			public bool Compare(Values arg)
			{
				// Equality means all three fields match; &= evaluates every comparison.
				bool isEqual = true;
				isEqual &= (id == arg.id);
				isEqual &= (item_id == arg.item_id);
				isEqual &= (item_cnt == arg.item_cnt);

				return isEqual;
			}
			/// <summary> 내부 쓰기.
			/// </summary>
			public override void WritePacket(ReaL.Packet packet)
			{
				ReaL.Protocol.Write(packet, this);
				Write(packet, this);
			}
			/// <summary> 내부 읽기.
			/// </summary>
			public override void ReadPacket(ReaL.Packet packet)
			{
				// Passing a local copy of the reference lets Read fill this instance, since this
				// itself cannot be passed by ref.
				Values arg = this;
				Read(packet, ref arg);
			}
			/// <summary> 내부 쓰기.
			/// </summary>
			public static void Write(ReaL.Packet packet, Values arg)
			{
				// Read must consume these three fields in this same order.
				ReaL.Protocol.Write(packet, arg.id);
				ReaL.Protocol.Write(packet, arg.item_id);
				ReaL.Protocol.Write(packet, arg.item_cnt);
			}
			/// <summary> 내부 읽기.
			/// </summary>
			public static void Read(ReaL.Packet packet, ref Values arg)
			{
				ReaL.Protocol.Read(packet, ref arg.id);
				ReaL.Protocol.Read(packet, ref arg.item_id);
				ReaL.Protocol.Read(packet, ref arg.item_cnt);
			}
		}
		public static List<Values> list = new List<Values>();
		public static Dictionary<int, Values> map = new Dictionary<int, Values>();
		public static void Add(Values item)
		{
			list.Add(item);
			// A repeated id replaces the map entry but adds a second list entry.
			map[item.id] = item;
		}
		public static void ExcelLoad(string path)
		{
			int row = 0;
			int col = 0;
			ExcelImporter excel = new ExcelImporter();
			try
			{
				excel.Open(path);
				string[,] sheet = excel.GetSheet("Data");
				// Clears the list but not the map.
				list.Clear();
				// Data begins at row index 3, after three header rows.
				row = 3;
				for ( ; row < sheet.GetLength(0); ++row)
				{
					Values item = new Values();
					// An empty id cell or "EOF" ends the table even if more sheet rows follow.
					if ( sheet[row, 0].ToUpper() == "EOF" || sheet[row, 0].Length == 0 ) break;
					col = 0;
					item.id = Convert.ToInt32(sheet[row, 0]);
					++col;
					item.item_id = Convert.ToInt32(sheet[row, 1]);
					++col;
					item.item_cnt = Convert.ToInt32(sheet[row, 2]);
					++col;
					// Duplicates are reported on the console but not rejected.
					foreach (Values arg in list)
					{
						if ( arg.id == item.id )
							Console.WriteLine("Data.id:" + arg.id + ") Duplicated!!");
					}
					Add(item);
				}
			}
			catch (Exception e)
			{
				// A failing column index 1 shows as 'B', and row index 5 shows as row 6.
				throw new Exception(" convert failure : excel(X_SignInWeekly).sheet(Data) row:" + (row + 1) + " col:" + Convert.ToChar(col+65) + "\n" + e);
			}
			finally
			{
				excel.Dispose();
			}
		}
		public static void WriteFile(System.IO.Stream stream)
		{
			ReaL.Packet packet = new ReaL.Packet();
			foreach (Values val in list)
			{
				// The shared packet is cleared before each record is written into it.
				packet.clear();
				val.WritePacket(packet);
				packet.setValidPacket(false);
				stream.Write(packet.getPacketBuffer(), 0, packet.getPacketSize());
			}
		}
	}
}
