/*
 * Loads sign-in reward records from the "Data" sheet of a spreadsheet, keeps them in a static list
 * and an id-keyed map, and writes them out as a stream of packets. ExcelLoad converts five integer
 * columns per row, starting at the fourth row, and adds each row through Add. WriteFile then emits
 * one packet per list entry, in list order. Values joins the ReaL protocol layer through its
 * nested Factory, which must be registered with Factory.Init before factoryObject returns anything
 * but null.
 */
using System;
using System.Collections.Generic;

namespace TBL.X_SignIn
{
	//-----------------------
	// Read Protocol
	// excel : X_SignIn.xls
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
					// Keeps whatever the broker returns, cast to Factory; because of the early
					// return above, repeat Init calls register nothing more.
					selfInstance = (Factory)ReaL.ProtocolBroker.registProtocolFactory("X_SignIn", 0, new Factory());
				}
				public static Factory Instance()
				{
					return selfInstance;
				}
				public override string repository_id()
				{
					return "TBL.X_SignIn.Data";
				}
				public override ReaL.Protocol Create()
				{
					return new Values();
				}
			}
		    public int id;
			public int item_id;
			public int item_cnt;
			/// <summary><code>TBL.X_SignIn.Data.type</code>
			/// / 시그인 종류 0 일반 1 누적
			/// </summary>
			public int type;
			/// <summary><code>TBL.X_SignIn.Data.effect_id</code>
			/// / 이펙트
			/// </summary>
			public int effect_id;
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
				return "TBL.X_SignIn.Data";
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
				self.type = 0;
				self.effect_id = 0;
			}
			/// <summary> 팩토리 오브젝트.
			/// </summary>
			public override ReaL.ProtocolFactory factoryObject()
			{
				// Returns null until Factory.Init has run.
				return Factory.Instance();
		    }
		    /// <summary> 데이터 복사.
		    /// </summary>
		    public void CopyFrom(Values arg)
			{
				id = arg.id;
				item_id = arg.item_id;
				item_cnt = arg.item_cnt;
				type = arg.type;
				effect_id = arg.effect_id;
			}
			public bool Compare(Values arg)
			{
				// Uses the non-short-circuit &=, so every field is checked and the result is true
				// only when all five match.
				bool isEqual = true;
				isEqual &= (id == arg.id);
				isEqual &= (item_id == arg.item_id);
				isEqual &= (item_cnt == arg.item_cnt);
				isEqual &= (type == arg.type);
				isEqual &= (effect_id == arg.effect_id);

				return isEqual;
			}
			/// <summary> 내부 쓰기.
			/// </summary>
			public override void WritePacket(ReaL.Packet packet)
			{
				// The base protocol data goes first, then the five fields through the static
				// Write.
				ReaL.Protocol.Write(packet, this);
				Write(packet, this);
			}
			/// <summary> 내부 읽기.
			/// </summary>
			public override void ReadPacket(ReaL.Packet packet)
			{
				// A class cannot pass this by ref, so a local alias is used; Read fills this same
				// object's fields.
				Values arg = this;
				Read(packet, ref arg);
			}
			/// <summary> 내부 쓰기.
			/// </summary>
			public static void Write(ReaL.Packet packet, Values arg)
			{
				// The field order here must match Read exactly, because the fields are read back
				// by position.
				ReaL.Protocol.Write(packet, arg.id);
				ReaL.Protocol.Write(packet, arg.item_id);
				ReaL.Protocol.Write(packet, arg.item_cnt);
				ReaL.Protocol.Write(packet, arg.type);
				ReaL.Protocol.Write(packet, arg.effect_id);
			}
			/// <summary> 내부 읽기.
			/// </summary>
			public static void Read(ReaL.Packet packet, ref Values arg)
			{
				ReaL.Protocol.Read(packet, ref arg.id);
				ReaL.Protocol.Read(packet, ref arg.item_id);
				ReaL.Protocol.Read(packet, ref arg.item_cnt);
				ReaL.Protocol.Read(packet, ref arg.type);
				ReaL.Protocol.Read(packet, ref arg.effect_id);
			}
		}
		public static List<Values> list = new List<Values>();
		public static Dictionary<int, Values> map = new Dictionary<int, Values>();
		public static void Add(Values item)
		{
			list.Add(item);
			// The indexer overwrites, so for a duplicate id the list keeps both records and the
			// map keeps only the last one added.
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
				// Only list is emptied here; map entries from earlier loads stay until the same id
				// replaces them or Loader.Init clears them.
				list.Clear();
				// The first three sheet rows (indices 0 to 2) are skipped, and records start at
				// index 3.
				row = 3;
				for ( ; row < sheet.GetLength(0); ++row)
				{
					Values item = new Values();
					// Reading stops at the first row whose id cell is empty or reads EOF in any
					// letter case.
					if ( sheet[row, 0].ToUpper() == "EOF" || sheet[row, 0].Length == 0 ) break;
					// col tracks the column being converted for the error message, for example
					// index 2 prints as 'C' (2+65).
					col = 0;
					item.id = Convert.ToInt32(sheet[row, 0]);
					++col;
					item.item_id = Convert.ToInt32(sheet[row, 1]);
					++col;
					item.item_cnt = Convert.ToInt32(sheet[row, 2]);
					++col;
					item.type = Convert.ToInt32(sheet[row, 3]);
					++col;
					item.effect_id = Convert.ToInt32(sheet[row, 4]);
					++col;
					// A duplicate id is only logged; the row is still added below.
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
				// row+1 turns the zero-based index into a sheet row number, so index 3 is reported
				// as row 4.
				throw new Exception(" convert failure : excel(X_SignIn).sheet(Data) row:" + (row + 1) + " col:" + Convert.ToChar(col+65) + "\n" + e);
			}
			finally
			{
				// The importer is disposed whether loading succeeded or threw.
				excel.Dispose();
			}
		}
		public static void WriteFile(System.IO.Stream stream)
		{
			ReaL.Packet packet = new ReaL.Packet();
			foreach (Values val in list)
			{
				// One Packet is reused, so it must be cleared before each record is serialized.
				packet.clear();
				val.WritePacket(packet);
				packet.setValidPacket(false);
				// Records are written back to back, each as getPacketSize bytes taken from the
				// start of the buffer.
				stream.Write(packet.getPacketBuffer(), 0, packet.getPacketSize());
			}
		}
	}
}
