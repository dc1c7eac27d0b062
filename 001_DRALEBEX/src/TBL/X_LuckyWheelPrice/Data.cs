/*
 * Holds the lucky wheel price table, a list of id, consumed item id and count rows, in memory.
 * ExcelLoad reads the "Data" sheet into Values and registers each through Add into both the
 * ordered list and the id map. WriteFile emits the list as packets back to back. Values defines
 * the field order shared by Write and Read, and its nested Factory is registered once with
 * ProtocolBroker.
 */
using System;
using System.Collections.Generic;
using System.IO;

using ReaL;

namespace TBL.X_LuckyWheelPrice
{
	public class Data
	{
		public static List<Values> list	= new List<Values>();
		/// <summary>
		/// Keyed by id; Add overwrites on a repeated id, so the map keeps the later row while the
		/// list keeps both.
		/// </summary>
		public static Dictionary<int, Values> map	= new Dictionary<int, Values>();

		public static void Add(Values item)
		{
			list.Add(item);
			map[item.id] = item;
		}

		public static void ExcelLoad(string path)
		{
			// Declared outside the try for the error message: row i+1 and column 'A'+j, so a bad
			// count at i=4, j=2 reads row 5, col C.
			int i = 0;
			int j = 0;
			ExcelImporter ei = new ExcelImporter();
			try
			{
				ei.Open(path);
				string[,] data = ei.GetSheet("Data");

				list.Clear();

				// Starts at index 3; the first three rows are headers.
				for (i=3; i<data.GetLength(0); i++)
				{
					j = 0;
					Values protocol = new Values();

					// An empty id cell or EOF in any case ends the load, and later rows are not
					// read.
					if (data[i, 0].ToUpper() == "EOF" || data[i, 0].Length == 0)
					{
						break;
					}


					// Each Convert.ToInt32 throws on an empty or non-numeric cell; j is
					// incremented after each field so the catch names the failing column.
					protocol.id = Convert.ToInt32(data[i, 0]);
					j++;
					protocol.consume_item_id = Convert.ToInt32(data[i, 1]);
					j++;
					protocol.consume_item_count = Convert.ToInt32(data[i, 2]);
					j++;



					// 로드시 Validator
					foreach (Values item in list)
					{
						// Duplicate ids are printed but not rejected; Add still runs.
						if (item.id ==  protocol.id )
						{
							Console.WriteLine("Data.id:"+item.id.ToString()+") Duplicated!!");
						}
					}

					// 데이터 등록
					Add(protocol);

				} //for

			}
			catch(System.Exception e)
			{
				throw new System.Exception(" convert failure : excel(X_LuckyWheelPrice).sheet(Data)"+" row:"+(i+1).ToString()+" col:"+Convert.ToChar(j+65)+"\n"+e.ToString());
			}
			finally
			{
				// The importer is disposed on success and on failure.
				ei.Dispose();
			}
		}


		public static void WriteFile(Stream stream)
		{
			// A single Packet is cleared and refilled for each row, and its valid bytes are
			// appended, so rows land in the stream in list order.
			Packet packet = new Packet();

			foreach (Values item in list) 
			{
				packet.clear();
				item.WritePacket(packet);
				packet.setValidPacket(false);
				stream.Write(packet.getPacketBuffer(), 0, packet.getPacketSize());
			}
		}
		
		
#region Protocol
		[Serializable]
		public class Values : Protocol
		{
		
			/// <summary>
			/// ==회차==
			/// </summary>
			public Int32 id;
			/// <summary>
			/// ==아이템==
			/// </summary>
			public Int32 consume_item_id;
			/// <summary>
			/// ==갯수==
			/// </summary>
			public Int32 consume_item_count;
		
			public Values()
			{
			}



			public override Protocol Create()
			{
				return new Values();
			}

			/// <summary>
			/// ==Protocol 식별번호==
			/// </summary>
			public override String repository_id() 
			{
				// ReadFile in the Loader matches this string to send decoded rows here;
				// Factory.repository_id returns the same text.
				return "TBL.X_LuckyWheelPrice.Data";
			}
		
			public override void Init()
			{
				Init(this);
			}

			public static void Init(Values self)
			{
				
				self.id = 0;
				self.consume_item_id = 0;
				self.consume_item_count = 0;
			}

			// factoryObject
			public override ProtocolFactory factoryObject()
			{
				// Null until Factory.Init has registered the factory.
				return Factory.Instance();
			}

			/// <summary>
			/// 데이터 복사
			/// </summary>
			public void CopyFrom(Values arg)
			{
				
				
				this.id = arg.id;
			
				
				
				
				this.consume_item_id = arg.consume_item_id;
			
				
				
				
				this.consume_item_count = arg.consume_item_count;
			
				
				
				
				

			}
			/// <summary>
			/// 데이터 비교
			/// </summary>
			public bool Compare(Values arg)
			{
				bool result = true;

				
				// Every field is tested and ANDed in, so the result is true only when all three
				// match.
				result &= (this.id == arg.id);
				
				
				
				result &= (this.consume_item_id == arg.consume_item_id);
				
				
				
				result &= (this.consume_item_count == arg.consume_item_count);
				


				return result;
			}

			/// <summary>
			/// ==파싱==
			/// </summary>
			public override void WritePacket(Packet packet)
			{
				// The base Protocol part is written before the row fields.
				Protocol.Write(packet, (Protocol)this);
				Write(packet, this);
			}

			/// <summary>
			/// ==파싱==
			/// </summary>
			public override void ReadPacket(Packet packet)
			{
				Values val = this;
				// Fills this instance in place; the local exists only to pass a ref.
				Read(packet, ref val);
			}

		
			/// <summary>
			/// ==파싱==
			/// </summary>
			public static void Write(Packet packet, Values arg)
			{
				
					
				// Read must consume id, consume_item_id and consume_item_count in exactly this
				// order.
				Protocol.Write(packet, arg.id);
						
				
					
				Protocol.Write(packet, arg.consume_item_id);
						
				
					
				Protocol.Write(packet, arg.consume_item_count);
						

						
			}

			/// <summary>
			/// ==파싱==
			/// </summary>
			public static void Read(Packet packet, ref Values arg)
			{
				
					
				Protocol.Read(packet, ref arg.id);
						
				
					
				Protocol.Read(packet, ref arg.consume_item_id);
						
				
					
				Protocol.Read(packet, ref arg.consume_item_count);
						

						
			}

			/// <summary>
			/// ==프로토콜 팩토리==
			/// </summary>
			public class Factory : ProtocolFactory
			{
				public static Factory selfInstance = null;
				public Factory()
				{
				}

				public static void Init()
				{
					// Second and later calls return early, keeping the first registered instance.
					if (selfInstance != null)
					{
						return;
					}

					// Registered under the name X_LuckyWheelPrice; the broker's return value is
					// kept as the shared instance.
					selfInstance = (Factory)ProtocolBroker.registProtocolFactory("X_LuckyWheelPrice", 0, new Factory());
				}
				public static Factory Instance()
				{
					return selfInstance;
				}

				public override String repository_id()
				{
					return "TBL.X_LuckyWheelPrice.Data";
				}

				public override Protocol Create()
				{
					return new Values();
				}
			}

		} //Values
		#endregion //Protocol
	} //Data
} //namespace
