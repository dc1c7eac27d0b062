/*
 * Holds the mail table in memory: each row has an id, type, title and content numbers, begin and
 * end time text, a zone and five attachment id/count slots. ExcelLoad maps spreadsheet columns
 * into Values and registers each row through Add into the ordered list and the id map. WriteFile
 * emits the list as packets. Values writes and reads its fields in one fixed order, with each
 * attachment array sent as a length followed by its elements. The nested Factory is registered
 * once with ProtocolBroker.
 */
using System;
using System.Collections.Generic;
using System.IO;

using ReaL;

namespace TBL.X_Mail
{
	public class Data
	{
		public static List<Values> list	= new List<Values>();
		/// <summary>
		/// Indexed by id; a repeated id is overwritten here while the list keeps every row.
		/// </summary>
		public static Dictionary<int, Values> map	= new Dictionary<int, Values>();

		public static void Add(Values item)
		{
			list.Add(item);
			map[item.id] = item;
		}

		public static void ExcelLoad(string path)
		{
			int i = 0;
			// Kept outside the try so the catch can report row i+1 and column letter 'A'+j.
			int j = 0;
			ExcelImporter ei = new ExcelImporter();
			try
			{
				ei.Open(path);
				string[,] data = ei.GetSheet("Data");

				list.Clear();

				// Indexes 0 to 2 are header rows; data starts at index 3.
				for (i=3; i<data.GetLength(0); i++)
				{
					j = 0;
					Values protocol = new Values();

					// The first row whose id cell is empty or says EOF in any case ends the load.
					if (data[i, 0].ToUpper() == "EOF" || data[i, 0].Length == 0)
					{
						break;
					}


					protocol.id = Convert.ToInt32(data[i, 0]);
					j++;
					// Column index 1 is not read; type comes from index 2 and the later fields
					// follow in order up to index 17.
					protocol.type = Convert.ToInt32(data[i, 2]);
					j++;
					protocol.title = Convert.ToInt32(data[i, 3]);
					j++;
					protocol.content = Convert.ToInt32(data[i, 4]);
					j++;
					// The time columns are kept as the cell text, not parsed into dates.
					protocol.begin_time_dt = Convert.ToString(data[i, 5]);
					j++;
					protocol.end_time_dt = Convert.ToString(data[i, 6]);
					j++;
					protocol.zone = Convert.ToInt32(data[i, 7]);
					j++;
					// The five attachment slots come from column pairs 8/9 through 16/17, an item
					// id then its count for each slot.
					protocol.attach_item_id[0] = Convert.ToInt32(data[i, 8]);
					j++;
					protocol.attach_item_cnt[0] = Convert.ToInt32(data[i, 9]);
					j++;
					protocol.attach_item_id[1] = Convert.ToInt32(data[i, 10]);
					j++;
					protocol.attach_item_cnt[1] = Convert.ToInt32(data[i, 11]);
					j++;
					protocol.attach_item_id[2] = Convert.ToInt32(data[i, 12]);
					j++;
					protocol.attach_item_cnt[2] = Convert.ToInt32(data[i, 13]);
					j++;
					protocol.attach_item_id[3] = Convert.ToInt32(data[i, 14]);
					j++;
					protocol.attach_item_cnt[3] = Convert.ToInt32(data[i, 15]);
					j++;
					protocol.attach_item_id[4] = Convert.ToInt32(data[i, 16]);
					j++;
					protocol.attach_item_cnt[4] = Convert.ToInt32(data[i, 17]);
					j++;



					// 로드시 Validator
					foreach (Values item in list)
					{
						// A repeated id is only printed; the row is still added.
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
				throw new System.Exception(" convert failure : excel(X_Mail).sheet(Data)"+" row:"+(i+1).ToString()+" col:"+Convert.ToChar(j+65)+"\n"+e.ToString());
			}
			finally
			{
				// The importer is disposed whether loading succeeded or threw.
				ei.Dispose();
			}
		}


		public static void WriteFile(Stream stream)
		{
			// One Packet is reused, cleared and refilled per row, so the stream holds each row's
			// packet back to back in list order.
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
		
			public Int32 id;
			public Int32 type;
			public Int32 title;
			public Int32 content;
			public String begin_time_dt = String.Empty;
			public String end_time_dt = String.Empty;
			/// <summary>
			/// ==적용 서버 Index==
			/// </summary>
			public Int32 zone;
			/// <summary>
			/// ==첨부 아이템 ID==
			/// </summary>
			public Int32[] attach_item_id = new Int32[5];
			/// <summary>
			/// ==첨부 아이템 수량==
			/// </summary>
			public Int32[] attach_item_cnt = new Int32[5];
		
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
				// Loader.ReadFile routes decoded rows by this id; Factory.repository_id returns
				// the same string.
				return "TBL.X_Mail.Data";
			}
		
			public override void Init()
			{
				Init(this);
			}

			public static void Init(Values self)
			{
				
				self.id = 0;
				self.type = 0;
				self.title = 0;
				self.content = 0;
				self.begin_time_dt = String.Empty;
				self.end_time_dt = String.Empty;
				self.zone = 0;
				// Fresh arrays are allocated rather than the old ones being zeroed, so an array
				// held elsewhere keeps its values.
				self.attach_item_id = new Int32[5];
				self.attach_item_cnt = new Int32[5];
			}

			// factoryObject
			public override ProtocolFactory factoryObject()
			{
				// Null until Factory.Init has run.
				return Factory.Instance();
			}

			/// <summary>
			/// 데이터 복사
			/// </summary>
			public void CopyFrom(Values arg)
			{
				
				
				this.id = arg.id;
			
				
				
				
				this.type = arg.type;
			
				
				
				
				this.title = arg.title;
			
				
				
				
				this.content = arg.content;
			
				
				
				
				this.begin_time_dt = arg.begin_time_dt;
			
				
				
				
				this.end_time_dt = arg.end_time_dt;
			
				
				
				
				this.zone = arg.zone;
			
				
				
				
				// Elements are copied into this object's own arrays, so the two objects never
				// share attachment arrays; both must hold at least five slots.
				this.attach_item_id[0] = arg.attach_item_id[0];
			
				
				this.attach_item_cnt[0] = arg.attach_item_cnt[0];
			
				
				this.attach_item_id[1] = arg.attach_item_id[1];
			
				
				this.attach_item_cnt[1] = arg.attach_item_cnt[1];
			
				
				this.attach_item_id[2] = arg.attach_item_id[2];
			
				
				this.attach_item_cnt[2] = arg.attach_item_cnt[2];
			
				
				this.attach_item_id[3] = arg.attach_item_id[3];
			
				
				this.attach_item_cnt[3] = arg.attach_item_cnt[3];
			
				
				this.attach_item_id[4] = arg.attach_item_id[4];
			
				
				this.attach_item_cnt[4] = arg.attach_item_cnt[4];
			
				
				

			}
			/// <summary>
			/// 데이터 비교
			/// </summary>
			public bool Compare(Values arg)
			{
				// Every scalar field and all ten attachment elements are ANDed in, so any single
				// difference gives false.
				bool result = true;

				
				result &= (this.id == arg.id);
				
				
				
				result &= (this.type == arg.type);
				
				
				
				result &= (this.title == arg.title);
				
				
				
				result &= (this.content == arg.content);
				
				
				
				result &= (this.begin_time_dt == arg.begin_time_dt);
				
				
				
				result &= (this.end_time_dt == arg.end_time_dt);
				
				
				
				result &= (this.zone == arg.zone);
				
				
				
				result &= (this.attach_item_id[0] == arg.attach_item_id[0]);
				
				result &= (this.attach_item_cnt[0] == arg.attach_item_cnt[0]);
				
				result &= (this.attach_item_id[1] == arg.attach_item_id[1]);
				
				result &= (this.attach_item_cnt[1] == arg.attach_item_cnt[1]);
				
				result &= (this.attach_item_id[2] == arg.attach_item_id[2]);
				
				result &= (this.attach_item_cnt[2] == arg.attach_item_cnt[2]);
				
				result &= (this.attach_item_id[3] == arg.attach_item_id[3]);
				
				result &= (this.attach_item_cnt[3] == arg.attach_item_cnt[3]);
				
				result &= (this.attach_item_id[4] == arg.attach_item_id[4]);
				
				result &= (this.attach_item_cnt[4] == arg.attach_item_cnt[4]);
				


				return result;
			}

			/// <summary>
			/// ==파싱==
			/// </summary>
			public override void WritePacket(Packet packet)
			{
				// The base Protocol part is written first, then the row fields.
				Protocol.Write(packet, (Protocol)this);
				Write(packet, this);
			}

			/// <summary>
			/// ==파싱==
			/// </summary>
			public override void ReadPacket(Packet packet)
			{
				Values val = this;
				// Fills this same object; val exists only for the ref parameter.
				Read(packet, ref val);
			}

		
			/// <summary>
			/// ==파싱==
			/// </summary>
			public static void Write(Packet packet, Values arg)
			{
				
					
				// Read must consume these fields in this same order, including the two arrays
				// after zone.
				Protocol.Write(packet, arg.id);
						
				
					
				Protocol.Write(packet, arg.type);
						
				
					
				Protocol.Write(packet, arg.title);
						
				
					
				Protocol.Write(packet, arg.content);
						
				
					
				Protocol.Write(packet, arg.begin_time_dt);
						
				
					
				Protocol.Write(packet, arg.end_time_dt);
						
				
					
				Protocol.Write(packet, arg.zone);
						

						
				{
					// Each array goes out as its length followed by its elements; with the default
					// five slots that is 5 and then five Int32 values.
					Protocol.Write(packet, arg.attach_item_id.Length);
					foreach(Int32 val in arg.attach_item_id)
					{
									
						
							
						Protocol.Write(packet, val);
								
						
							
					}
				}
						
				
						
				{
					Protocol.Write(packet, arg.attach_item_cnt.Length);
					foreach(Int32 val in arg.attach_item_cnt)
					{
									
						
							
						Protocol.Write(packet, val);
								
						
							
					}
				}
						


						
			}

			/// <summary>
			/// ==파싱==
			/// </summary>
			public static void Read(Packet packet, ref Values arg)
			{
				
					
				Protocol.Read(packet, ref arg.id);
						
				
					
				Protocol.Read(packet, ref arg.type);
						
				
					
				Protocol.Read(packet, ref arg.title);
						
				
					
				Protocol.Read(packet, ref arg.content);
						
				
					
				Protocol.Read(packet, ref arg.begin_time_dt);
						
				
					
				Protocol.Read(packet, ref arg.end_time_dt);
						
				
					
				Protocol.Read(packet, ref arg.zone);
						

						
				{
					Int32 length = 0;
					// The stored length drives the loop and values land in the existing five-slot
					// array, so Read relies on that length being at most five.
					Protocol.Read(packet, ref length);
					for(int i = 0; i<length; ++i)
					{
									
						
							
					Protocol.Read(packet, ref arg.attach_item_id[i]);
								
						
							
					}
				}
						
				
						
				{
					Int32 length = 0;
					Protocol.Read(packet, ref length);
					for(int i = 0; i<length; ++i)
					{
									
						
							
					Protocol.Read(packet, ref arg.attach_item_cnt[i]);
								
						
							
					}
				}
						

						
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
					// Only the first call registers; later calls keep that instance.
					if (selfInstance != null)
					{
						return;
					}

					// Registered under the name X_Mail, and the broker's return value is kept as
					// the shared instance.
					selfInstance = (Factory)ProtocolBroker.registProtocolFactory("X_Mail", 0, new Factory());
				}
				public static Factory Instance()
				{
					return selfInstance;
				}

				public override String repository_id()
				{
					return "TBL.X_Mail.Data";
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
